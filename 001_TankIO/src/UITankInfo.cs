/*
 * Keeps exactly one tank-info tab button non-interactable, the one last pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITankInfo : MonoBehaviour {

    public Button[] listBtnTankInfo;
    int curID;

	void Start () {
	
	}
	
	void Update () {
	
	}
    /// <summary>
    /// The previous button is re-enabled before the new one is disabled. curID starts at 0.
    /// </summary>
    public void PressButtonInfo(int id) {
        CloseButtonInfo();
        listBtnTankInfo[id].interactable = false;
        curID = id;
        if (id == 0 )
        {
            return;
        }
    }
    public void CloseButtonInfo() {
        listBtnTankInfo[curID].interactable = true;
    }
    public void closeInfoPage()
    {
        CloseButtonInfo();
    }
}
