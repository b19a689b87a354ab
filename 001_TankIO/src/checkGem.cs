/*
 * Each time this object is enabled, it makes the first two buttons in btn_list clickable if the
 * user has at least one gem and unclickable otherwise. The state is not rechecked while the object
 * stays enabled.
 */
using TankIO;
using UnityEngine;
using UnityEngine.UI;
public class checkGem : MonoBehaviour {
    // Use this for initialization
    public Button[] btn_list;
    void Start () {
		
	}
    private void OnEnable()
    {
        if (GameSparksManager.Instance.applicationUser.gem < 1)
        {
            btn_list[0].interactable = false;
            btn_list[1].interactable = false;
        }
        else
        {
            btn_list[0].interactable = true;
            btn_list[1].interactable = true;
        }
        
        
    }
    // Update is called once per frame
    void Update () {
		
	}
}
