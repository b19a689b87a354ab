/*
 * Labels each child icon of iconMain with one entry of the '|'-separated promotion string from the
 * game config, and keeps the first instance in the static instant. ClickIcon sends the chosen icon
 * id to every client through the ShowIcon RPC on the local player.
 */
using UnityEngine;
using UnityEngine.UI;



namespace TankIO
{
public class iconManager : MonoBehaviour
{

 

    private Image[] iconList;
   
    public static iconManager instant;

 
    public Transform iconMain;

    string[] promotionStringArr;

    void Start()
    {
        promotionStringArr = GameSparksManager.Instance.configGame.promotionStr.Split('|');
       

        if (instant == null)
        {
            instant = this;
        }

        // One Image per child, in child order, so an icon's index matches its promotion text
        // index.
        iconList = new Image[iconMain.childCount];

        for (int i = 0; i < iconMain.childCount; i++)
        {
            iconList[i] = iconMain.GetChild(i).GetComponent<Image>();
            // The split string needs at least childCount entries, and each child's first child
            // must carry a Text, or this throws.
            iconMain.GetChild(i).transform.GetChild(0).GetComponent<Text>().text = promotionStringArr[i];            
        }
       
    }

    

    public void ClickIcon(int id)
    {
        // The id is sent as a byte, so ids above 255 wrap around.
        GameController.GetInstance().localPlayer.photonView.RPC("ShowIcon", PhotonTargets.All, (byte)id);
    }


  

    void Update()
    {
       

    }

   
   
}
}
