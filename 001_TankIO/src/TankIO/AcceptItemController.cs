/*
 * One row of the friend-request panel (NotacceptManager): a player who asks to be the player's
 * friend. Accept is offered while the player's friend list is under its limit (10 plus 5 per VIP
 * level, as everywhere in the social menu), otherwise the button shows "full" and is disabled.
 * Decline removes the request, and a tap on the row opens the player's profile. A null item hides
 * the row, which stays for reuse.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class AcceptItemController : MonoBehaviour
    {
        public Image avatarImg;
        public Text nameTxt;
        public Text levelTxt;
        public Text scoreTxt;
        public Button mainBtn;
        public Button acceptBtn;
        public Text acceptTxt;
        public Button declineBtn;

        private UserItem item;

        public UserItem Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
                OnChangeItem();
            }
        }

        private void OnChangeItem()
        {
            if (item == null)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            nameTxt.text = item.DisplayName;
            levelTxt.text = item.Level.ToString();
            scoreTxt.text = item.Score.ToString("#,##0");

            // The listeners read the row's item when clicked.
            mainBtn.onClick.RemoveAllListeners();
            mainBtn.onClick.AddListener(() =>
            {
                MainMenu.instand.panelLoading.SetActive(true);
                GameSparksManager.Instance.GetInfomationUser(item, 2);
            });

            acceptBtn.onClick.RemoveAllListeners();
            if (GameSparksManager.Instance.friendCount < 10 + GameSparksManager.Instance.applicationUser.vip * 5)
            {
                acceptBtn.interactable = true;
                acceptTxt.text = LocalizationText.GetText("accept");
                acceptBtn.onClick.AddListener(() =>
                {
                    MainMenu.instand.panelLoading.SetActive(true);
                    GameSparksManager.Instance.AcceptFriends(item, 2);
                });
            }
            else
            {
                acceptBtn.interactable = false;
                acceptTxt.text = LocalizationText.GetText("full");
            }

            declineBtn.onClick.RemoveAllListeners();
            declineBtn.onClick.AddListener(() =>
            {
                MainMenu.instand.panelLoading.SetActive(true);
                GameSparksManager.Instance.UnFriend(item, 2);
            });
        }

        void Update()
        {
            if (item == null)
            {
                return;
            }
            avatarImg.sprite = item.avatarSpr;
        }
    }
}
