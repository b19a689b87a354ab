/*
 * Drives one tank-skin slot in a selection list. Assigning Item repaints the slot: the avatar
 * sprite, its tint, the selection frame and a card-progress bar on child 1. Owned skins show in
 * full colour with no progress bar. Skins the user does not own are darkened and show how many
 * skin cards the user has against how many the skin needs.
 */
using UnityEngine;
using UnityEngine.UI;
using TankIO;

namespace TankIO
{
    public class TankSkinController : MonoBehaviour
    {
        public Image selectSkinImg;
        public Image avatarSkinImg;
        public Image processSkinImg;
        public Text processSkinTxt;
        public Button mainPressBtn;
        /// <summary>
        /// Bar colour used while the user's skin cards are fewer than the skin needs.
        /// </summary>
        static Color colorYellow = new Color32(251, 187, 10, 255);
        /// <summary>
        /// Bar colour used once the user has enough skin cards.
        /// </summary>
        static Color colorGreen = new Color32(128, 223, 23, 255);

        MainTankType.ChildTankType.TankSkin item;

        /// <summary>
        /// The setter repaints the slot on every assignment, including null, so the slot must be
        /// reassigned after card counts change for the bar to refresh.
        /// </summary>
        public MainTankType.ChildTankType.TankSkin Item
        {
            get
            {
                return item;
            }

            set
            {
                item = value;
                OnChangeTankSkin();
            }
        }

        void OnChangeTankSkin()
        {
            // A null item turns the slot into an empty placeholder: the home sprite, no progress
            // bar and no selection frame.
            if (item == null)
            {
                avatarSkinImg.sprite = MainMenu.instand.rec_home;
                avatarSkinImg.color = new Color32(255, 255, 255, 255);
                transform.GetChild(1).gameObject.SetActive(false);
                selectSkinImg.enabled = false;
            }
            else
            {
                avatarSkinImg.sprite = item.skinAvatar;
                if (item.isMine == true)
                {
                    avatarSkinImg.color = new Color32(255, 255, 255, 255);
                    transform.GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    // The grey tint marks skins the user does not own.
                    avatarSkinImg.color = new Color32(69, 69, 69, 255);
                    // The first skin of the current child tank type never shows a card bar, even
                    // when the user does not own it.
                    if (item == MainMenu.instand.tankInfoManager.ChildTankType.tankSkins[0])
                    {
                        transform.GetChild(1).gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.GetChild(1).gameObject.SetActive(true);
                        // The fill is cards held divided by cards needed, for example 30 of 120
                        // gives 0.25. Image clamps the fill to the 0 to 1 range, so holding more
                        // cards than needed shows a full bar.
                        processSkinImg.fillAmount = (float)GameSparksManager.Instance.applicationUser.skinCard / item.skinCardCount;
                        if (item.skinCardCount > GameSparksManager.Instance.applicationUser.skinCard)
                        {
                            processSkinImg.color = colorYellow;
                            // The held count is wrapped in a red rich-text tag and both counts use
                            // "#,##0", so 1500 of 2000 reads "1,500/2,000" with the first figure
                            // in red.
                            processSkinTxt.text = "<color=red>" + GameSparksManager.Instance.applicationUser.skinCard.ToString("#,##0") + "</color>/" + item.skinCardCount.ToString("#,##0");
                        }
                        else
                        {
                            processSkinImg.color = colorGreen;
                            processSkinTxt.text = GameSparksManager.Instance.applicationUser.skinCard.ToString("#,##0") + "/" + item.skinCardCount.ToString("#,##0");
                        }
                    }
                }
            }
        }
    }
}
