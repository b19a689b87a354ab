/*
 * Binds one player-search row to a UserItem and chooses which friend action its button offers.
 * Assigning Item runs OnChangeItem. That method registers the row in the social manager's
 * playerItemGSList, or removes it from the list, and fills the texts. It then checks the user
 * against GameSparksManager's friends, sent-request and received-request lists in that order, and
 * the first match sets the button and returns. Each callback passes this row back to
 * GameSparksManager with the argument 2. Update copies the item's avatar sprite every frame, so an
 * avatar assigned later still appears.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace TankIO
{
    public class PlayerFindItem : MonoBehaviour
    {
        #region varribles
        public Image avatarImg;
        public Text Level;
        public Text DisplayName;
        public Text Score;
        public Text Country;
        public Button btnPress;
		public Button mainPress;
		/// <summary>
		/// Green is used for the add and accept buttons, and the dark red for the cancel-request
		/// button.
		/// </summary>
		static readonly Color colorXanhLa = new Color32 (127, 223, 23, 255);
		static readonly Color colorNauDo = new Color32 (131, 16, 25, 255);

        private UserItem item;

        /// <summary>
        /// Every assignment rebuilds the row, even when the same item is assigned again.
        /// </summary>
        public UserItem Item
        {
            set
            {
                item = value;
                OnChangeItem();
            }
            get
            {
                return item;
            }
        }
        #endregion
		static UnityAction aho;
        #region methods
        private void OnChangeItem()
        {
            if (item == null)
            {
                gameObject.SetActive(false);
                // The row is destroyed only when it was registered in playerItemGSList; an
                // unregistered row is only hidden.
                if (MainMenu.instand.socialManager.playerItemGSList.Contains(transform))
                {
                    MainMenu.instand.socialManager.playerItemGSList.Remove(transform);
                    Destroy(gameObject);
                }
            }
            else
            {
                gameObject.SetActive(true);
                // On first registration the row moves to the top of its parent and its scale is
                // reset to 1. Later rebinds keep its position.
                if (!MainMenu.instand.socialManager.playerItemGSList.Contains(transform))
                {
                    MainMenu.instand.socialManager.playerItemGSList.Add(transform);
                    transform.SetSiblingIndex(0);
                    transform.localScale = new Vector3(1, 1, 1);
                }

                DisplayName.text = item.DisplayName;
                Level.text = item.Level.ToString();
                Score.text = item.Score.ToString("#,##0");
                Country.text = LocalizationText.GetText("country") + ": " + item.CountryCode.ToUpper();
				MainMenu.instand.panelLoading.gameObject.SetActive (true);

				// Old listeners are removed first so that repeated binds do not stack several
				// GetInfomationUser calls on one click.
				mainPress.onClick.RemoveAllListeners ();
				mainPress.onClick.AddListener (() =>{
					GameSparksManager.Instance.GetInfomationUser(item, 2);
				});

                btnPress.interactable = true;
                bool isFriend = false;
                // An existing friend gets a disabled "friend" button and the whole row is hidden.
                // The return skips the request checks, but the row stays in playerItemGSList.
                foreach (UserItem i in GameSparksManager.Instance.myListFriends)
                {
                    if (i.UID == item.UID)
                    {
                        btnPress.interactable = false;
                        btnPress.GetComponentInChildren<Text>().text = LocalizationText.GetText("friend");
                        isFriend = true;
                        this.gameObject.SetActive(false);
                        return;
                    }
                }

                if(!isFriend){
                    bool isRequestSent = false;
                    // A user found in myListFriendsNotok gets a cancel button that calls UnFriend.
                    // "#BRL" in the localized text becomes a line break.
                    foreach (UserItem i in GameSparksManager.Instance.myListFriendsNotok)
                    {
                        if (i.UID == item.UID)
                        {
                            btnPress.onClick.RemoveAllListeners();
                            btnPress.interactable = true;
                            btnPress.GetComponentInChildren<Text>().text = LocalizationText.GetText("cancelRequest").Replace("#BRL", "\n");
                            btnPress.image.color = colorNauDo;
                            isRequestSent = true;
                            btnPress.onClick.AddListener(() =>
                            {
                                GameSparksManager.Instance.UnFriend(this, 2);
                            });
                            return;
                        }
                    }

                    if (!isRequestSent)
                    {
                        bool isRequestReceived = false;
                        // A user found in myListFriendsNotaccept can be accepted while below the
                        // friend limit; otherwise the button shows "full" and is disabled.
                        foreach (UserItem i in GameSparksManager.Instance.myListFriendsNotaccept)
                        {
                            if (i.UID == Item.UID)
                            {
                                isRequestReceived = true;
                                // The limit is 10 plus 5 per vip level. With vip 2 the limit is
                                // 20, so a friendCount of 19 shows accept and 20 shows full.
                                if (GameSparksManager.Instance.friendCount < 10 + GameSparksManager.Instance.applicationUser.vip * 5)
                                {
                                    btnPress.onClick.RemoveAllListeners();
                                    btnPress.interactable = true;
                                    btnPress.GetComponentInChildren<Text>().text = LocalizationText.GetText("accept");
                                    btnPress.image.color = colorXanhLa;
                                    btnPress.onClick.AddListener(() =>
                                    {
                                        GameSparksManager.Instance.AcceptFriends(this, 2);
                                    });
                                }
                                else
                                {
                                    btnPress.onClick.RemoveAllListeners();
                                    btnPress.GetComponentInChildren<Text>().text = LocalizationText.GetText("full");
                                    btnPress.interactable = false;
                                    btnPress.onClick.AddListener(() =>
                                    {
                                    });
                                }
                                return;
                            }
                        }

                        // A user in none of the lists gets an add button under the same limit. In
                        // the full case the button is disabled, so the listener attached there
                        // cannot be clicked.
                        if (!isRequestReceived)
                        {
                            btnPress.interactable = true;
                            if (GameSparksManager.Instance.friendCount < 10 + GameSparksManager.Instance.applicationUser.vip * 5)
                            {
                                btnPress.GetComponentInChildren<Text>().text = LocalizationText.GetText("add");
                                btnPress.image.color = colorXanhLa;
                                btnPress.onClick.RemoveAllListeners();
                                btnPress.onClick.AddListener(() =>
                                {
                                    GameSparksManager.Instance.AddFriend(this, 2);
                                });
                            }
                            else
                            {
                                btnPress.GetComponentInChildren<Text>().text = LocalizationText.GetText("full");
                                btnPress.interactable = false;
                                btnPress.onClick.RemoveAllListeners();
                                btnPress.onClick.AddListener(() =>
                                {
                                    GameSparksManager.Instance.UnFriend(this, 2);
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rows without an item skip the avatar copy.
        /// </summary>
        void Update()
        {
            if (item == null) return;
            this.avatarImg.sprite = item.avatarSpr;
        }
        #endregion
    }
}
