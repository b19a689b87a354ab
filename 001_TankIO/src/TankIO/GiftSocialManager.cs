/*
 * Runs the gift panel of the social menu. OnEnable clears the unseen-gift badge and assigns the
 * received gifts and the friend list, and each property setter redraws its own list.
 * OnChangeMyGiftReceive chooses between the no-friends, no-gift and gift views. Both lists are
 * redrawn the same way: existing rows get new items in order, extra items get new rows from a
 * prefab, and surplus rows are cleared by setting their item to null. Send rows add and remove
 * themselves in sendsTransfrom through GiftItemController, and sending a gift re-runs OnEnable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

namespace TankIO
{
    public class GiftSocialManager : MonoBehaviour
    {
        public Text remain_txt;
        public Text title_txt;
        public Transform nogiftTrans;
        public Button openSendBtn;
        public Transform giftContent;
        public Transform noFriends;
        public GameObject myGiftItem;
        /// <summary>
        /// Rows of the received list, reused in order when that list is redrawn.
        /// </summary>
        public List<Transform> giftsTransfroms;
        private List<GiftItem> giftReceive;

        public Transform sendTrans;
        public Transform sendContent;
        public GameObject giftSendItem;
        /// <summary>
        /// Rows of the send list. GiftItemController adds a row when it gets an item and removes it
        /// when it gets null, so the count tracks live rows.
        /// </summary>
        public List<Transform> sendsTransfrom;
        private List<UserItem> sendUserItems;

        public List<GiftItem> GiftReceive
        {
            get
            {
                return giftReceive;
            }

            set
            {
                giftReceive = value;
                OnChangeMyGiftReceive();
            }
        }

        public List<UserItem> SendUserItems
        {
            get
            {
                return sendUserItems;
            }

            set
            {
                sendUserItems = value;
                UpdateGiftSend();
            }
        }
        void UpdateGiftSend()
        {
            // Shows the sends left over maxSendC, for example 3/5.
            this.remain_txt.text = GameSparksManager.Instance.applicationUser.SendC+"/"+GameSparksManager.Instance.maxSendC;
            // More friends than rows: refill every existing row, then spawn rows for the rest.
            // With 2 rows and 5 friends, rows 0-1 are refilled and 3 new rows are spawned.
            if (sendsTransfrom.Count < this.SendUserItems.Count)
            {
                int i = 0;
                // Set on the prefab so every clone is a TYPE 0 row that registers itself in
                // sendsTransfrom.
                giftSendItem.GetComponent<GiftItemController>().TYPE = 0;
                for (i = 0; i < sendsTransfrom.Count; i++)
                {
                    //change some gift in list old
                    sendsTransfrom[i].GetComponent<GiftItemController>().Item = this.SendUserItems[i];
                }
                for (int j = i; j < SendUserItems.Count; j++)
                {
                    //spawn new
                    GiftItemController itemUI = Instantiate(giftSendItem, this.sendContent).GetComponent<GiftItemController>();
                    itemUI.transform.localScale = new Vector3(1, 1, 1);
                    itemUI.Item = this.SendUserItems[j];
                }
            }
            else
            {
                int i = 0;
                for (i = 0; i < this.SendUserItems.Count; i++)
                {
                    //change some gift in list old
                    sendsTransfrom[i].GetComponent<GiftItemController>().Item = this.SendUserItems[i];
                }
                // j++ and j-- cancel out, so j stays at i and the loop keeps clearing index i.
                // Each null assignment removes that row from sendsTransfrom, and the loop ends
                // once only i rows remain; with 5 rows and 2 friends, index 2 is cleared three
                // times. Equal counts skip the loop.
                for (int j = i; j < sendsTransfrom.Count; j++, j--)
                {
                    //disabel
                    sendsTransfrom[j].GetComponent<GiftItemController>().Item = null;
                }
            }
        }
        public void CheckNogift()
        {

        }
        void OnChangeMyGiftReceive()
        {
            // No gifts: show the no-friends view if the friend list is empty, otherwise the
            // empty-gift view with the send button.
            if (this.GiftReceive.Count == 0)
            {
                if (GameSparksManager.Instance.myListFriends.Count == 0)
                {
                    this.noFriends.gameObject.SetActive(true);
                    this.nogiftTrans.gameObject.SetActive(false);
                    this.giftContent.transform.parent.gameObject.SetActive(false);
                    this.openSendBtn.gameObject.SetActive(false);
                }
                else
                {
                    this.nogiftTrans.gameObject.SetActive(true);
                    this.openSendBtn.gameObject.SetActive(true);
                    this.noFriends.gameObject.SetActive(false);
                    this.giftContent.transform.parent.gameObject.SetActive(true);

                }
            }
            else
            {
                // With gifts present, the send button shows only if there is a friend to send to.
                if (GameSparksManager.Instance.myListFriends.Count == 0)
                {
                    this.openSendBtn.gameObject.SetActive(false);
                }
                else
                {
                    this.openSendBtn.gameObject.SetActive(true);
                }
                this.nogiftTrans.gameObject.SetActive(false);
                this.noFriends.gameObject.SetActive(false);
                this.giftContent.transform.parent.gameObject.SetActive(true);
                this.remain_txt.text = GameSparksManager.Instance.applicationUser.SendC + "/" + GameSparksManager.Instance.maxSendC;

            }
            // Same refill-then-spawn pattern as the send list, using MyGiftReceiveController rows.
            if (giftsTransfroms.Count < this.GiftReceive.Count)
            {
                int i = 0;
                for (i = 0; i < giftsTransfroms.Count; i++)
                {
                    //change some gift in list old
                    giftsTransfroms[i].GetComponent<MyGiftReceiveController>().Item = this.GiftReceive[i];
                }
                for (int j = i; j < GiftReceive.Count; j++)
                {
                    //spawn new
                    MyGiftReceiveController itemUI = Instantiate(myGiftItem, this.giftContent).GetComponent<MyGiftReceiveController>();
                    itemUI.transform.localScale = new Vector3(1, 1, 1);
                    itemUI.Item = this.GiftReceive[j];
                }
            }
            else
            {
                int i = 0;
                for (i = 0; i < this.GiftReceive.Count; i++)
                {
                    //change some gift in list old
                    giftsTransfroms[i].GetComponent<MyGiftReceiveController>().Item = this.GiftReceive[i];
                }
                // Same fixed-index clearing as the send list: it ends only when giftsTransfroms
                // has shrunk to i entries as rows are cleared.
                for (int j = i; j < giftsTransfroms.Count; j++, j--)
                {
                    //disabel
                    giftsTransfroms[j].GetComponent<MyGiftReceiveController>().Item = null;
                }
            }
        }

        /// <summary>
        /// Public so that sending a gift can re-run it. Both lists are assigned by reference
        /// through the properties, whose setters do the redraws.
        /// </summary>
        public void OnEnable()
        {
            MainMenu.instand.socialManager.notifycationGift_txt.transform.parent.gameObject.SetActive(false);
            MainMenu.instand.socialManager.notifycationGiftNotSeen = 0;
            this.GiftReceive = GameSparksManager.Instance.myReceiveGift;
            this.SendUserItems= GameSparksManager.Instance.myListFriends;
            

        }
        public void PressOpenSend()
        {
            sendTrans.gameObject.SetActive(true);
        }
    }
}
