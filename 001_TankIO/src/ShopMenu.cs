/*
 * Runs the shop panel: a free-coin button gated by a two-minute cooldown and a loaded rewarded
 * video, gem-to-coin and gem-to-chest-key exchanges, and a few pass-through purchases. The
 * cooldown start is kept in PlayerPrefs under "getCoinTime" as server milliseconds. The ad click
 * writes it, and checkTimeFreeCoin reads it and re-runs itself every half second through
 * reCheckTime. Exchanges check the gem balance on GameSparksManager.Instance.applicationUser
 * first. Confirm dialogs store the chosen pack in curShopItem, which PressYesChangeCoin reads
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TankIO;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.Events;


public class ShopMenu : MonoBehaviour
{
    public bool enableTestMode = true;
    public Text[] txtbtn_tab;
    public Color ActivetxtColor;
    public Color DisableColor;
    public ScrollRect myScrollRect;
    public UserVipController userVipController;
    int tankIndex;
    public GameObject[] gemsBuyLst;
    public Text timeLeftPromo;
    public double promoStartTime;

    GameObject curActive_obj;
    public Transform[] listEffCoin;
    public Transform[] listEffGem;
    public ScrollRect scShop;

    public List<Button> vipBtnList;

    public double coinStartTime;
    System.TimeSpan timeFreeCoin;

    public Button ads_btn;
    public Button[] list_Btn;
    public string gameId;


    /// <summary>
    /// Coin packs and their gem prices, paired by index: pack 2 gives 8500 coins for 500 gems.
    /// ConfirmBuy reads GemCosVar here, while PressBuyCoin reads its own local arrays holding the
    /// same values.
    /// </summary>
    public static int[] coinArrVar = new int[] { 1000, 3400, 8500, 25000 };
    public static int[] GemCosVar = new int[] { 60, 200, 500, 1500 };

    /// <summary>
    /// Elapsed time is currentMilitime minus the stored start. For example, 45 s elapsed leaves 120
    /// - 45 = 75 s, shown as "00:01:15". With no stored key nothing changes, so the button keeps
    /// the state OnEnable gave it.
    /// </summary>
    private void checkTimeFreeCoin()
    {

        if (PlayerPrefs.HasKey("getCoinTime"))
        {
            coinStartTime = double.Parse(PlayerPrefs.GetString("getCoinTime"));
            double timeTemp = GameSparksManager.Instance.currentMilitime - coinStartTime;
            timeFreeCoin = System.TimeSpan.FromMilliseconds(timeTemp);

            if (timeFreeCoin.TotalSeconds >= 2 * 60)
            {
                // Ends every pending reCheckTime on this component, so only the one started below,
                // if any, keeps polling.
                StopAllCoroutines();
                if (adsManager.instant.rewardBasedVideo.IsLoaded())
                {
                    list_Btn[0].interactable = true;
                }
                else
                {
                    list_Btn[0].interactable = false;
                    StartCoroutine(reCheckTime());
                }
                // Child 3 shows once the cooldown is over and child 4 holds the countdown Text;
                // the else branch swaps them back.
                list_Btn[0].transform.GetChild(3).gameObject.SetActive(true);
                list_Btn[0].transform.GetChild(4).gameObject.SetActive(false);
            }
            else
            {
                System.TimeSpan timeCountDown = System.TimeSpan.FromSeconds(2 * 60 - timeFreeCoin.TotalSeconds);
                list_Btn[0].interactable = false;
                list_Btn[0].transform.GetChild(3).gameObject.SetActive(false);
                list_Btn[0].transform.GetChild(4).gameObject.SetActive(true);
                list_Btn[0].transform.GetChild(4).GetComponent<Text>().text = string.Format("{0:00}:{1:00}:{2:00}", timeCountDown.Hours, timeCountDown.Minutes, timeCountDown.Seconds);
                StartCoroutine(reCheckTime());
            }
        }
    }

    /// <summary>
    /// Waits half a second and checks again. Each pass starts at most one new wait, so the loop
    /// ends once the cooldown is over and a video is loaded.
    /// </summary>
    IEnumerator reCheckTime()
    {
        yield return new WaitForSeconds(0.5f);
        checkTimeFreeCoin();
    }

    private void OnEnable()
    {
        if (adsManager.instant.rewardBasedVideo.IsLoaded())
        {
            list_Btn[0].interactable = true;
        }
        else
        {
            list_Btn[0].interactable = false;
        }
        checkTimeFreeCoin();
        // Listeners are cleared first so enabling the panel again does not add a second click
        // handler.
        list_Btn[0].onClick.RemoveAllListeners();
        list_Btn[0].onClick.AddListener(delegate ()
        {
            // The click counts only when a video is loaded. It then records the click time as the
            // new cooldown start and refreshes the button at once.
            if (adsManager.instant.rewardBasedVideo.IsLoaded())
            {
                ShopInit.instance.CallVideoAds(0);
                PlayerPrefs.SetString("getCoinTime", GameSparksManager.Instance.currentMilitime.ToString());
                checkTimeFreeCoin();
            }
        });

        // gemsBuyLst[i] is matched to ShopInit.instance.itemArrStr[i] by index. An empty or null
        // store price leaves the label's existing text.
        for (int i = 0; i < gemsBuyLst.Length; i++)
        {
            GameObject item = gemsBuyLst[i];
            Text priceTxt = item.transform.FindChild("Text_price (1)").GetComponent<Text>();
            string displayPrice = ShopInit.instance.GetProductPrice(ShopInit.instance.itemArrStr[i]);
            if (!string.IsNullOrEmpty(displayPrice))
                priceTxt.text = displayPrice;
        }
    }

    int curShopItem;

    /// <summary>
    /// id must be 0 to 3. With id 1 the player needs at least 200 gems; Purchase then gets 3400
    /// coins and a gem change of -200. The loading panel is switched on and the success popup shown
    /// right after the call.
    /// </summary>
    public void PressBuyCoin(int id)
    {
        int[] coinArrVar = new int[] { 1000, 3400, 8500, 25000 };
        int[] GemCosVar = new int[] { 60, 200, 500, 1500 };

        if (GameSparksManager.Instance.applicationUser.gem >= GemCosVar[id])
        {
            MainMenu.instand.panelLoading.SetActive(true);
            GameSparksManager.Instance.Purchase(coinArrVar[id], -GemCosVar[id], 2);
            PopupController.instance.ShowSuccessBuySimplePopup(coinArrVar[id], 0);
        }
        else
            PopupController.instance.ShowPopupNotEnoughGem();
    }

    public void PressYesChangeCoin()
    {
        PressBuyCoin(curShopItem);
    }



    private void OnDisable()
    {

    }

    /// <summary>
    /// Vertical normalized position runs from 0 at the bottom to 1 at the top. Coin effects
    /// therefore show only above 0.8 and gem effects above 0.49, re-checked every frame.
    /// </summary>
    void Update()
    {
        if (scShop.verticalNormalizedPosition <= 0.8f)
        {
            for (int i = 0; i < listEffCoin.Length; i++)
            {
                listEffCoin[i].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < listEffCoin.Length; i++)
            {
                listEffCoin[i].gameObject.SetActive(true);
            }
        }

        if (scShop.verticalNormalizedPosition <= 0.49f)
        {
            for (int i = 0; i < listEffGem.Length; i++)
            {
                listEffGem[i].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < listEffGem.Length; i++)
            {
                listEffGem[i].gameObject.SetActive(true);
            }
        }
    }

    public void PressUnityAdButton()
    {

    }





    public void ConfirmChangeCoin(int index)
    {
        curShopItem = index;
    }

    /// <summary>
    /// Stores the index only when the balance covers GemCosVar[index]; otherwise curShopItem keeps
    /// its earlier value.
    /// </summary>
    public void ConfirmBuy(int index)
    {
        if (GameSparksManager.Instance.applicationUser.gem >= GemCosVar[index])
        {
            curShopItem = index;
        }
        else
        {
            PopupController.instance.ShowPopupNotEnoughGem();
        }
    }

    public Transform convertBuyBoxSkin;
    /// <summary>
    /// index must be 0 to 2: 90, 150 or 599 gems buy 30, 50 or 200 chest keys. The balance is
    /// checked when the dialog opens, not when Yes is pressed. The dialog's first child must hold
    /// the message Text at child 4 and the Yes Button at child 2.
    /// </summary>
    public void ConfirmBuyBoxSkin(int index)
    {
        int[] gemOfBoxCard = new int[3] { 90, 150, 599 };
        if (GameSparksManager.Instance.applicationUser.gem >= gemOfBoxCard[index])
        {
            int[] boxCardsOfBoxSkins = new int[3] { 30, 50, 200 };

            convertBuyBoxSkin.gameObject.SetActive(true);

            string tempTxt = LocalizationText.GetText("buyAmountChestKeys");
            // "#NUMBER" in the localized text becomes the key count in orange rich text; index 1
            // gives "<color=orange>50</color>".
            convertBuyBoxSkin.GetChild(0).GetChild(4).GetComponent<Text>().text = tempTxt.Replace("#NUMBER", "<color=orange>" + boxCardsOfBoxSkins[index] + "</color>");

            Button yesButton = convertBuyBoxSkin.GetChild(0).GetChild(2).GetComponent<Button>();
            // The old handler is removed so a Yes press buys only the pack shown last.
            yesButton.onClick.RemoveAllListeners();
            yesButton.onClick.AddListener(() =>
            {
                convertBuyBoxSkin.gameObject.SetActive(false);
                GameSparksManager.Instance.BuyBoxCard(boxCardsOfBoxSkins[index], gemOfBoxCard[index], 2);
                PopupController.instance.ShowSuccessBuySimplePopup(boxCardsOfBoxSkins[index], 3);

                // Track Event
                string eventName = "Buy Chest Key";
                Dictionary<string, object> customParams = new Dictionary<string, object>()
                {
                    {"Pack Value", boxCardsOfBoxSkins[index] + " Chest Keys" },
                };
                FabricTrackEvent.SendLogEventCustom(eventName, customParams, false);
            });
        }
        else {
            PopupController.instance.ShowPopupNotEnoughGem();
        } 
    }

    public void PressBuyVip(int vipID)
    {
        userVipController.SetUserVipID(vipID);
    }

    /// <summary>
    /// Only box IDs 4 and 5 are handled, passing 299 and 699 to SetItem; any other ID does nothing.
    /// </summary>
    public void PressBuyBoxGem(int IDBox)
    {
        if (IDBox == 4)
            MainMenu.instand.treasureManager.boxShopController.SetItem(4, 299);
        else if (IDBox == 5)
            MainMenu.instand.treasureManager.boxShopController.SetItem(5, 699);
    }
}
