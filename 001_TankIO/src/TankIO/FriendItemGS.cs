/*
 * A ranked friend row, driven entirely by its Item property. Assigning a UserItem registers the
 * row's transform in the friend manager's friendItemGSList on first use and moves it to the top of
 * its parent. It then fills the rank colour, online dot, name, level, score and click handler;
 * assigning null removes and destroys the row. Update copies the item's avatar sprite every frame,
 * so a sprite that arrives later still appears. Pressing the row asks GameSparksManager for that
 * user's details, unless the other-profile panel already holds the same user.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace TankIO
{
    public class FriendItemGS : MonoBehaviour
    {
        /// <summary>
        /// Background colours for ranks 1 to 3 and for the rest, then the online and offline dot
        /// colours.
        /// </summary>
        private static Color colorTop1 = new Color32(254, 189, 1, 255);
        private static Color colorTop2 = new Color32(137, 137, 137,255);
        private static Color colorTop3 = new Color32(170, 95, 36,255);
        private static Color colorNormal = new Color32(32, 32, 33, 255);
        private static Color colorOnline = new Color32(0, 255, 33,255);
        private static Color colorOffline = new Color32(156, 156, 156,255);

        public Text IDInRank;
        public Image Avatar;
        public Image statePlayer;
        public Text DisplayName;
        public Text Level;
        public Text Score;
        public Button btnPress;
        
        UserItem item;
        /// <summary>
        /// The setter refreshes the row on every assignment, even when the same item is assigned
        /// again.
        /// </summary>
        public UserItem Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
                OnChangeFriendInfo();
            }
        }
        void OnChangeFriendInfo()
        {
            if (item == null)
            {
                // A null item removes and destroys the row only if it was registered in
                // friendItemGSList.
                if (MainMenu.instand.socialManager.friendManager.friendItemGSList.Contains(this.transform))
                {
                    MainMenu.instand.socialManager.friendManager.friendItemGSList.Remove(this.transform);
                    Destroy(this.gameObject);
                }
            }
            else
            {

                if (!MainMenu.instand.socialManager.friendManager.friendItemGSList.Contains(this.transform))
                {
                    MainMenu.instand.socialManager.friendManager.friendItemGSList.Add(this.transform);
                    // A newly registered row goes to sibling index 0, the top of its parent, and
                    // its scale is reset to 1.
                    this.transform.SetSiblingIndex(0);
                    this.transform.localScale = new Vector3(1, 1, 1);
                }
                // rankID 3 and 2 get their own colours. Any other value below 4, including 1 but
                // also 0 or negatives, gets the first-place colour.
                if (item.rankID < 4)
                {
                    if (item.rankID == 3)
                    {
                        this.transform.GetChild(0).GetComponent<Image>().color = colorTop3;
                    }
                    else if (item.rankID == 2)
                    {
                        this.transform.GetChild(0).GetComponent<Image>().color = colorTop2;
                    }
                    else
                    {
                        this.transform.GetChild(0).GetComponent<Image>().color = colorTop1;
                    }

                }
                else
                {
                    this.transform.GetChild(0).GetComponent<Image>().color = colorNormal;
                }
                IDInRank.text = item.rankID.ToString();
                if (item.isOnline)
                {
                    statePlayer.color = colorOnline;
                }
                else
                {
                    statePlayer.color = colorOffline;
                }

                DisplayName.text = item.DisplayName;
                Level.text = item.Level.ToString();
                // Shows thousands separators, so 1234567 becomes 1,234,567 with the current
                // culture's separator.
                Score.text = item.Score.ToString("#,##0");
                // Listeners are cleared before adding, so repeated refreshes leave exactly one
                // handler.
                btnPress.onClick.RemoveAllListeners();
                btnPress.onClick.AddListener(OnPressBtn);
            }
        }
        void Update()
        {
            if (item == null)
                return;
            Avatar.sprite = item.avatarSpr;
        }
        void OnPressBtn()
        {
            if (item == null)
                return;
            if (MainMenu.instand.otherProfileController.Item != null)
            {
                // The profile item's UID is compared with "UserID: " prefixed to this item's UID.
                // On a match, the request is skipped and the same item is assigned back to the
                // profile controller.
                if ("UserID: " + item.UID != MainMenu.instand.otherProfileController.Item.UID)
                {
                    // Otherwise the loading panel is shown and GetInfomationUser is called with
                    // this item and the argument 2.
                    MainMenu.instand.panelLoading.SetActive(true);
                    GameSparksManager.Instance.GetInfomationUser(item, 2);
                }
                else
                {
                    MainMenu.instand.otherProfileController.Item = MainMenu.instand.otherProfileController.Item;
                }
            }
            else
            {
                MainMenu.instand.panelLoading.SetActive(true);
                GameSparksManager.Instance.GetInfomationUser(item, 2);
            }
            
        }


    }
}
