/*
 * Runs the out-of-energy panel: the refill price, the countdown to the next energy point and the
 * rows of friends who can be asked for energy. OpenOutOfEnergy sets up the buttons, shows the
 * panel and hands over the friend list, whose setter rebuilds the rows. Every frame, Update
 * derives the missing energy from GameSparksManager's clock and the user's nextUpdateEnergy, then
 * writes the result back into the user's energy. The press handlers send refill or free-energy
 * requests to GameSparksManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TankIO;

namespace TankIO
{
    public class OutOfEnergyManager : MonoBehaviour
    {
        public Text remainTimeTxt;
        public Transform askFriendsTransfrom;

        public Text askFriends_txt;
        /// <summary>
        /// Row pool reused across refreshes; it grows but never shrinks.
        /// </summary>
        public List<Transform> listRequestEnergy = new List<Transform>();
        private List<UserItem> listRequestAvailible = new List<UserItem>();
        public GameObject requestEnergyItem;

        public Transform content;

        /// <summary>
        /// Assigning the list rebinds the rows at once.
        /// </summary>
        public List<UserItem> ListRequestAvailible
        {
            get
            {
                return listRequestAvailible;
            }

            set
            {
                listRequestAvailible = value;
                OnChangeListItem();
            }
        }

        public Text currentEnergyTxt;

        public Transform refillBtn;
        public Transform askFriendBtn;
        public Transform get1Energy;

        public Transform transformNeedDis;

        /// <summary>
        /// The rewarded-video button, videoAds_btn[1], is enabled only if an ad is already loaded
        /// when the panel opens. It is not rechecked while the panel stays open.
        /// </summary>
        void OnEnable(){
            Debug.Log(adsManager.instant.rewardBasedVideo.IsLoaded());
            if(adsManager.instant.rewardBasedVideo.IsLoaded()){
                MainMenu.instand.videoAds_btn[1].interactable = true;
            }else{
                MainMenu.instand.videoAds_btn[1].interactable = false;
            }
        }

        /// <summary>
        /// Rows are matched to friends by index. With 3 rows and 5 friends, rows 0–2 are rebound
        /// and 2 rows are created. With 5 rows and 2 friends, rows 2–4 get a null Item.
        /// </summary>
        void OnChangeListItem()
        {
            if (listRequestEnergy.Count < listRequestAvailible.Count)
            {
                var i = 0;
                for (i = 0; i < listRequestEnergy.Count; i++)
                {
                    listRequestEnergy[i].GetComponent<RequestEnergyController>().Item = listRequestAvailible[i];
                }
                for (var j = i; j < listRequestAvailible.Count; j++)
                {
                    RequestEnergyController requestItem = Instantiate(requestEnergyItem, content).GetComponent<RequestEnergyController>();
                    // Scale is reset to one after parenting the new row under content.
                    requestItem.transform.localScale = new Vector3(1, 1, 1);
                    requestItem.Item = listRequestAvailible[j];
                    listRequestEnergy.Add(requestItem.transform);
                }
            }
            else
            {
                var i = 0;
                for (i = 0; i < listRequestAvailible.Count; i++)
                {
                    listRequestEnergy[i].GetComponent<RequestEnergyController>().Item = listRequestAvailible[i];
                }
                for (var j = i; j < listRequestEnergy.Count; j++)
                {
                    listRequestEnergy[j].GetComponent<RequestEnergyController>().Item = null;
                }
            }       

            askFriends_txt.text = GameSparksManager.Instance.applicationUser.EnergyC + "/" + GameSparksManager.Instance.maxEnergyC;
        }



        public void OpenOutOfEnergy()
        {
            // Refill costs 2 per missing point, so a max of 5 with 3 held costs 4.
            refillBtn.GetChild(2).GetComponent<Text>().text = ((GameSparksManager.Instance.maxEnergy - GameSparksManager.Instance.applicationUser.energy)*2).ToString();
            // At full energy, all three energy buttons are disabled.
            if(GameSparksManager.Instance.applicationUser.energy >= GameSparksManager.Instance.maxEnergy)
            {
                refillBtn.GetComponent<Button>().interactable = false;
                askFriendBtn.GetComponent<Button>().interactable = false;
                get1Energy.GetComponent<Button>().interactable = false;
            }
            else
            {
                refillBtn.GetComponent<Button>().interactable = true;
                askFriendBtn.GetComponent<Button>().interactable = true;
                get1Energy.GetComponent<Button>().interactable = true;
            }
           
            gameObject.SetActive(true);
            MainMenu.instand.outOfEnergyManager.ListRequestAvailible = GameSparksManager.Instance.myListFriends;
        }

        private void Update()
        {
            refillBtn.GetChild(2).GetComponent<Text>().text = ((GameSparksManager.Instance.maxEnergy - GameSparksManager.Instance.applicationUser.energy)*2).ToString();
            // A nextUpdateEnergy of -10 marks unlimited energy: energy is pinned to the max and
            // UNLIMITED is shown instead of a count.
            if(GameSparksManager.Instance.applicationUser.nextUpdateEnergy == -10)
            {
                currentEnergyTxt.gameObject.SetActive(false);
                GameSparksManager.Instance.applicationUser.energy = GameSparksManager.Instance.maxEnergy;
                remainTimeTxt.gameObject.SetActive(true);
                remainTimeTxt.text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.yellow) + ">" + ("UNLIMITED") + "</color>";
            }
            else if(GameSparksManager.Instance.currentMilitime > GameSparksManager.Instance.applicationUser.nextUpdateEnergy - 3000)
            {
                // Reached when the clock is past nextUpdateEnergy minus 3000 ms. Energy is then
                // shown as full and the three buttons are disabled.
                currentEnergyTxt.text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.yellow) + ">" + (GameSparksManager.Instance.maxEnergy) + "</color>";
                remainTimeTxt.gameObject.SetActive(false);
                refillBtn.GetComponent<Button>().interactable = false;
                askFriendBtn.GetComponent<Button>().interactable = false;
                get1Energy.GetComponent<Button>().interactable = false;
            }
            else
            {
                remainTimeTxt.gameObject.SetActive(true);
                // nextUpdateEnergy is the time energy becomes full. With a reload of 600000 ms and
                // 1500000 ms left, missing is 2 + 1 = 3. The next point then comes in 1500000 − 2
                // × 600000 = 300000 ms, shown as 00:05:00.
                float remainMillis = GameSparksManager.Instance.applicationUser.nextUpdateEnergy - GameSparksManager.Instance.currentMilitime;
                int missingEnergy = (int)(remainMillis / GameSparksManager.Instance.timerReloadOneEnergy) + 1;
                double millisToNextEnergy = GameSparksManager.Instance.applicationUser.nextUpdateEnergy - (missingEnergy - 1) * GameSparksManager.Instance.timerReloadOneEnergy - GameSparksManager.Instance.currentMilitime;
                TimeSpan time = TimeSpan.FromMilliseconds(millisToNextEnergy);
                remainTimeTxt.text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
                // The derived count overwrites the user's stored energy on every frame in this
                // state.
                GameSparksManager.Instance.applicationUser.energy = GameSparksManager.Instance.maxEnergy - missingEnergy;

                currentEnergyTxt.text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.yellow) + ">" + (GameSparksManager.Instance.maxEnergy - missingEnergy) + "</color>";

            }
        }

        public void PressAskFriends()
        {
            askFriendsTransfrom.gameObject.SetActive(true);
        }
        public void PressFree1()
        {
            GameSparksManager.Instance.AddEnergy(2);
        }
        public void Press5Refill()
        {
            // Under unlimited energy, pressing refill only shows a notice.
            if (GameSparksManager.Instance.applicationUser.nextUpdateEnergy == -10)
            {
                MainMenu.instand.CallPopupSendRequest(string.Empty, "UNLIMITED ENERGY");
            }
            else
            {
                // Requires at least maxEnergy gems. Otherwise the request sends twice the missing
                // energy as its price, and the success popup opens right after the request is
                // sent.
                if(GameSparksManager.Instance.applicationUser.gem < GameSparksManager.Instance.maxEnergy)
                {
                    PopupController.instance.ShowPopupNotEnoughGem();
                }
                else
                {
                    MainMenu.instand.panelLoading.SetActive(true);
                    GameSparksManager.Instance.RefillAllEnergy((GameSparksManager.Instance.maxEnergy - GameSparksManager.Instance.applicationUser.energy)*2, 2);
                    PopupController.instance.ShowSuccessBuySimplePopup(GameSparksManager.Instance.maxEnergy,2);
                }
            }
        }

        public void PressUnlimitedEnergy()
        {
            
        }

        /// <summary>
        /// After hiding, layer_objList[0] comes back only when the tank info panel is closed and
        /// curID is 2.
        /// </summary>
        public void ClosePanel(){
            this.gameObject.SetActive(false);
            if (MainMenu.instand.tankInfoManager.gameObject.activeSelf)
            {
            }
            else
            {
                if (MainMenu.instand.curID==2)
                MainMenu.instand.layer_objList[0].gameObject.SetActive(true);
            }
        }
    }
}
