/*
 * A button for one main tank type that loads the type into the gear-up screen and marks its own
 * image as the selected one.
 */
using UnityEngine;
using UnityEngine.UI;
using TankIO;

public class TankParentItem : MonoBehaviour
{
    public MainTankType TankType;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void PressChangeTank(bool setDefault = false)
    {
        // A button with no tank type assigned does nothing when pressed.
        if(TankType != null)
        {
            MainMenu.instand.gearUpController.LoadMainTank(TankType, setDefault);
            MainMenu.instand.gearUpController.currentSelectParent_img = GetComponent<Image>();
            GetComponent<Image>().enabled = true;
        }
    }
}
