/*
 * Fills one friend row from a UserItem each time Item is set: rank, online state color, name,
 * level and grouped score. Assigning null destroys the row instead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class FriendItemGSToChat : MonoBehaviour
    {
        public Text IDInRank;
        public Image Avatar;
        public Image statePlayer;
        public Text DisplayName;
        public Text Level;
        public Text Score;
        public Button btnPress;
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
                OnChangeFriendInfo();
            }
        }

        private void OnChangeFriendInfo()
        {
            if (item == null)
            {
                Destroy(gameObject);
                return;
            }
            IDInRank.text = item.rankID.ToString();

            // Green for online, grey for offline.
            if (item.isOnline)
                statePlayer.color = new Color32(0, 255, 33, 255);
            else
                statePlayer.color = new Color32(156, 156, 156, 255);

            DisplayName.text = item.DisplayName;
            Level.text = item.Level.ToString();
            // The #,##0 format groups thousands, so 12345 becomes 12,345 under a comma-grouping
            // culture.
            Score.text = item.Score.ToString("#,##0");

            btnPress.onClick.AddListener(() => {
            });

        }
    }
}
