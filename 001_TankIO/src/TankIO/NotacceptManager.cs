/*
 * The social menu's panel of friend requests the player has not answered yet
 * (GameSparksManager.myListFriendsNotaccept). Opening it clears the friend-request badge, like the
 * gift panel clears the gift badge, and draws one AcceptItemController row per request: rows are
 * reused in order, new ones are spawned from the prefab and the extra ones are hidden.
 * GameSparksManager runs OnEnable again when a request comes, is accepted or is declined.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TankIO
{
    public class NotacceptManager : MonoBehaviour
    {
        public Transform content;
        public GameObject acceptItem;
        // Shown when nobody is waiting for an answer.
        public Transform noRequest;
        public List<AcceptItemController> acceptItems = new List<AcceptItemController>();

        public void OnEnable()
        {
            SociaManager socialManager = MainMenu.instand.socialManager;
            socialManager.notifycationFriend_txt.transform.parent.gameObject.SetActive(false);
            socialManager.notifycationFriendNotSeen = 0;

            List<UserItem> requests = GameSparksManager.Instance.myListFriendsNotaccept;
            noRequest.gameObject.SetActive(requests.Count == 0);
            for (int i = 0; i < requests.Count; i++)
            {
                if (i == acceptItems.Count)
                {
                    AcceptItemController row = Instantiate(acceptItem, content).GetComponent<AcceptItemController>();
                    row.transform.localScale = new Vector3(1, 1, 1);
                    acceptItems.Add(row);
                }
                acceptItems[i].Item = requests[i];
            }
            for (int i = requests.Count; i < acceptItems.Count; i++)
            {
                acceptItems[i].Item = null;
            }
        }
    }
}
