/*
 * Drives one row of the friend gift list. Setting Item fills the avatar and name and, for rows
 * with TYPE 0, rebuilds the send button. A null Item removes the row from GiftSocialManager's
 * sendsTransfrom and destroys it, which is how the manager shrinks its list. A non-null Item
 * registers the row there, then checks whether this friend is already covered by searching
 * GameSparksManager's gift lists by UID. The button is greyed out when no sends remain or the
 * friend is covered; otherwise a click sends a gift and redraws the whole panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class GiftItemController : MonoBehaviour
    {
        /// <summary>
        /// 0 marks a send-list row; rows with other values only get an avatar and a name.
        /// </summary>
        public int TYPE = 0;
        public Image avatarImg;
        public Text nameTxt;
        private UserItem item;
        public Button buttonSend;

        public UserItem Item
        {
            get
            {
                return item;
            }
            // Every assignment, even of the same value, re-runs OnChangeItem.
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
                // Unregisters before destroying so the manager's list never holds a destroyed row;
                // the manager's shrinking loop depends on this removal.
                if(TYPE==0 && MainMenu.instand.socialManager.giftSocialManager.sendsTransfrom.Contains(transform))
                {
                    MainMenu.instand.socialManager.giftSocialManager.sendsTransfrom.Remove(transform);
                }
                Destroy(gameObject);
            }
            else
            {                
                avatarImg.sprite = Item.avatarSpr;
                nameTxt.text = Item.DisplayName;
                // Clears listeners left by an earlier item so a reused row never sends to a
                // previous friend.
                this.buttonSend.onClick.RemoveAllListeners();
                if (TYPE == 0)
                {
                    // Reused rows are already registered; this check keeps duplicates out of the
                    // list.
                    if(!MainMenu.instand.socialManager.giftSocialManager.sendsTransfrom.Contains(transform))
                    {
                        MainMenu.instand.socialManager.giftSocialManager.sendsTransfrom.Add(transform);
                    }
                    // isHad is true if this friend has a gift in sendNotacceptGift or
                    // hadReceivedGift, or a SENDTO or SENDFROM entry in myReceiveGift. Each later
                    // search runs only if the earlier ones found nothing.
                    bool isHad = false;
                    foreach(GiftItem gift in GameSparksManager.Instance.sendNotacceptGift)
                    {
                        if(gift.UID==this.item.UID)
                        {
                            isHad = true;
                            break;
                        }
                    }
                    if (!isHad)
                    {
                        foreach (GiftItem gift in GameSparksManager.Instance.hadReceivedGift)
                        {
                            if (gift.UID == this.item.UID)
                            {
                                isHad = true;
                                break;
                            }
                        }
                    }
                    if (!isHad)
                    {
                        foreach (GiftItem gift in GameSparksManager.Instance.myReceiveGift)
                        {
                            if (gift.UID == this.item.UID)
                            {
                                if (gift.typeGift == GiftItem.TypeGift.SENDTO || gift.typeGift == GiftItem.TypeGift.SENDFROM)
                                {
                                    isHad = true;
                                    break;
                                }
                                
                            }
                        }
                    }
                    // No sends left: the button is disabled and grey, showing the SEND label, or
                    // the second child if the friend is already covered.
                    if(GameSparksManager.Instance.applicationUser.SendC<1)
                    {
                        buttonSend.interactable = false;
                        if(!isHad)
                        {
                            buttonSend.transform.GetChild(0).gameObject.SetActive(true);
                            buttonSend.transform.GetChild(0).GetComponent<Text>().text = "SEND";
                            buttonSend.image.color = new Color32(137, 137, 137, 255);
                            buttonSend.transform.GetChild(1).gameObject.SetActive(false);
                        }
                        else
                        {
                            buttonSend.transform.GetChild(0).gameObject.SetActive(false);
                            buttonSend.transform.GetChild(1).gameObject.SetActive(true);
                            buttonSend.image.color = new Color32(137, 137, 137, 255);
                        }
                    }
                    else
                    {
                        // Sends remain: the button is clickable, but a covered friend still gets
                        // the grey look and no listener.
                        buttonSend.interactable = true;
                        if (!isHad)
                        {
                            // The listener reads this.item when clicked, so it sends to the item
                            // the row holds at that moment.
                            this.buttonSend.onClick.AddListener(() =>
                            {
                                GiftItem giftItem = new GiftItem();
                                giftItem.UID = this.item.UID;
                                giftItem.DisplayName = this.item.DisplayName;
                                // The content is four fields joined by GiftItem.SPLIT_CHAR: 50
                                // first, then three zeros.
                                giftItem.content = "50"+GiftItem.SPLIT_CHAR+"0" + GiftItem.SPLIT_CHAR + "0" + GiftItem.SPLIT_CHAR + "0";
                                giftItem.received = false;
                                giftItem.iamreceived = false;
                                giftItem.avatarSpr = this.item.avatarSpr;
                                giftItem.typeGift = GiftItem.TypeGift.SENDTO;
                                // The local send count drops before the request. Adding the gift
                                // to sendNotacceptGift makes this friend count as covered on the
                                // next redraw.
                                GameSparksManager.Instance.applicationUser.SendC--;

                                GameSparksManager.Instance.sendNotacceptGift.Add(giftItem);
                                GameSparksManager.Instance.SendGift(new System.Collections.Generic.List<string>() { item.UID }, giftItem.content);
                                // Re-runs the panel's OnEnable, which reassigns both lists and
                                // redraws every row, including this one in its new state.
                                MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                            });
                            buttonSend.transform.GetChild(0).GetComponent<Text>().text = "SEND";
                            buttonSend.transform.GetChild(0).gameObject.SetActive(true);
                            buttonSend.transform.GetChild(1).gameObject.SetActive(false);
                            buttonSend.image.color = new Color32(89, 221, 226, 255);
                        }
                        else
                        {
                            buttonSend.transform.GetChild(0).gameObject.SetActive(false);
                            buttonSend.transform.GetChild(1).gameObject.SetActive(true);
                            buttonSend.image.color = new Color32(137, 137, 137, 255);
                        }

                    }
                }
            }
        }
    }
}
