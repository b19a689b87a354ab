/*
 * Shows an invitation to a friend's room. GoToRoomWhenInvite fills in the inviter's details,
 * selects the arena for mapID, wires the join button and opens the popup. Update keeps the avatar
 * in step with the inviter's avatarSpr.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Popup khi có lời mời từ bạn bè vào phòng
/// </summary>

namespace TankIO{
    public class PopupInviteGoToRoom : MonoBehaviour {
        public Text ownerDisplayNameInviteTxt, levelInviteTxt, scoreInviteTxt, roomIDInviteTxt;
        public Button inviteGotoRoomBtn;
        public Image avatarInviteSpr;
        UserItem item;
        public void GoToRoomWhenInvite(UserItem item, string roomID, int mapID){
            this.item = item;
            ownerDisplayNameInviteTxt.text = item.DisplayName;
            levelInviteTxt.text = item.Level.ToString();
            scoreInviteTxt.text = item.Score.ToString("#,##0");
            roomIDInviteTxt.text = roomID;
            // mapID is one-based and the arena index is zero-based, so mapID 1 selects arena 0.
            ContentArenaGroup.instant.SetArena(mapID-1);
            inviteGotoRoomBtn.onClick.RemoveAllListeners ();
            inviteGotoRoomBtn.onClick.AddListener (() => {
                this.gameObject.SetActive (false);
                Debug.Log ("ahihi");
                // The room is joined by the room ID prefixed with "HOST|".
                PhotonNetworkMainMenu.Instance.JoinHost("HOST|" + roomID);
            });
            this.gameObject.SetActive (true);
        }

        void Update(){
            avatarInviteSpr.sprite = item.avatarSpr;
        }
    }
}
