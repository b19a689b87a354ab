/*
 * Runs the regional chat panel. It shows incoming and sent messages in a scrolling list of at most
 * 20 reused items, keeps a new-message badge, and sends the player's text to the region channel
 * through GameSparksManager. Messages buffered in GameSparksManager.Instance.listDelayChat are
 * flushed into the list when the popup opens, and each one passes through AddMessage and therefore
 * through the badge count. Closing plays an animation trigger and deactivates the popup after a
 * short delay.
 */
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TankIO;
namespace TankIO
{
    public class ServerChatManager : MonoBehaviour
    {
        public Transform content;
        public GameObject MessageItemObj;
        public Sprite[] sprImg;
        public List<MessageItem> messageItemList;
        public Transform notifyTrans;
        public Image nosendImg;
        public GameObject animPopup;

        public Text chanelNameTxt;

        public Button openChatBtn;
        public InputField chatInputText;
        public Button sendChatBtn;

        public void ReloadContent()
        {
            // Buffered messages go through MainMenu's reference to the server chat manager, arrive
            // marked as not mine, and take ts as 0 when the payload has none; the buffer is then
            // cleared so they are not shown twice.
            if (GameSparksManager.Instance.listDelayChat.Count != 0)
            {
                for (int i = 0; i < GameSparksManager.Instance.listDelayChat.Count; i++)
                {
                    UserItem User = new UserItem();
                    User.DisplayName = GameSparksManager.Instance.listDelayChat[i].Data.GetString("name");
                    User.Avatar = GameSparksManager.Instance.listDelayChat[i].Data.GetString("avatar");
                    User.UID = GameSparksManager.Instance.listDelayChat[i].Data.GetString("ID");

                    MainMenu.instand.chatManager.serverChatManager.AddMessage(User, GameSparksManager.Instance.listDelayChat[i].Data.GetString("message"), GameSparksManager.Instance.listDelayChat[i].Data.GetDouble("ts").GetValueOrDefault(), false);
                }

                GameSparksManager.Instance.listDelayChat.Clear();
            }

            string regionName = string.Empty;

            // Any ID outside 0 to 8, negatives included, falls to the default label.
            switch (MainMenu.instand.regionPingMainID)
            {
                case 0:
                    regionName = "EU";
                    break;
                case 1:
                    regionName = "USA";
                    break;
                case 2:
                    regionName = "USAW";
                    break;
                case 3:
                    regionName = "CA";
                    break;
                case 4:
                    regionName = "ASIA";
                    break;
                case 5:
                    regionName = "JP";
                    break;
                case 6:
                    regionName = "AU";
                    break;
                case 7:
                    regionName = "SA";
                    break;
                case 8:
                    regionName = "INDIA";
                    break;
                default:
                    regionName = "KR";
                    break;
            }
            Debug.Log(MainMenu.instand.regionPingMainID);
            chanelNameTxt.text = regionName.ToUpper();
        }

        public void AddMessage(UserItem sender, string contentMessage, double ts, bool isMine)
        {

            Debug.Log(messageItemList.Count);
            // Once 20 items exist, the oldest (index 0) is refilled and moved to the last sibling
            // slot and to the end of the list, so a 21st message reuses the first item instead of
            // adding one.
            if (messageItemList.Count > 19)
            {
                // reset MessageItem
                messageItemList[0].Item = sender;
                messageItemList[0].CreateMessage(contentMessage, ts, isMine);
                messageItemList[0].transform.SetSiblingIndex(messageItemList.Count);
                messageItemList.Add(messageItemList[0]);
                messageItemList.RemoveAt(0);
            }
            else
            {
                // create MessageItem
                MessageItem item = Instantiate(MessageItemObj, content).GetComponent<MessageItem>();
                item.Item = sender;
                item.CreateMessage(contentMessage, ts, isMine);
                // Each new item is mirrored on X; recycled items keep this scale because they were
                // created here.
                item.transform.localScale = new Vector3(-1, 1, 1);
                messageItemList.Add(item);
            }

            // Normalized position 0 is the bottom, so the view jumps to the newest message.
            content.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
            NotifyWhenNewMessage();
        }

        // thong bao co tin nhan moi
        public void NotifyWhenNewMessage()
        {

            // An active second child means the chat is open, so the badge is hidden and reset to
            // 0. Otherwise the count rises by one, which needs the badge text to stay a plain
            // integer for int.Parse.
            if (transform.GetChild(1).gameObject.activeSelf)
            {
                if (notifyTrans.gameObject.activeSelf)
                {
                    notifyTrans.GetComponentInChildren<Text>().text = "0";
                    notifyTrans.gameObject.SetActive(false);
                }
            }
            else
            {
                notifyTrans.gameObject.SetActive(true);
                Text notify = notifyTrans.GetComponentInChildren<Text>();
                notify.text = (int.Parse(notify.text) + 1).ToString();
            }
        }

        public void PressSendChat()
        {
            // Whitespace-only input is ignored. The trimmed text is sent, echoed locally as mine
            // with the current server time, and only then is the field cleared.
            if (chatInputText.text.TrimEnd().TrimStart().Length >= 1)
            {
                GameSparksManager.Instance.SendChatRegion(chatInputText.text.TrimEnd().TrimStart());
                MainMenu.instand.DelayNoSend(2f);
                AddMessage(new UserItem(GameSparksManager.Instance.applicationUser), chatInputText.text.TrimEnd().TrimStart(), GameSparksManager.Instance.currentMilitime, true);
                chatInputText.text = string.Empty;
            }
        }

        public void OpenPopupChat()
        {

            animPopup.SetActive(true);
            animPopup.GetComponent<Animator>().SetTrigger("OpenChat");

            ReloadContent();
            NotifyWhenNewMessage();
        }

        public void ClosePopupChat()
        {

            animPopup.GetComponent<Animator>().SetTrigger("CloseChat");

            // The popup stays active for 0.12 s so the close animation can play before it is
            // turned off.
            StartCoroutine(DelayDisablePopup(0.12f));
        }

        void DisableChatPopup()
        {
            animPopup.SetActive(false);
        }

        IEnumerator DelayDisablePopup(float timeDelay)
        {
            yield return new WaitForSeconds(timeDelay);
            DisableChatPopup();
        }
    }
}
