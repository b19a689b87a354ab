/*
 * Selects a child tank variant on the gear-up screen, using this item's own Image as the selection
 * highlight.
 */
using TankIO;
using UnityEngine;
using UnityEngine.UI;

public class ChildTankTypeItem : MonoBehaviour
{
    public MainTankType.ChildTankType ChildTankType;
    public Image childtank_img;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PressChangeChildTank()
    {
        // A disabled Image means this item is not the current selection, so tapping the selected
        // item does nothing.
        if (GetComponent<Image>().enabled == false)
        {
            if (ChildTankType == null)
            {
                return;
            }

            MainMenu.instand.gearUpController.OnPressChangeSkin(ChildTankType.tankSkins);
            // The previous highlight is switched off before the reference is replaced, which
            // leaves one item highlighted.
            MainMenu.instand.gearUpController.child_select_img.enabled = false;
            MainMenu.instand.gearUpController.child_select_img = GetComponent<Image>();
            GetComponent<Image>().enabled = true;
            MainMenu.instand.gearUpController.txt_top.text = ChildTankType.tankName.ToUpper();
        }
    }
}
