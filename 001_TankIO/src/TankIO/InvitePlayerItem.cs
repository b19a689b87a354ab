/*
 * Controls one row in the invite popup. Assigning Item either hides the row when null or fills in
 * the name, level and score and rebinds both buttons to that user. The main button shows the
 * loading panel and requests the user's information. The invite button sends a room invite and
 * stays disabled until Item is assigned again. Update copies the avatar sprite every frame, so an
 * avatar set on the item later still appears.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Responses;

namespace TankIO
{
    public class InvitePlayerItem : MonoBehaviour
    {
        public Button mainBtn;
        public Image avatarSpr;
        public Text displayNameTxt, levelTxt, scoreTxt;
        public Button inviteBtn;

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
            // The button label is localised on every assignment, including null.
            inviteBtn.transform.GetChild(0).GetComponent<Text>().text = LocalizationText.GetText("invite");
            if (item == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);

                displayNameTxt.text = item.DisplayName;
                levelTxt.text = item.Level.ToString();
                scoreTxt.text = item.Score.ToString();

                mainBtn.onClick.RemoveAllListeners();
                mainBtn.onClick.AddListener(delegate
                {
                    MainMenu.instand.panelLoading.SetActive(true);
                    GameSparksManager.Instance.GetInfomationUser(item, 2);
                });

                inviteBtn.interactable = true;
                inviteBtn.onClick.RemoveAllListeners();
                inviteBtn.onClick.AddListener(delegate
                {
                    // The button disables itself on click, so one assignment sends at most one
                    // invite.
                    inviteBtn.interactable = false;
                    GameSparksManager.Instance.InviteGoToRoom(item.UID);
                });
            }
        }

        void Update()
        {
            if (item == null)
                return;
            avatarSpr.sprite = item.avatarSpr;
        }
    }
}
