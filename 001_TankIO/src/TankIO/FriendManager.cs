/*
 * Builds the friend list panel. On enable it copies the cached friend list sorted by ascending
 * score and assigns it to FriendInfos, whose setter toggles the empty and non-empty panels and
 * writes each friend into a FriendItemGS row. Rows already in friendItemGSList are reused first,
 * extra friends get newly instantiated rows, and surplus rows are given null. The two Press
 * methods open the add-friend search and the accept-requests panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using GameSparks.Api.Requests;
using UnityEngine.SceneManagement;

namespace TankIO
{
    public class FriendManager : MonoBehaviour
    {
        public Transform friendInfoGSContent;
        public Transform noFriends;
        public Transform hasFriends;
        public GameObject friendItemGSGameObject;

        public List<Transform> friendItemGSList = new List<Transform>();
        private List<UserItem> friendInfos;
        [SerializeField]
        public AcceptItemController acceptItemController;

        public List<UserItem> FriendInfos
        {
            get
            {
                return friendInfos;
            }
            set
            {
                friendInfos = value;
                OnChangeFriendInfos();
            }
        }

        private void OnChangeFriendInfos()
        {
            // With no friends only the empty-state panel shows, and no rows are touched.
            if (FriendInfos.Count == 0)
            {
                noFriends.gameObject.SetActive(true);
                hasFriends.gameObject.SetActive(false);
                friendInfoGSContent.transform.parent.gameObject.SetActive(false);
                return;
            }
            else
            {
                noFriends.gameObject.SetActive(false);
                hasFriends.gameObject.SetActive(true);
                friendInfoGSContent.transform.parent.gameObject.SetActive(true);
            }
            int friendCount = FriendInfos.Count;
            if (friendItemGSList.Count < FriendInfos.Count)
            {
                int j = 0;
                for (j = 0; j < friendItemGSList.Count; j++)
                {
                    // Rank counts down from the friend count, and scores are sorted ascending, so
                    // the highest score gets rank 1. Three friends scored 10, 20 and 30 get ranks
                    // 3, 2 and 1.
                    FriendInfos[j].rankID = friendCount - j;
                    friendItemGSList[j].GetComponent<FriendItemGS>().Item = FriendInfos[j];
                }
                for (int i = j; i < friendInfos.Count; i++)
                {
                    FriendItemGS item = Instantiate(friendItemGSGameObject, friendInfoGSContent).GetComponent<FriendItemGS>();
                    // New rows get unit scale and a local z of -10 after being parented under the
                    // content transform.
                    item.transform.localScale = new Vector3(1f, 1f, 1f);
                    Vector3 tPos = item.transform.localPosition;
                    tPos.z = -10;
                    item.transform.localPosition = tPos;
                    friendInfos[i].rankID = friendCount - i;
                    item.Item = friendInfos[i];
                }
            }
            else
            {
                int j = 0;
                for (j = 0; j < FriendInfos.Count; j++)
                {
                    FriendInfos[j].rankID = friendCount - j;
                    friendItemGSList[j].GetComponent<FriendItemGS>().Item = FriendInfos[j];
                }
                for (int i = j; i < friendItemGSList.Count; i++)
                {
                    // Rows beyond the friend count are handed null rather than left showing
                    // earlier friends.
                    friendItemGSList[i].GetComponent<FriendItemGS>().Item = null;
                }
            }


        }

        public void OnEnable()
        {
            FriendInfos = GameSparksManager.Instance.myListFriends.OrderBy(c => c.Score).ToList();
            Debug.Log("FRIEND COUNT " + FriendInfos.Count);
        }
        public void PressOpenAddFriend()
        {
            // Clears the previous search results and the name input, and hides the not-found
            // message, before showing the search box.
            MainMenu.instand.socialManager.PlayerFinds = new List<UserItem>();
            MainMenu.instand.socialManager.inputFindName.text = string.Empty;
            MainMenu.instand.socialManager.noFindPlayer.gameObject.SetActive(false);
            MainMenu.instand.socialManager.inputYourFriendNameToFind.gameObject.SetActive(true);
        }
        public void PressOpenAcceiptFriend()
        {
            acceptItemController.gameObject.SetActive(true);
        }
    }
}
