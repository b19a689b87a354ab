/*
 * One row of the received list of the gift panel (GiftSocialManager): a gift or an energy request
 * waiting for the player. Like the send rows (GiftItemController), a row registers itself in
 * giftsTransfroms when it gets an item, and a null item removes it from there and destroys it,
 * which is how the panel shrinks its list. The action button answers the item by its type:
 * - SENDFROM, a friend's gift: claim it (ReceiveSendGiftNotReturn); the return button claims it
 *   and sends one back (ReceiveSendGift).
 * - SENDTO, a gift a friend sent back: claim it (ReceiveSendGiftOK).
 * - REQUESTENERGYFROM, a friend asks for energy: send it (ReceiveRequestEnergyGift).
 * - REQUESTENERGYTO, the energy a friend sent: claim it (ReceiveRequestEnergyOK).
 * - INVITE, the reward for an invited friend: claim it (ReceiveInviteGiftOK).
 * Each answer removes the item and redraws the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class MyGiftReceiveController : MonoBehaviour
    {
        public Image avatarImg;
        public Text nameTxt;
        // The gift's amounts in the order of its content (coin, gem, EXP, energy); a zero amount
        // hides its cell, the text's parent.
        public List<Text> amountTxts;
        public Button actionBtn;
        public Button returnBtn;

        private GiftItem item;

        public GiftItem Item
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
            List<Transform> rows = MainMenu.instand.socialManager.giftSocialManager.giftsTransfroms;
            if (item == null)
            {
                rows.Remove(transform);
                Destroy(gameObject);
                return;
            }
            if (!rows.Contains(transform))
            {
                rows.Add(transform);
            }
            nameTxt.text = item.DisplayName;

            string[] amounts = item.content.Split(new string[] { GiftItem.SPLIT_CHAR }, StringSplitOptions.None);
            for (int i = 0; i < amountTxts.Count; i++)
            {
                int amount = 0;
                if (i < amounts.Length)
                {
                    int.TryParse(amounts[i], out amount);
                }
                amountTxts[i].text = amount.ToString("#,##0");
                amountTxts[i].transform.parent.gameObject.SetActive(amount != 0);
            }

            actionBtn.onClick.RemoveAllListeners();
            actionBtn.onClick.AddListener(PressAction);
            returnBtn.onClick.RemoveAllListeners();
            returnBtn.gameObject.SetActive(item.typeGift == GiftItem.TypeGift.SENDFROM);
            returnBtn.onClick.AddListener(PressReturn);
        }

        private void PressAction()
        {
            MainMenu.instand.panelLoading.SetActive(true);
            switch (item.typeGift)
            {
                case GiftItem.TypeGift.SENDFROM:
                    GameSparksManager.Instance.ReceiveSendGiftNotReturn(item.UID, item.content, 2);
                    break;
                case GiftItem.TypeGift.SENDTO:
                    GameSparksManager.Instance.ReceiveSendGiftOK(item.UID, item.content, 2);
                    break;
                case GiftItem.TypeGift.REQUESTENERGYFROM:
                    GameSparksManager.Instance.ReceiveRequestEnergyGift(item.UID, item.ts, 2);
                    break;
                case GiftItem.TypeGift.REQUESTENERGYTO:
                    GameSparksManager.Instance.ReceiveRequestEnergyOK(item.UID, 2);
                    break;
                case GiftItem.TypeGift.INVITE:
                    GameSparksManager.Instance.ReceiveInviteGiftOK(item.UID, item.content, 2);
                    break;
            }
        }

        private void PressReturn()
        {
            MainMenu.instand.panelLoading.SetActive(true);
            GameSparksManager.Instance.ReceiveSendGift(item.UID, item.content, item.ts, 2);
        }

        void Update()
        {
            if (item == null)
            {
                return;
            }
            avatarImg.sprite = item.avatarSpr;
        }
    }
}
