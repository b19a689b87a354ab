/*
 * One skin cell in the garage menu. LoadSkin fills the cell and marks it selected when its skin
 * matches GameSparksManager.skinUsing. Pressing an unselected cell applies that skin, loads its
 * tank info, saves the skin id and asks gearUpController to reload the skins. ReLoad updates the
 * selection mark against the current skin, and ClearItem empties and hides the cell.
 */
using UnityEngine;

using UnityEngine.UI;
using TankIO;


public class skinItem : MonoBehaviour {


    public Image Icon_img;
    public MainTankType.ChildTankType.TankSkin tankSkinsItem;
    public Image Select_img;
    



	// Use this for initialization
	void Start () {

    }

    public void LoadSkin(MainTankType.ChildTankType.TankSkin tankSkinsItem)
    {

        this.tankSkinsItem = tankSkinsItem;
        Icon_img.enabled = true;
        Icon_img.sprite = tankSkinsItem.skinAvatar;
        // GameSparksManager.Instance.skinUsing must already be set, or this comparison throws.
        if(GameSparksManager.Instance.skinUsing.skinID == tankSkinsItem.skinID)
        {
            Select_img.enabled = true;
        }
        else
        {
            Select_img.enabled = false;
        }
      
    }

    public void PressBtn()
    {
       
        // Pressing the cell that is already selected does nothing.
        if (Select_img.enabled != true)
        {
            // A cleared cell has no skin, so the press is ignored.
            if (tankSkinsItem == null)
                return;
            Select_img.enabled = true;

            MainMenu.instand.gearUpController.SetSkin(tankSkinsItem, null);
            // The skin id's first digit picks the main tank type and its letter the child type ('a' is 0).
            MainTankType.ChildTankType childTankType = GameSparksManager.Instance.configGame.mainTankTypes[int.Parse(tankSkinsItem.skinID[0].ToString())].childTankTypes[(byte)tankSkinsItem.skinID[1] - 97];
            MainMenu.instand.gearUpController.boostitemtank_cs.LoadTankInfo(childTankType);

            GameSparksManager.Instance.skinUsing = tankSkinsItem;
            // Saved under IDSKINUSE so the chosen skin persists between sessions.
            PlayerPrefs.SetString("IDSKINUSE", tankSkinsItem.skinID);
			MainMenu.instand.gearUpController.txt_name.text = LanguagesController.GetSkinNameLocalziation(tankSkinsItem.skinName).ToUpper();
			MainMenu.instand.gearUpController.ReLoadSkin();


        }



    }
    public void ReLoad()
    {
        // Cleared cells keep their hidden state.
        if (tankSkinsItem != null)
        {
            if (GameSparksManager.Instance.skinUsing.skinID == tankSkinsItem.skinID)
            {
                Select_img.enabled = true;
            }
            else
            {
                Select_img.enabled = false;
            }
        }
    }

    public void ClearItem()
    {
        Icon_img.enabled = false;
        Select_img.enabled = false;

        tankSkinsItem = null;     



        tankSkinsItem = null;
        this.gameObject.SetActive(false);
    }


    void Update()
    {



    }



}
