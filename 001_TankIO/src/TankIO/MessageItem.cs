/*
 * One line of the region chat (ServerChatManager). The chat sets Item, the sender, then
 * CreateMessage fills the line: the sender's name ("YOU" for the player's own lines), the text,
 * the time of day of ts (server time in milliseconds) and the bubble, taken from the chat's sprImg:
 * [0] for the others' lines, [1] for the player's. Update keeps the sender's avatar, which may load
 * later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class MessageItem : MonoBehaviour
    {
        public UserItem Item;
        public Image avatarImg;
        public Text nameTxt;
        public Text messageTxt;
        public Text timeTxt;
        public Image bubbleImg;

        public void CreateMessage(string message, double ts, bool isMine)
        {
            nameTxt.text = isMine ? LocalizationText.GetText("you") : Item.DisplayName;
            messageTxt.text = message;
            timeTxt.text = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ts).ToLocalTime().ToString("HH:mm");
            bubbleImg.sprite = MainMenu.instand.chatManager.serverChatManager.sprImg[isMine ? 1 : 0];
            avatarImg.sprite = Item.avatarSpr;
        }

        void Update()
        {
            if (Item == null)
            {
                return;
            }
            avatarImg.sprite = Item.avatarSpr;
        }
    }
}
