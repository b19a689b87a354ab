/*
 * One row of the ask-friends list of the out-of-energy panel (OutOfEnergyManager): a friend the
 * player can ask for energy. The button is enabled while the player has requests left
 * (applicationUser.EnergyC). Asking spends one request, sends it, and redraws the list, which also
 * shows the requests left; the asked friend's button then stays disabled. A null item hides the
 * row, which the panel keeps for reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class RequestEnergyController : MonoBehaviour
    {
        public Image avatarImg;
        public Text nameTxt;
        public Text levelTxt;
        public Button requestBtn;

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
                OnChangeItem();
            }
        }

        private void OnChangeItem()
        {
            if (item == null)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            nameTxt.text = item.DisplayName;
            levelTxt.text = item.Level.ToString();

            requestBtn.interactable = GameSparksManager.Instance.applicationUser.EnergyC > 0;
            requestBtn.onClick.RemoveAllListeners();
            requestBtn.onClick.AddListener(() =>
            {
                GameSparksManager.Instance.applicationUser.EnergyC--;
                MainMenu.instand.panelLoading.SetActive(true);
                GameSparksManager.Instance.RequestEnergyGift(new List<string>() { item.UID }, 2);
                MainMenu.instand.outOfEnergyManager.ListRequestAvailible = GameSparksManager.Instance.myListFriends;
                requestBtn.interactable = false;
            });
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
