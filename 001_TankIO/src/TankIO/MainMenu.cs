/*
 * Runs the main menu scene of a multiplayer tank game. It holds the menu's UI widgets and feature
 * managers, fills them from the user record kept by GameSparksManager, and sends button presses to
 * panels, login, region choice and match start. Awake sets the static instand, which this class
 * itself uses heavily. Start takes one of two loading paths: with a live backend session it
 * animates the bar from 50 to 100; otherwise IELoadingPanel0To50 waits for GameSparks and starts a
 * login, and Loading50, given the authentication response, finishes the bar, binds skills, checks
 * the version and shows rewards. The shared counter processLoadingId carries the percentage
 * between these coroutines, so each later stage waits on or resumes from the value the earlier one
 * left. Update redraws the energy and free-box timers every frame from millisecond timestamps, and
 * match start goes through a Photon lobby wait, a random-room join and a scene load chosen from
 * room properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using GameSparks.Api.Responses;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

namespace TankIO
{
    /// <summary>
    /// Most public fields below are never assigned in this class, so they must be set on the scene
    /// object before the methods that touch them run. Many methods also reach UI parts by fixed
    /// child indices, so changing a prefab's hierarchy order breaks them.
    /// </summary>
    public class MainMenu : MonoBehaviour
    {
        #region Declare UI
        public static readonly string SceneNameMenu = "MainMenu";
        /// <summary>
        /// Base name of the match scene. CallSingleMod appends a rank or map number to it, so rank
        /// "2" loads "SingleMode2" and rank "1" loads the bare name.
        /// </summary>
        public static readonly string SceneNameGame = "SingleMode";

        public Button[] videoAds_btn;
        public List<RegionItem> regionItems;
        public Transform popupSelectRegion;
        public GameObject popupReconnect;
        public GameObject popupDisconnect;
        /// <summary>
        /// One entry per selectable region. The list index is the region ID used by
        /// PressSelectRegionPing, IEPing and PickServer's switch, so the order must match
        /// PickServer's cases 0 to 9.
        /// </summary>
        public List<RegionPing> regionPings = new List<RegionPing>();
        public OtherProfileController otherProfileController;
        public PopupInviteGoToRoom popupInviteGoToRoom;
        /// <summary>
        /// Index into regionPings of the chosen region. Start restores it from the "regionID"
        /// preference, defaulting to 0, and PressSelectRegionPing writes it back.
        /// </summary>
        public int regionPingMainID = 0;
        public Text regionPingMainTxt;
        public Transform panelRegion;

        //Main Belt
        public Image vip_top_panel;
        public Image vip_spr;
        public Image myAvatar_spr;
        public Text myLV_txt;
        public Image myEnergy_img;
        public Text myEnergy_txt;
        public Text myCoin_txt;
        public Image myVip_spr;
        public Text myGem_txt;
        public Text mySkillCard_txt;
        public Text mySkinCard_txt;
        public Text myBoxCard_txt;
        public Text myExp_txt;
        public Text myScore_txt;
        public Text myUsername_txt;

        //Profile
        public Image myProfileAvatar_img;
        public InputField myProfileUsername_txt;
        public string displayerNameTemp = string.Empty;

        public Text myProfilePopup_txt;
        public Text myProfileScore_txt;
        public Text myProfileUserID_txt;

        public Text myProfileCurrentLevel_txt;
        public Text myProfileCurrentTankHP_txt;
        public Text myProfileCurrentTankSpeed_txt;
        public Text myProfileCurrentProcess_txt;
        public Image myProfileCurrentProcess_img;

        public Text myProfileNextLevel_txt;
        public Text myProfileNextTankHP_txt;
        public Text myProfileNextTankSpeed_txt;

        public Text myProfileBattle;
        public Text myProfileRankNo1;
        public Text myProfileGalaxyStone;
        public Text myProfileDestroy;
        public Text myProfileBestStreak;
        public Text boostCoin_txt;
        public Image myProfileArenaSpr;
        public Text myProfileArena;
        public GameObject error_skill_obj;

        public Image[] upProfileNextIMG;

        public GameObject clickFreeChest;

        public GameObject TankModelGroup_obj;
        public GameObject ContentArenaGroup_obj;

        public googleManager googleManager;
        public OutOfEnergyManager outOfEnergyManager;

        public SkillDetailPanel skillDetailPanel;
        public List<SkillItem> listSkillItem;
        public Animator Arena_Ani;

        public ShopMenu shopMenu;
        public TankInfoManager tankInfoManager;
        public FacebookManager facebookManager;
        public SociaManager socialManager;
        public TreasureManager treasureManager;
        public ChatManager chatManager;
        public VipManager vipManager;
        public HostGameManager hostGameManager;
        public LeaderboardManager leaderboardManager;
        public TotalLeaderboardManager totalLeaderboardManager;
        public LevelUpController levelUpController;
        public EarlyUnlockManager earlyUnlockManager;
        public DailyChampionResultManager dailyChampionResultManager;
        public TutorialVer2Controller tutorialVer2Controller;
        public GearUpController gearUpController;
        public BannedController bannedController;

        public List<Image> listImgOfArena;
        public List<Transform> listTransfromOfArena;
        public Sprite[] sprImgOfArena;
        public GameObject panelPrehome;
        public InputField inputCode;

        public Transform[] arenaShips;

        public Transform PopupSendRequest;
        public Text popupSendRequestTxt;
        public Text titlePopupSendRequestTxt;

        public Transform[] buttonOptions;
        public Transform[] imgOptions;

        public GiftBoxManager giftBoxManager;

        public Text todayTextInLeaderboard_txt;
        public Animator notifyTodayScoreAnim;
        public Text notifyTodayTxt;

        public Transform skillFightTab;

        public Transform ratingTrans;
        public Transform feedBackRating;

        /// <summary>
        /// Zero-based index of the arena page shown in the arena info panel.
        /// PressChangeTransformOfArena moves it and wraps it around listTransfromOfArena.
        /// </summary>
        private int deltaTransformOfArena = 0;
        /// <summary>
        /// Raised when the player picks a different region. Nothing in this class clears it again.
        /// </summary>
        public bool isChangeServer = false;
        #endregion

        #region Implement Requets

        public GameObject notificationObj;
        public bool isNotification;		// check is Notify

        private short processId;
        public GameObject[] noti_comple_img;
        public long[] tempWaitTime;
        public Image expBar_img;

        public SkillConfigInfo SkillConfig;

        public Image drop_tankPos_img;
        #endregion

        public Scrollbar notify;
        public Image offNotify;
        public GameObject panelLoading;
        public GameObject[] removeSkillEff_obj;
        public GameObject arenaInfo;
        public GameObject hostObj;
        public GameObject giftOjb;
        public BonusRankController bonusRankController;

        public GameObject[] TankSkinArr;	// List Model Tank item MainMenu
        public GameObject btnClose;

        /// <summary>
        /// Static handle to the menu. Awake assigns it only while it is null, so the first MainMenu
        /// to wake keeps it and a later one does not replace it.
        /// </summary>
        public static MainMenu instand;

        public ScrollRect[] scrollList;	//Danh sách các Scroll View ở shop

        DateTime now;
        private long diffTicks;

        /// <summary>
        /// Index 0 to 5 into isBuyItem for the promotion offered next, or -1 once initPromotion
        /// finds that all six have been bought.
        /// </summary>
        public int curShowType = 0;
        public string curTankComboID;
        // prmotion
        public bool[] isBuyItem;

        public Sprite none_def_spr, rec_home;
        public GameObject curPromotion_obj1;
        public GameObject curPromotion_obj2;
        public Animator drag_Ani;

        public int[] skillLvTemp;

        public Text score_Rank_txt;
        public GameObject enterName_pop;
        public GameObject disBtnPlay;

        public GameObject playerInfo;
        public Text inputname_txt;
        public int curID = 2;
        public Transform transformNotifyOKName;

        public Image unlock_img;
        public Text[] CoinEne_txt;

        public string UserId;
        public Image[] selected_Img;

        public Text[] skillLVinfo;

        private DateTime currentDate;
        public GameObject noti_news_obj;
        public Animator mainBtn_ani;
        public GameObject exitGame_obj;
        public GameObject modelBox;
        /// <summary>
        /// Milliseconds until the free treasure box is ready, recomputed every frame in Update;
        /// zero or negative means ready.
        /// </summary>
        public double dif30p;
        public GameObject skillDetail_info_obj;
        public GameObject[] layer_objList;
        private int oldId = 0;
        public int curSkilId = 2;
        public GameObject modelArena;
        public Animator noti_NullSkill_Eff_ani;

        public GameObject drag_noti_obj;

        public Animator Ani_main;
        public Image loading_bar;
        public Image loading_bar1;
        public Mask[] masklist;
        public Slider soundSlide;
        public Slider musicSlide;
        public AudioMixer masterMixer;
        public AudioSource sfx_sample;
        public GameObject[] main_panel_List;
        private bool skipSound;

        /// <summary>
        /// Index of the avatar icon picked in the name popup. PressOkName sends it to the backend
        /// as "1|" followed by the index.
        /// </summary>
        private int idIconAvatar;
        public GameObject[] avatarIconSelects;

        public GameObject popupErrorPanel;
        public Text popupErrorTxt;
        public Text popupErrorYourIDTxt;

        public GameObject popupErrorNewVersionPanel;
        public Text popupErrorNewVersionTxt;

        Color color = Color.white;
        /// <summary>
        /// Time.time at which the add-friend toast finishes fading. It is shared by every
        /// IEPopupAddFriend call, which lets a new message extend a toast that is already showing
        /// instead of starting a second fade.
        /// </summary>
        float timerAddFriend = 0;
        public Image[] addFriendImg;
        public Text[] addFriendText;

        /// <summary>
        /// One-shot guard for LoginByDevice. It is set there and never reset in this class, so a
        /// guest login starts at most once for this object.
        /// </summary>
        public bool pressLoginFacebook = false;

        public GameObject panelGiftCode;
        public Text giftcoin_txt;
        public Text giftgem_txt;
        public Text giftexp_txt;

        public Button panelPopupGiftCodeBtn;

        /// <summary>
        /// Shared loading-bar percentage. The loading coroutines count it up in steps of one and
        /// some wait for it to reach a threshold, so a value left by one stage decides where the
        /// next stage starts.
        /// </summary>
        private short processLoadingId = 50;

        public bool enableTestMode = true;
        public int inputIntToTest = 1500;

        /// <summary>
        /// Fills the title and body of the send-request popup, then shows it. The texts are set
        /// before activation so the popup never appears with stale content.
        /// </summary>
        public void CallPopupSendRequest(string title, string content)
        {
            popupSendRequestTxt.text = content;
            titlePopupSendRequestTxt.text = title;
            PopupSendRequest.gameObject.SetActive(true);
        }

        /// <summary>
        /// Shows today's leaderboard position in two labels and stores it under "oldTodayRank". The
        /// first child of each label is an arrow that is hidden when the rank is unchanged.
        /// Otherwise it is flipped and coloured by direction. The banner closes itself after five
        /// seconds.
        /// </summary>
        public void SetRankNotify(byte newPos, byte oldPos)
        {
            // Clears the close flag so the animator replays the open state, even if an earlier
            // notification already closed.
            notifyTodayScoreAnim.SetBool("CloseRank2", false);

            notifyTodayTxt.text = "#" + newPos;
            todayTextInLeaderboard_txt.text = "#" + newPos;
            PlayerPrefs.SetInt("oldTodayRank", newPos);
            if (newPos == oldPos)
            {// Giữ nguyên thứ hạng
                notifyTodayTxt.transform.GetChild(0).gameObject.SetActive(false);
                todayTextInLeaderboard_txt.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                notifyTodayTxt.transform.GetChild(0).gameObject.SetActive(true);
                todayTextInLeaderboard_txt.transform.GetChild(0).gameObject.SetActive(true);

                Vector3 tempScale = notifyTodayTxt.transform.GetChild(0).localScale;
                // A larger number is a worse place, so moving from 3 to 5 flips the arrow down
                // (scale y of -1) and turns it red, while moving from 5 to 3 keeps it upright and
                // green.
                if (newPos > oldPos)
                {
                    tempScale.y = -1;
                    notifyTodayTxt.transform.GetChild(0).GetComponent<Image>().color = Color.red;
                    todayTextInLeaderboard_txt.transform.GetChild(0).GetComponent<Image>().color = Color.red;

                    notifyTodayTxt.transform.GetChild(0).transform.localScale = tempScale;
                    todayTextInLeaderboard_txt.transform.GetChild(0).transform.localScale = tempScale;
                }
                else
                {
                    tempScale.y = 1;
                    notifyTodayTxt.transform.GetChild(0).GetComponent<Image>().color = Color.green;
                    todayTextInLeaderboard_txt.transform.GetChild(0).GetComponent<Image>().color = Color.green;

                    notifyTodayTxt.transform.GetChild(0).transform.localScale = tempScale;
                    todayTextInLeaderboard_txt.transform.GetChild(0).transform.localScale = tempScale;
                }
            }
            // Each call starts a new five-second timer and does not stop timers started by earlier
            // calls.
            StartCoroutine(AutoCloseRankNotify());
        }

        /// <summary>
        /// Builds a two-step rating dialog in place by relabelling one title and two buttons and
        /// swapping their listeners. The first step asks whether the player likes the game. "Not
        /// really" moves to a feedback offer and "yes" moves to a store-rating offer. Every closing
        /// choice raises the rating counter through GameSparksManager.SetRating: by one for a
        /// decline or for opening feedback, and by two when the store page is opened.
        /// </summary>
        public void OpenRating()
        {
            string ratePopupDesStr = LocalizationText.GetText("ratePopupDes");
            string notReallyStr = LocalizationText.GetText("notReally");
            string yesStr = LocalizationText.GetText("yes");
            string giveFeedBackStr = LocalizationText.GetText("giveFeedBack");
            string noThanksStr = LocalizationText.GetText("noThanks");
            string okSureStr = LocalizationText.GetText("okSure");
            string sugguestRateStr = LocalizationText.GetText("sugguestRate");

            // Fixed layout: child 0.0 is the title, child 0.1 the right button and child 0.2 the
            // left button.
            Text title = ratingTrans.GetChild(0).GetChild(0).GetComponent<Text>();
            Button btnLeft = ratingTrans.GetChild(0).GetChild(2).GetComponent<Button>();
            Button btnRight = ratingTrans.GetChild(0).GetChild(1).GetComponent<Button>();

            title.text = ratePopupDesStr;
            btnLeft.transform.GetChild(0).GetComponent<Text>().text = notReallyStr;
            btnRight.transform.GetChild(0).GetComponent<Text>().text = yesStr;

            // Listeners are removed before each AddListener because the same buttons are reused
            // for both steps; without this, earlier handlers would also fire and the counter could
            // be raised more than once.
            btnLeft.onClick.RemoveAllListeners();
            btnLeft.onClick.AddListener(delegate
            {
                title.text = giveFeedBackStr;
                btnLeft.transform.GetChild(0).GetComponent<Text>().text = noThanksStr;
                btnRight.transform.GetChild(0).GetComponent<Text>().text = okSureStr;

                btnLeft.onClick.RemoveAllListeners();
                btnLeft.onClick.AddListener(delegate ()
                {
                    ratingTrans.gameObject.SetActive(false);
                    GameSparksManager.Instance.SetRating(GameSparksManager.Instance.countRating + 1);
                });

                btnRight.onClick.RemoveAllListeners();
                btnRight.onClick.AddListener(delegate ()
                {
                    ratingTrans.gameObject.SetActive(false);
                    GameSparksManager.Instance.SetRating(GameSparksManager.Instance.countRating + 1);
                    feedBackRating.gameObject.SetActive(true);
                });
            });

            btnRight.onClick.RemoveAllListeners();
            btnRight.onClick.AddListener(delegate ()
            {
                title.text = sugguestRateStr;
                // The localized text has a #NAME placeholder, and it is replaced with a fixed
                // store label.
                title.text = sugguestRateStr.Replace("#NAME", "GOOGLE STORE");
                btnLeft.transform.GetChild(0).GetComponent<Text>().text = noThanksStr;
                btnRight.transform.GetChild(0).GetComponent<Text>().text = okSureStr;

                btnLeft.onClick.RemoveAllListeners();
                btnLeft.onClick.AddListener(delegate ()
                {
                    ratingTrans.gameObject.SetActive(false);
                    GameSparksManager.Instance.SetRating(GameSparksManager.Instance.countRating + 1);
                });

                btnRight.onClick.RemoveAllListeners();
                btnRight.onClick.AddListener(delegate ()
                {
                    ratingTrans.gameObject.SetActive(false);
                    GameSparksManager.Instance.SetRating(GameSparksManager.Instance.countRating + 2);
                    // The counter rises by two on this path only, before the store page opens in
                    // the browser or store app.
                    Application.OpenURL("https://goo.gl/pH7Vs8");
                });
            });
            ratingTrans.gameObject.SetActive(true);
        }

        /// <summary>
        /// Sends whatever text is in the input field at child 0.0 of the feedback panel, empty text
        /// included.
        /// </summary>
        public void SendFeedbackRating()
        {
            GameSparksManager.Instance.SendFeedback(feedBackRating.GetChild(0).GetChild(0).GetComponent<InputField>().text);
        }

        /// <summary>
        /// Waits five seconds of scaled time and then sets the animator's close flag.
        /// </summary>
        IEnumerator AutoCloseRankNotify()
        {
            yield return new WaitForSeconds(5f);
            CloseRankNotify();
        }

        public void CloseRankNotify()
        {
            notifyTodayScoreAnim.SetBool("CloseRank2", true);
        }

        /// <summary>
        /// Switches the bottom-tab view. buttonOptions, imgOptions and main_panel_List are indexed
        /// by the same id, so all three need an entry at that index. The pressed tab's button is
        /// hidden, its highlight image is shown, and only its panel stays active.
        /// </summary>
        public void PressOptions(int id)
        {
            //reset scroll
            if (id == 0)
            {
                // A value of 1 puts the scroll view at the top, so tab 0 always opens scrolled to
                // the top.
                scrollList[0].verticalNormalizedPosition = 1;
            }

            foreach (Transform item in buttonOptions)
            {
                item.gameObject.SetActive(true);
            }
            buttonOptions[id].gameObject.SetActive(false);

            foreach (Transform item in imgOptions)
            {
                item.gameObject.SetActive(false);
            }
            imgOptions[id].gameObject.SetActive(true);

            foreach (GameObject item in main_panel_List)
            {
                item.gameObject.SetActive(false);
            }
            main_panel_List[id].gameObject.SetActive(true);

            // The event name comes from the button object's name, so renaming the object in the
            // scene changes what analytics records.
            Analytics.CustomEvent("PressBTN: " + buttonOptions[id].name);
        }

        public void SetFBAnalyticsLog(string type, string info, string AppEventType = null)
        {
        }

        /// <summary>
        /// Refreshes the arena list for the player's current arena. GetArenaIDByScore is treated as
        /// one-based here, so with arena 3 the loop goes over indices 0 to 2 and the page index
        /// becomes 2. PressChangeTransformOfArena(0) then hides every page and its child 1 again
        /// and shows only the chosen page, so the visible result is decided there.
        /// </summary>
        void UpdateListImgOfArena()
        {
            int IdArena = GameSparksManager.Instance.GetArenaIDByScore(GameSparksManager.Instance.applicationUser.Score);
            foreach (Transform item in listTransfromOfArena)
            {
                item.gameObject.SetActive(false);
            }

            for (int i = 0; i < IdArena; i++)
            {
                listImgOfArena[i].gameObject.SetActive(false);
                listTransfromOfArena[i].GetChild(1).gameObject.SetActive(true);
            }

            // IdArena must be at least 1, because an arena ID of 0 would index -1 here.
            listImgOfArena[IdArena - 1].gameObject.SetActive(false);
            listTransfromOfArena[IdArena - 1].gameObject.SetActive(true);
            deltaTransformOfArena = IdArena - 1;
            PressChangeTransformOfArena(0);
        }

        /// <summary>
        /// Steps the arena info page by delta, usually -1 or +1, and wraps around. With 5 pages, +1
        /// from page 4 gives 0 and -1 from page 0 gives 4. Pages below the player's arena ID show
        /// their ship from ContentArenaGroup. Higher pages hide the ship and show child 1, the
        /// locked cover. For example, with arena ID 2, pages 0 and 1 count as unlocked.
        /// </summary>
        public void PressChangeTransformOfArena(int delta)
        {
            foreach (Transform tempTransform in ContentArenaGroup.instant.shipsInArena)
            {
                tempTransform.gameObject.SetActive(false);
            }

            foreach (Transform trans in listTransfromOfArena)
            {
                trans.gameObject.SetActive(false);
                trans.GetChild(1).gameObject.SetActive(false);
            }

            deltaTransformOfArena += delta;
            // The wrap handles one-page steps. A larger step past either end lands on the first or
            // last page rather than wrapping by the remainder.
            if (deltaTransformOfArena >= listTransfromOfArena.Count)
            {
                deltaTransformOfArena = 0;
            }
            else if (deltaTransformOfArena < 0)
            {
                deltaTransformOfArena = listTransfromOfArena.Count - 1;
            }

            int IdArena = GameSparksManager.Instance.GetArenaIDByScore(GameSparksManager.Instance.applicationUser.Score);
            listTransfromOfArena[deltaTransformOfArena].gameObject.SetActive(true);
            if (deltaTransformOfArena < IdArena)
            {
                ContentArenaGroup.instant.shipsInArena[deltaTransformOfArena].gameObject.SetActive(true);
            }
            else
            {
                ContentArenaGroup.instant.shipsInArena[deltaTransformOfArena].gameObject.SetActive(false);
                listTransfromOfArena[deltaTransformOfArena].GetChild(1).gameObject.SetActive(true);
            }
        }

        public void OpenRegionPing()
        {
            // Toggles the region list panel open or closed.
            panelRegion.gameObject.SetActive(!panelRegion.gameObject.activeSelf);
        }

        /// <summary>
        /// Changes the Photon region when the player picks a row different from the current one;
        /// picking the current one only closes the list. The Photon connection is dropped first, so
        /// the next connect uses the new cloud region that PickServer writes into the server
        /// settings. The choice is saved under "regionID" for the next launch.
        /// </summary>
        public void PressSelectRegionPing(int i)
        {
            if (i != regionPingMainID)
            {
                isChangeServer = true;
                popupSelectRegion.gameObject.SetActive(true);

                if (PhotonNetwork.connected)
                {
                    PhotonNetwork.Disconnect();
                }

                regionPingMainID = i;
                PlayerPrefs.SetInt("regionID", i);
                // Latency colour bands: above 250 ms is red, 101 to 250 ms is yellow, and 100 ms
                // or less is green. For example, 180 ms is shown in yellow.
                if (regionPings[i].ping > 250)
                {
                    regionPingMainTxt.text = regionPings[i].region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.red) + "> " +
                        regionPings[i].ping + "ms</color>";
                }
                else if (regionPings[i].ping > 100)
                {
                    regionPingMainTxt.text = regionPings[i].region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.yellow) + "> " +
                        regionPings[i].ping + "ms</color>";
                }
                else
                {
                    regionPingMainTxt.text = regionPings[i].region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> " +
                        regionPings[i].ping + "ms</color>";
                }

                PickServer(i);
            }
            panelRegion.gameObject.SetActive(false);
        }

        /// <summary>
        /// Maps a region ID to a Photon cloud region code and keeps the existing AppID. An ID
        /// outside 0 to 9 matches no case and leaves the settings unchanged.
        /// </summary>
        public void PickServer(int i)
        {
            switch (i)
            {
                case 0:
                    PhotonNetwork.PhotonServerSettings.UseCloud(PhotonNetwork.PhotonServerSettings.AppID, CloudRegionCode.eu);
                    break;
                case 1:
                    PhotonNetwork.PhotonServerSettings.UseCloud(PhotonNetwork.PhotonServerSettings.AppID, CloudRegionCode.us);
                    break;
                case 2:
                    PhotonNetwork.PhotonServerSettings.UseCloud(PhotonNetwork.PhotonServerSettings.AppID, CloudRegionCode.usw);
                    break;
                case 3:
                    PhotonNetwork.PhotonServerSettings.UseCloud(PhotonNetwork.PhotonServerSettings.AppID, CloudRegionCode.cae);
                    break;
                case 4:
                    PhotonNetwork.PhotonServerSettings.UseCloud(PhotonNetwork.PhotonServerSettings.AppID, CloudRegionCode.asia);
                    break;
                case 5:
                    PhotonNetwork.PhotonServerSettings.UseCloud(PhotonNetwork.PhotonServerSettings.AppID, CloudRegionCode.jp);
                    break;
                case 6:
                    PhotonNetwork.PhotonServerSettings.UseCloud(PhotonNetwork.PhotonServerSettings.AppID, CloudRegionCode.au);
                    break;
                case 7:
                    PhotonNetwork.PhotonServerSettings.UseCloud(PhotonNetwork.PhotonServerSettings.AppID, CloudRegionCode.sa);
                    break;
                case 8:
                    PhotonNetwork.PhotonServerSettings.UseCloud(PhotonNetwork.PhotonServerSettings.AppID, CloudRegionCode.@in);
                    break;
                case 9:
                    PhotonNetwork.PhotonServerSettings.UseCloud(PhotonNetwork.PhotonServerSettings.AppID, CloudRegionCode.kr);
                    break;
            }
        }

        /// <summary>
        /// Endless per-region ping loop; Start launches one for each entry of regionPings. Each
        /// round starts a Unity Ping to the entry's server, polls it once per frame until done,
        /// stores the time, redraws the whole sorted list, and updates the header labels when this
        /// is the chosen region. It then sleeps five seconds.
        /// </summary>
        IEnumerator IEPing(int i)
        {
            while (true)
            {
                Ping ping = new Ping(regionPings[i].server);

                while (!ping.isDone)
                {
                    yield return null;
                }


                regionPings[i].ping = ping.time;

                // sort from lowest ping to highest
                var sort = regionPings.OrderBy(x => x.ping).ToList();
                for (int j = 0; j < sort.Count; j++)
                {
                    regionItems[j].SetRegionPing(sort[j]);
                }

                // Only the coroutine for the chosen region writes the header label and the host
                // panel's ping label, so those labels refresh every five seconds with that
                // region's latest result.
                if (regionPingMainID == i)
                {
                    if (regionPings[i].ping > 250)
                    {
                        regionPingMainTxt.text = regionPings[i].region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.red) + "> " +
                            regionPings[i].ping + "ms</color>";

                        PhotonNetworkMainMenu.Instance.hostGameManager.serverPingTxt.text = regionPings[i].region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.red) + "> " +
                            regionPings[i].ping + "ms</color>";
                    }
                    else if (regionPings[i].ping > 100)
                    {
                        regionPingMainTxt.text = regionPings[i].region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.yellow) + "> " +
                            regionPings[i].ping + "ms</color>";

                        PhotonNetworkMainMenu.Instance.hostGameManager.serverPingTxt.text = regionPings[i].region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.yellow) + "> " +
                            regionPings[i].ping + "ms</color>";
                    }
                    else
                    {
                        regionPingMainTxt.text = regionPings[i].region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> " +
                            regionPings[i].ping + "ms</color>";

                        PhotonNetworkMainMenu.Instance.hostGameManager.serverPingTxt.text = regionPings[i].region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> " +
                            regionPings[i].ping + "ms</color>";
                    }
                }

                yield return new WaitForSeconds(5f);
            }
        }

        public void PressLeaveLobby()
        {
            // Reports the state "lobby" to GameSparks, together with the preferred Photon region
            // and the current lobby name.
            GameSparksManager.Instance.ChangeState(PhotonNetwork.PhotonServerSettings.PreferredRegion.ToString(), "lobby", PhotonNetwork.lobby.Name);
        }

        #region Main Methods
        /// <summary>
        /// Fills the profile panel and the top bar from the current user record. Level-based
        /// bonuses come from the static per-level tables on ApplicationUser, with the level used
        /// directly as the index. The next level's values are compared with the current ones to
        /// decide whether the up-arrows show. The arena badge is drawn last, and
        /// UpdateListImgOfArena then resets the arena list.
        /// </summary>
        public void LoadProfileUser()
        {
            string bonusHpStr = LocalizationText.GetText("bonusHp");
            string bonusDamageStr = LocalizationText.GetText("bonusDamage");
            string battleStr = LocalizationText.GetText("battle");
            string rankNo1Str = LocalizationText.GetText("rankNo1");
            string galaxyStoneStr = LocalizationText.GetText("galaxyStone");
            string destroyStr = LocalizationText.GetText("destroy");
            string bestStreakStr = LocalizationText.GetText("bestStreak");
            string userIdStr = LocalizationText.GetText("userId");
            string comingSoonStr = LocalizationText.GetText("comingSoon");
            string noneStr = LocalizationText.GetText("none");
            string arenaStr = LocalizationText.GetText("arena");

            if (GameSparksManager.Instance.applicationUser.vip != 0)
            {
                vip_spr.gameObject.SetActive(true);
                vip_spr.transform.GetChild(0).GetComponent<Text>().text = "VIP";
            }
            else
            {
                vip_spr.gameObject.SetActive(false);
            }

            myAvatar_spr.sprite = GameSparksManager.Instance.applicationUser.avatarSpr;
            myProfileAvatar_img.sprite = GameSparksManager.Instance.applicationUser.avatarSpr;
            myProfileScore_txt.text = GameSparksManager.Instance.applicationUser.Score.ToString("#,##0");
            myProfileUserID_txt.text = userIdStr + ": " + GameSparksManager.Instance.applicationUser.userID;
            myProfileUsername_txt.text = GameSparksManager.Instance.applicationUser.displayName;
            myUsername_txt.text = GameSparksManager.Instance.applicationUser.displayName;
            // The display name is also stored for push notifications, both in the "pushName"
            // preference and in NotificationManager's static field.
            PlayerPrefs.SetString("pushName", GameSparksManager.Instance.applicationUser.displayName);
            NotificationManager.pushName = GameSparksManager.Instance.applicationUser.displayName;
            myProfileCurrentLevel_txt.text = GameSparksManager.Instance.applicationUser.Level.ToString();
            int hpCurrent = ApplicationUser.BonusHPForOneLevel[GameSparksManager.Instance.applicationUser.Level];
            // The HP table is shown multiplied by ten, so a table value of 5 appears as 50.
            myProfileCurrentTankHP_txt.text = bonusHpStr + ": " + "<color=#48c0e7>" + (hpCurrent * 10) + "</color>";
            int damageCurrent = ApplicationUser.BonusDamageForOneLevel[GameSparksManager.Instance.applicationUser.Level];
            myProfileCurrentTankSpeed_txt.text = bonusDamageStr + ": " + "<color=#48c0e7>" + damageCurrent + "</color>";
            // The progress bar shows only while a next level exists in AllEXPForLevel. The fill is
            // earned EXP over that level's requirement, so 300 of 1200 gives 0.25. At the last
            // level the text shows the coming-soon string and the bar is hidden.
            if (GameSparksManager.Instance.applicationUser.Level + 1 < ApplicationUser.AllEXPForLevel.Length)
            {
                myProfileCurrentProcess_txt.text = "" + GameSparksManager.Instance.applicationUser.EXPForNextLv.ToString("#,##0") + " / " + ApplicationUser.EXPForOneLevel[GameSparksManager.Instance.applicationUser.Level].ToString("#,##0") + "";
                myProfileCurrentProcess_img.fillAmount = (float)GameSparksManager.Instance.applicationUser.EXPForNextLv / ApplicationUser.EXPForOneLevel[GameSparksManager.Instance.applicationUser.Level];
                myProfileCurrentProcess_img.gameObject.SetActive(true);
            }
            else
            {
                myProfileCurrentProcess_txt.text = " + " + comingSoonStr + " + ";
                myProfileCurrentProcess_img.gameObject.SetActive(false);
            }
            myProfileNextLevel_txt.text = (GameSparksManager.Instance.applicationUser.Level + 1).ToString();


            // A next-level value is shown only while level + 1 is inside the table. Beyond that
            // the label reads coming soon and the arrow stays hidden. The arrow lights only when
            // the next value is strictly higher.
            if (GameSparksManager.Instance.applicationUser.Level + 1 < ApplicationUser.BonusDamageForOneLevel.Length)
            {
                int nextDamage = ApplicationUser.BonusDamageForOneLevel[GameSparksManager.Instance.applicationUser.Level + 1];
                myProfileNextTankSpeed_txt.text = bonusDamageStr + " : " + "<color=#48c0e7>" + nextDamage + "</color>";
                if (nextDamage > damageCurrent)
                {
                    upProfileNextIMG[1].gameObject.SetActive(true);
                }
                else
                {
                    upProfileNextIMG[1].gameObject.SetActive(false);
                }
            }
            else
            {
                myProfileNextTankSpeed_txt.text = bonusDamageStr + " : " + "<color=#48c0e7>" + comingSoonStr + "</color>";
                upProfileNextIMG[1].gameObject.SetActive(false);
            }

            if (GameSparksManager.Instance.applicationUser.Level + 1 < ApplicationUser.BonusHPForOneLevel.Length)
            {
                int nextHP = ApplicationUser.BonusHPForOneLevel[GameSparksManager.Instance.applicationUser.Level + 1];
                myProfileNextTankHP_txt.text = bonusHpStr + " : " + "<color=#48c0e7>" + (nextHP * 10) + "</color>";
                if (nextHP > hpCurrent)
                {
                    upProfileNextIMG[0].gameObject.SetActive(true);
                }
                else
                {
                    upProfileNextIMG[0].gameObject.SetActive(false);
                }
            }
            else
            {
                myProfileNextTankHP_txt.text = bonusHpStr + " : " + "<color=#48c0e7>" + comingSoonStr + "</color>";
                upProfileNextIMG[0].gameObject.SetActive(false);
            }

            myProfileBattle.text = battleStr + ": <color=#48c0e7>" + GameSparksManager.Instance.applicationUser.battle.ToString("#,##0") + "</color>";
            myProfileRankNo1.text = rankNo1Str + ": <color=#48c0e7>" + GameSparksManager.Instance.applicationUser.rankno1.ToString("#,##0") + "</color>";
            myProfileGalaxyStone.text = galaxyStoneStr + ": <color=#48c0e7>" + GameSparksManager.Instance.applicationUser.galaxystone.ToString("#,##0") + "</color>";
            myProfileDestroy.text = destroyStr + " : <color=#48c0e7>" + GameSparksManager.Instance.applicationUser.destroy.ToString("#,##0") + "</color>";
            // Streak names come from UIGame.combostr2 by index. A value of 1 or less reads "none",
            // a value past the end of the table uses its last name, and any other value uses its
            // own entry.
            if (GameSparksManager.Instance.applicationUser.beststreak <= 1)
            {
                myProfileBestStreak.text = bestStreakStr + ": <color=#48c0e7>" + noneStr + "</color>";
            }
            else if (GameSparksManager.Instance.applicationUser.beststreak > UIGame.combostr2.Length - 1)
            {
                myProfileBestStreak.text = bestStreakStr + ": <color=#48c0e7>" + UIGame.combostr2[UIGame.combostr2.Length - 1].ToUpper() + "</color>";
            }
            else if (GameSparksManager.Instance.applicationUser.beststreak == 0 || GameSparksManager.Instance.applicationUser.beststreak == 1)
            {
                myProfileBestStreak.text = bestStreakStr + ": <color=#48c0e7>" + noneStr + "</color>";
            }
            else
            {
                myProfileBestStreak.text = bestStreakStr + ": <color=#48c0e7>" + UIGame.combostr2[GameSparksManager.Instance.applicationUser.beststreak].ToUpper() + "</color>";
            }

            // The arena sprite and name arrays are indexed with the arena ID exactly as returned,
            // unlike the list panels, which subtract one.
            int IdArena = GameSparksManager.Instance.GetArenaIDByScore(GameSparksManager.Instance.applicationUser.Score);
            myProfileArenaSpr.sprite = GameSparksManager.Instance.configGame.arenaSprite[IdArena];
            myProfileArena.text = arenaStr + " " + IdArena + ":\n" + "<color=#48c0e7>" + GameSparksManager.Instance.configGame.arenaName[IdArena] + "</color>";
            UpdateListImgOfArena();
        }

        public void CreateTutorialRoom()
        {
            // Starts the tutorial-room flow. The coroutine fills the bar to 24 % and then asks
            // PhotonNetworkMainMenu to create the room, leaving processLoadingId at 25 for
            // LoadingGoTutorialRoom to continue from.
            StartCoroutine(IECreateTutorialRoom());
        }
        private IEnumerator IECreateTutorialRoom()
        {
            // Resets the shared counter, so this flow always starts from 0 % whatever an earlier
            // loading stage left behind.
            processLoadingId = 0;
            loading_bar1.gameObject.SetActive(true);
            Transform target = loading_bar1.transform.GetChild(1).GetChild(1);
            Image image = target.GetComponent<Image>();
            Text text = target.GetChild(0).GetComponent<Text>();
            image.fillAmount = 0;
            string loadingStr = LocalizationText.GetText("loading...");
            text.text = loadingStr + 0 + " %";
            while (processLoadingId < 25)
            {
                image.fillAmount = (float)processLoadingId / 100;
                text.text = loadingStr + processLoadingId + " %";
                processLoadingId++;
                // Each step waits a random 15 to 40 ms, so the 25 steps take roughly 0.4 to 1
                // second and the bar looks organic.
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.015f, 0.04f));
            }

            PhotonNetworkMainMenu.Instance.CreateTutorialRoom();
        }

        /// <summary>
        /// Second half of the tutorial loading flow. It continues the bar from the current
        /// processLoadingId up to 49 %, waits until Photon reports being in a room, and then loads
        /// the match scene through Photon.
        /// </summary>
        public void LoadingGoTutorialRoom()
        {
            StartCoroutine(IELoadingGoTutorialRoom());
        }
        IEnumerator IELoadingGoTutorialRoom()
        {
            Transform target = loading_bar1.transform.GetChild(1).GetChild(1);
            Image image = target.GetComponent<Image>();
            Text text = target.GetChild(0).GetComponent<Text>();
            string loadingStr = LocalizationText.GetText("loading...");
            while (processLoadingId < 50)
            {
                image.fillAmount = (float)processLoadingId / 100;
                text.text = loadingStr + processLoadingId + " %";
                processLoadingId++;
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.015f, 0.04f));
            }

            // This wait has no timeout; if the room is never joined, the coroutine keeps yielding
            // every frame and the scene never loads.
            while (!PhotonNetwork.inRoom)
            {
                yield return null;
            }

            PhotonNetwork.LoadLevel("SingleMode");
        }

        /// <summary>
        /// Refreshes the currency counters, the treasure-box progress, the early-unlock button and
        /// the VIP styling from the user record. Box cards are counted against 10 per box. With 23
        /// cards the label reads "23/10", the fill is set to 2.3, which the Image keeps at full,
        /// and the badge shows 2 boxes ready.
        /// </summary>
        public void LoadInfomationUser2()
        {
            Debug.Log("LoadInfomationUser2");
            myCoin_txt.text = GameSparksManager.Instance.applicationUser.coin.ToString("#,##0");
            myGem_txt.text = GameSparksManager.Instance.applicationUser.gem.ToString("#,##0");
            mySkillCard_txt.text = GameSparksManager.Instance.applicationUser.skillCard.ToString("#,##0");
            mySkinCard_txt.text = GameSparksManager.Instance.applicationUser.skinCard.ToString("#,##0");
            myBoxCard_txt.text = GameSparksManager.Instance.applicationUser.boxCard.ToString("#,##0");

            treasureManager.textInScene.text = GameSparksManager.Instance.applicationUser.boxCard + "/" + 10;
            treasureManager.processInScene.fillAmount = GameSparksManager.Instance.applicationUser.boxCard * 1.0f / 10;

            int countItem = GameSparksManager.Instance.applicationUser.boxCard / 10;
            if (countItem > 0)
            {
                treasureManager.textCountInScene.transform.parent.gameObject.SetActive(true);
                treasureManager.textCountInScene.text = countItem.ToString();
            }
            else
            {
                treasureManager.textCountInScene.transform.parent.gameObject.SetActive(false);
            }

            // Early unlock btn.
            if (GameSparksManager.Instance.applicationUser.SkillUser.Count >= instand.listSkillItem.Count)
            {
                instand.earlyUnlockManager.earlyUnlockBtn.interactable = false;
            }
            else
            {
                instand.earlyUnlockManager.earlyUnlockBtn.interactable = true;
            }

            if (GameSparksManager.Instance.applicationUser.vip != 0)
            {
                myVip_spr.transform.GetChild(0).GetComponent<Text>().text = "VIP";
                myVip_spr.gameObject.SetActive(true);
                // VIP players get a purple top bar and everyone else a dark blue one; both colours
                // are set explicitly, so the bar is correct after a VIP change either way.
                vip_top_panel.color = new Color32(118, 0, 169, 255);
            }
            else
            {
                myVip_spr.gameObject.SetActive(false);
                vip_top_panel.color = new Color32(1, 46, 102, 255);
            }
        }

        /// <summary>
        /// Restarts the menu from scratch. The bar is reset to 0 % and the GameSparks connected,
        /// disconnect and Facebook flags are cleared before the scene reloads, so the new scene's
        /// Start sees no session and takes the 0 to 50 % login path.
        /// </summary>
        public void PressRetryMainMenu()
        {
            Debug.Log("ahihi");
            loading_bar1.gameObject.SetActive(true);
            string loadingStr = LocalizationText.GetText("loading...");
            Transform target = loading_bar1.transform.GetChild(1).GetChild(1);
            Image image = target.GetComponent<Image>();
            Text text = target.GetChild(0).GetComponent<Text>();
            image.fillAmount = 0;
            text.text = loadingStr + 0 + " %";

            GameSparksManager.Instance.connected = false;
            GameSparksManager.Instance.IsDisconnect = false;
            GameSparksManager.isLoginByFacebook = false;
            SceneManager.LoadScene(SceneNameMenu);
        }

        /// <summary>
        /// Shows the disconnect popup and hides the reconnect popup; the popup uses its own text.
        /// </summary>
        public void CallDisconnect(string namePopup, string reason, string button)
        {
            popupDisconnect.gameObject.SetActive(true);
            popupReconnect.SetActive(false);
        }

        /// <summary>
        /// Reconnect flow. It clears the same session flags as a retry, shows the reconnect popup,
        /// and gives GameSparks up to 15 seconds to become available. On timeout it sets
        /// IsDisconnect. With no saved login type (-1) it shows the pre-home login panel. A saved
        /// type of 1 resumes the Facebook login, and any other value resumes the device login.
        /// </summary>
        IEnumerator IEReconnectGamesparks()
        {
            GameSparksManager.Instance.connected = false;
            GameSparksManager.Instance.IsDisconnect = false;
            GameSparksManager.isLoginByFacebook = false;
            popupReconnect.SetActive(true);
            int typeLogin = PlayerPrefs.GetInt("typeLogin", -1);

            float timer = Time.time + 15;
            while (timer > Time.time)
            {
                if (GameSparks.Core.GS.Available)
                {
                    break;
                }
                yield return null;
            }

            // Only the loop's timeout leaves timer in the past; a break on availability leaves it
            // in the future.
            if (timer < Time.time)
            {
                GameSparksManager.Instance.IsDisconnect = true;
            }
            else if (typeLogin == -1)
            {
                instand.panelPrehome.SetActive(true);
            }
            else
            {
                instand.panelPrehome.SetActive(false);

                if (typeLogin == 1) // facebook
                {
                    Debug.Log(FB.IsLoggedIn);
                    // With an active Facebook session the backend login is started directly;
                    // without one, the coroutine version runs the Facebook login first.
                    if (FB.IsLoggedIn)
                    {
                        GameSparksManager.Instance.PressLoginByFacebook();
                    }
                    else
                    {
                        StartCoroutine(GameSparksManager.Instance.IELoginByFacebook());
                    }
                }
                else
                {
                    StartCoroutine(GameSparksManager.Instance.IELoginByDevice(0f, false));
                }
            }
        }

        /// <summary>
        /// Toggles the notification switch. Turning it on makes the track image transparent and
        /// shifts the knob 80 units right through both rect offsets. Turning it off restores full
        /// alpha and zero offsets. isNotification records the current state for the next press.
        /// </summary>
        public void PressNotification()
        {
            if (!isNotification)
            {
                isNotification = true;
                notificationObj.transform.GetChild(2).GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
                notificationObj.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(80, 0);
                notificationObj.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(80, 0);


            }
            else
            {
                isNotification = false;
                notificationObj.transform.GetChild(2).GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                notificationObj.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                notificationObj.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            }
        }

        /// <summary>
        /// Entry point after authentication; the response is passed through to the coroutine so its
        /// ScriptData can be read once loading reaches the lobby.
        /// </summary>
        public void Loading50(AuthenticationResponse x)
        {
            StartCoroutine(IELoading50(x));
        }

        /// <summary>
        /// Second loading stage after login. It waits for the first stage to push the shared
        /// counter to 50, animates to 70 %, and gives Photon 15 seconds to reach the lobby. On
        /// timeout it only sets IsDisconnect. Otherwise it fills to 100 % and builds the menu from
        /// the user record and the server's script data.
        /// </summary>
        IEnumerator IELoading50(AuthenticationResponse x)
        {
            while (processLoadingId < 50)
            {
                yield return null;
            }
            // GameSparksManager.Instance.error is overwritten with a step label before each risky
            // step, so if the coroutine stops on an exception the field names the last step it
            // started.
            GameSparksManager.Instance.error = "Transform target = loading_bar1.transform.GetChild(1).GetChild(1)";
            Transform target = loading_bar1.transform.GetChild(1).GetChild(1);
            Image image = target.GetComponent<Image>();
            Text text = target.GetChild(0).GetComponent<Text>();
            GameSparksManager.Instance.error = "LocalizationText.GetText(loading...)";
            string loadingStr = LocalizationText.GetText("loading...");
            // IELoadingPanel0To50 leaves the counter at 51, so this loop runs from 51 to 70 and
            // the next one from 71 to 100 without restarting the bar.
            while (processLoadingId < 71)
            {
                image.fillAmount = (float)processLoadingId / 100;
                text.text = loadingStr + processLoadingId + " %";
                processLoadingId += 1;
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.015f, 0.04f));
            }
            float timerTimeout = Time.time + 15.0f;
            while (timerTimeout > Time.time)
            {
                if (PhotonNetwork.insideLobby)
                {
                    break;
                }

                yield return null;
            }

            GameSparksManager.Instance.error = " GameSparksManager.Instance.IsDisconnect";
            // A lobby timeout ends the stage here, leaving the bar at 71 % with IsDisconnect set.
            if (timerTimeout < Time.time)
            {
                GameSparksManager.Instance.IsDisconnect = true;
            }
            else
            {
                while (processLoadingId < 101)
                {
                    image.fillAmount = (float)processLoadingId / 100;
                    text.text = loadingStr + processLoadingId + " %";
                    processLoadingId += 1;
                    yield return new WaitForSeconds(UnityEngine.Random.Range(0.015f, 0.04f));
                }

                GameSparksManager.Instance.error = "GameSparksManager.Instance.applicationUser.SkillUser";
                // Each owned skill is bound to the list item at index IDSkill, so skill IDs must
                // be valid indices into listSkillItem.
                foreach (Skill model in GameSparksManager.Instance.applicationUser.SkillUser)
                {
                    instand.listSkillItem[model.IDSkill].Item = model;
                }
                GameSparksManager.Instance.error = "for (int i = 0; i < MainMenu.instand.listSkillItem.Count; i++)";
                // Owned skills are moved to the front of the layout in list order. For example, if
                // skills 1 and 4 are owned, item 1 becomes sibling 0 and item 4 sibling 1, and the
                // unowned items follow.
                int countSibling = 0;
                for (int i = 0; i < instand.listSkillItem.Count; i++)
                {
                    if (instand.listSkillItem[i].Item != null)
                    {
                        instand.listSkillItem[i].transform.SetSiblingIndex(countSibling);
                        countSibling++;
                    }
                    else
                    {
                        instand.listSkillItem[i].Item = null;
                    }
                }
                GameSparksManager.Instance.error = "!GameSparksManager.Instance.isDeveloper";
                // Developer accounts skip the version check. For everyone else, a "Ver" value from
                // the server whose getVersion number is higher than the app's keeps the loading
                // bar up and opens the new-version popup, which blocks the menu.
                if (!GameSparksManager.Instance.isDeveloper)
                {
                    GameSparksManager.Instance.error = "VER";
                    if (x.ScriptData.ContainsKey("Ver"))
                    {
                        string newVersion = x.ScriptData.GetString("Ver");
                        float curVer = GameSparksManager.getVersion(GameSparksManager.Instance.appVersion);

                        // Check version
                        float conVer = GameSparksManager.getVersion(newVersion);

                        if (curVer < conVer)
                        {
                            instand.loading_bar1.gameObject.SetActive(true);
                            instand.ErrorWhenNewVersion(newVersion);
                            Debug.Log("2 Phiên bản chưa tương thích với nhau!");
                        }
                        else
                        {
                            instand.loading_bar1.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        instand.loading_bar1.gameObject.SetActive(false);
                    }
                }
                else
                {
                    instand.loading_bar1.gameObject.SetActive(false);
                }

                // Achi
                GameSparksManager.Instance.error = "LoadAchieInfo";
                GameSparksManager.Instance.LoadAchieInfo(2);

                GameSparksManager.Instance.error = "LoadInfomationUser";
                instand.LoadInfomationUser();

                GameSparksManager.Instance.error = "LoadInfomationUser2";
                instand.LoadInfomationUser2();

                GameSparksManager.Instance.error = "LoadProfileUser";
                instand.LoadProfileUser();

                GameSparksManager.Instance.error = "CheckEarnEffect";
                GameSparksManager.Instance.CheckEarnEffect();

                GameSparksManager.Instance.error = "UpdateCheckSkill";
                instand.UpdateCheckSkill();

                GameSparksManager.Instance.error = "InitUnityAds";
                instand.InitUnityAds();

                GameSparksManager.Instance.error = "Check24h";
                NotificationManager.instant.Check24h();

                GameSparksManager.Instance.error = "tutorial < tutorialCount";
                //-----------------------TUTORIAL-----------------------
                if (GameSparksManager.Instance.applicationUser.tutorial < GameSparksManager.Instance.tutorialCount)
                {
                    tutorialVer2Controller.gameObject.SetActive(true);
                }
                else
                {
                    GameSparksManager.Instance.error = "NONAME";
                    // The default name "NONAME" is matched case-insensitively, with and without
                    // surrounding spaces, and any match opens the name-entry popup.
                    if (GameSparksManager.Instance.applicationUser.displayName.ToUpper() == "NONAME"
                        || GameSparksManager.Instance.applicationUser.displayName.TrimEnd().TrimStart().ToUpper() == "NONAME")
                    {
                        instand.enterName_pop.SetActive(true);
                    }

                    GameSparksManager.Instance.error = "comboDaily";
                    if (x.ScriptData.ContainsKey("comboDaily"))
                    {
                        Debug.Log("Mình cần mở hộp số " + x.ScriptData.GetInt("comboDaily").GetValueOrDefault());

                        // GetInt returns a nullable value; a missing number falls back to 0 before
                        // being passed as the daily box index.
                        DailyRewardController.instance.CheckAndShowDailyReward(x.ScriptData.GetInt("comboDaily").GetValueOrDefault());
                    }

                    GameSparksManager.Instance.error = "RewardWeekly";
                    if (x.ScriptData.ContainsKey("RewardWeekly"))
                    {
                        Debug.Log("Có giải thưởng cần nhận!");
                        var reward = x.ScriptData.GetGSData("RewardWeekly");
                        int pos = reward.GetInt("Position").GetValueOrDefault();
                        string rewardStr = reward.GetString("reward");

                        Debug.Log("Có quà theo ngày cần nhận!" + "\n" + "Mifnh nhan duoc gia " + pos + "reward " + rewardStr);
                        instand.bonusRankController.SetReward(pos, rewardStr);
                    }

                    GameSparksManager.Instance.error = "RewardDaily";
                    if (x.ScriptData.ContainsKey("RewardDaily"))
                    {
                        var reward = x.ScriptData.GetGSData("RewardDaily");
                        int pos = reward.GetInt("Position").GetValueOrDefault();
                        // The rank shown for yesterday comes from the "oldRank" preference and
                        // falls back to a fixed default when the key is unset.
                        string oldtodayRank = PlayerPrefs.GetString("oldRank", "E5");
                        string ranktodayReward = reward.GetString("rank");
                        string rewardStr = reward.GetString("reward");

                        Debug.Log("Có quà theo ngày cần nhận!" + "\n" + "Mifnh nhan duoc gia " + pos + " rank " + ranktodayReward + " reward " + rewardStr);
                        instand.dailyChampionResultManager.SetReward(pos, oldtodayRank, ranktodayReward, rewardStr);
                    }


                    GameSparksManager.Instance.error = "VipExpired";
                    if (x.ScriptData.ContainsKey("VipExpired"))
                    {
                        Debug.Log("Vip hết hạn!");

                        string msgVIPExpired = x.ScriptData.GetString("VipExpired");
                        // The expiry message is '|'-separated; only its first part is used, and
                        // only in the log.
                        string[] arrVipExpired = msgVIPExpired.Split(new char[] { '|' });

                        Debug.Log(arrVipExpired[0] + " vừa hết hạn!, muốn đăng kí vip không");
                    }

                    GameSparksManager.Instance.error = "PromotionController.instance.ListenDataLoaded()";
                    PromotionController.instance.ListenDataLoaded();
                }

                GameSparksManager.Instance.error = "GameSparksManager.Instance.myListFriendsNotaccept.Count != 0)";
                // Pending friend requests and received gifts only raise the social badges when
                // their counts are non-zero.
                if (GameSparksManager.Instance.myListFriendsNotaccept.Count != 0)
                {
                    instand.socialManager.NotifycationFriend(GameSparksManager.Instance.myListFriendsNotaccept.Count);
                }

                if (GameSparksManager.Instance.myReceiveGift.Count != 0)
                {
                    instand.socialManager.NotifycationGift(GameSparksManager.Instance.myReceiveGift.Count);
                }

                GameSparksManager.Instance.error = "SetRankNotify(GameSparksManager.Instance.applicationUser.todayRank";
                // Today's rank is compared with the value in the previous copy of the user record,
                // which decides the arrow direction in SetRankNotify.
                SetRankNotify(GameSparksManager.Instance.applicationUser.todayRank, GameSparksManager.Instance.oldApplicationUser.todayRank);

                GameSparksManager.Instance.error = "MainMenu.instand.socialManager.gameObject.activeSelf";
                // The social panel is already active, so Unity will not raise OnEnable for it
                // again; it is called directly to refresh the friend list with the newly loaded
                // data.
                if (instand.socialManager.gameObject.activeSelf)
                {
                    instand.socialManager.friendManager.OnEnable();
                }

                GameSparksManager.Instance.error = "!GameSparksManager.Instance.skinUsing.isMine";
                // If the selected skin is not owned, it falls back to the first skin of the first
                // tank type, and that ID is saved under "IDSKINUSE".
                if (!GameSparksManager.Instance.skinUsing.isMine)
                {
                    GameSparksManager.Instance.skinUsing = GameSparksManager.Instance.configGame.mainTankTypes[0].childTankTypes[0].tankSkins[0];
                    PlayerPrefs.SetString("IDSKINUSE", GameSparksManager.Instance.skinUsing.skinID);
                }

                GameSparksManager.Instance.error = "main_panel_List[4].activeSelf == false";
                // Unless panel 4 is already open, the menu lands on tab 2 with the skill-fight tab
                // visible.
                if (main_panel_List[4].activeSelf == false)
                {
                    PressOptions(2);
                    skillFightTab.gameObject.SetActive(true);
                }

                popupReconnect.SetActive(false);
            }
        }


        #endregion
        #region Add Properties
        /// <summary>
        /// Writes the score with group separators of the current culture, for example 12345 as
        /// "12,345", and the plain display name.
        /// </summary>
        public void LoadInfomationUser()
        {
            myScore_txt.text = GameSparksManager.Instance.applicationUser.Score.ToString("#,##0");
            myUsername_txt.text = GameSparksManager.Instance.applicationUser.displayName.ToString();
        }
        #endregion

        /// <summary>
        /// Restores the three equipped skill slots from the preferences "sk1" to "sk3" into the
        /// static skill1 to skill3. A missing key marks the slot empty with -2 and the blank
        /// sprite. A stored -1 deletes the key but leaves -1 in the field and the sprite unchanged.
        /// Any other value is a skill ID used as an index into skillInfomations for the slot icon.
        /// </summary>
        void LoadSkillInfo()
        {
            if (PlayerPrefs.HasKey("sk1"))
            {
                skill1 = PlayerPrefs.GetInt("sk1");
                if (skill1 == -1)
                {
                    Debug.Log("dele old shield id");
                    PlayerPrefs.DeleteKey("sk1");
                }
                else
                {
                    selected_Img[0].sprite = GameSparksManager.Instance.configGame.skillInfomations[skill1].skillImageActive;
                }
            }
            else
            {
                selected_Img[0].sprite = none_def_spr;
                skill1 = -2;
            }
            if (PlayerPrefs.HasKey("sk2"))
            {
                skill2 = PlayerPrefs.GetInt("sk2");
                if (skill2 == -1)
                {
                    Debug.Log("dele old shield id");
                    PlayerPrefs.DeleteKey("sk2");
                }
                else
                {
                    selected_Img[1].sprite = GameSparksManager.Instance.configGame.skillInfomations[skill2].skillImageActive;
                }
            }
            else
            {
                skill2 = -2;
                selected_Img[1].sprite = none_def_spr;
            }

            if (PlayerPrefs.HasKey("sk3"))
            {
                skill3 = PlayerPrefs.GetInt("sk3");
                if (skill3 == -1)
                {
                    Debug.Log("dele old shield id");
                    PlayerPrefs.DeleteKey("sk3");
                }
                else
                {
                    selected_Img[2].sprite = GameSparksManager.Instance.configGame.skillInfomations[skill3].skillImageActive;
                }

            }
            else
            {
                skill3 = -2;
                selected_Img[2].sprite = none_def_spr;
            }
        }

        /// <summary>
        /// True when idtype is equipped in any slot. Skill type 0 also counts as equipped when slot
        /// 3 holds the -1 marker. For example, with skill1 = 4, isUsing(4) is true. Passing -2
        /// matches any empty slot.
        /// </summary>
        public bool isUsing(int idtype)
        {
            if (idtype == 0 && skill3 == -1)
            {
                Debug.Log("Shield is Equipd");
                return true;
            }
            else if (idtype == skill1 || idtype == skill2 || idtype == skill3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Grants 30 coins through ChangeCoin, hides the given button, and deletes "outTime" so the
        /// offline reward is not offered again from the same timestamp.
        /// </summary>
        public void GetGif24h(GameObject btn)
        {
            GameSparksManager.Instance.ChangeCoin(30, 2);
            btn.SetActive(false);
            PlayerPrefs.DeleteKey("outTime");
            instand.SetFBAnalyticsLog("PRESS BTN", "Get free 30 coin from 24h Offine", null);

        }

        #region Achievement
        public void PressAchieBtn()
        {
            // Resets the achievement list to the top before the achievement data is reloaded and
            // the main layer is hidden.
            scrollList[2].verticalNormalizedPosition = 1;
            GameSparksManager.Instance.LoadAchieInfo();
            OnEnablePanel();
        }
        public void OnEnablePanel()
        {
            // layer_objList[0] is the main menu layer; it is hidden while a full-screen panel is
            // open and shown again by OnDisablePanel.
            instand.layer_objList[0].SetActive(false);
        }

        public void OnDisablePanel()
        {
            instand.layer_objList[0].SetActive(true);
        }
        #endregion
        /// <summary>
        /// Opens the shop on tab 3 from the gem counter, closing the tank info panel first. The
        /// shop list is set to 0.64 of its scroll range, where 1 is the top and 0 the bottom.
        /// PressAddCoin does the same but scrolls to the top.
        /// </summary>
        public void PressAddGem()
        {
            tankInfoManager.gameObject.SetActive(false);
            main_panel_List[3].SetActive(true);
            PressOptions(3);
            curID = 1;
            scrollList[1].verticalNormalizedPosition = 0.64f;
        }

        public void PressAddCoin()
        {
            tankInfoManager.gameObject.SetActive(false);
            main_panel_List[3].SetActive(true);
            PressOptions(3);
            curID = 1;
            scrollList[1].verticalNormalizedPosition = 1;
        }

        public double getWaitTime(int type, int lv)
        {
            // Multiplies the configured wait by 60, so a config value of 5 becomes 300.
            return SkillConfig.GetWaitTime(type, lv) * 60;
        }

        /// <summary>
        /// Sets up the menu before any Start runs. The first instance claims the static handle,
        /// shows the loading bar and spawns the tank-model and arena groups. The first slot's
        /// current sprite is kept as the empty-slot sprite, which has to happen before
        /// LoadSkillInfo can overwrite it. Promotion state is then restored.
        /// </summary>
        private void Awake()
        {
            LocalizationUpdateComponentText.SetBoxNameLocalization();

            if (instand == null)
            {
                instand = this;
                loading_bar1.gameObject.SetActive(true);
                Instantiate(TankModelGroup_obj);
                Instantiate(ContentArenaGroup_obj);
            }
            none_def_spr = selected_Img[0].sprite;
            initPromotion();
            Debug.Log("GameSparksManager.Instance.connected: " + GameSparksManager.Instance.connected);
            Debug.Log("GameSparksManager.Instance.IsDisconnect: " + GameSparksManager.Instance.IsDisconnect);
        }
        /// <summary>
        /// Restores the region, keeps the screen awake, applies saved mute and graphics settings,
        /// and starts one ping coroutine per region. It leaves any Photon room left over from a
        /// match, then picks the loading path. After a disconnect it shows the disconnect popup.
        /// With a live session it runs the 50 to 100 % bar and goes straight into the menu. Without
        /// one it starts the 0 to 50 % login stage.
        /// </summary>
        public void Start()
        {
            regionPingMainID = PlayerPrefs.GetInt("regionID", 0);
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            GameSparksManager.Instance.giftSceneCount = 0;

            #region Sound

            if (PlayerPrefs.HasKey("soundoff"))
            {
                // -80 dB on the exposed "Sound" parameter silences that mixer group; the key's
                // presence alone means muted, whatever its value.
                masterMixer.SetFloat("Sound", -80);
                Debug.Log("mute sound!");
            }

            #endregion
            // Each coroutine receives its own region index as a parameter, so every region gets an
            // independent five-second ping loop for the life of this object.
            for (short i = 0; i < regionPings.Count; i++)
            {
                StartCoroutine(IEPing(i));
            }

            if (PlayerPrefs.HasKey("musicoff"))
            {
                masterMixer.SetFloat("Music", -80);
            }

            // Returning from a match can leave the client in its room, so it is left here before a
            // new match is started from the menu.
            if (PhotonNetwork.connectedAndReady && PhotonNetwork.inRoom)
            {
                PhotonNetwork.LeaveRoom();
            }

            // chất lượng ảnh
            if (PlayerPrefs.HasKey("graphictype"))
            {
                int temp = PlayerPrefs.GetInt("graphictype");
                if (QualitySettings.GetQualityLevel() != temp)
                {
                    QualitySettings.SetQualityLevel(temp, true);
                }
            }
            else
            {
                // Without a saved setting the quality level is picked from system memory in MB:
                // above 3072 gives level 2, above 1024 gives level 1, otherwise level 0. For
                // example, 2048 MB gives level 1. This pick is not saved.
                int ram = SystemInfo.systemMemorySize;
                int graphictype = 0;

                if (ram > 3 * 1024)
                {
                    graphictype = 2;

                    if (QualitySettings.GetQualityLevel() != graphictype)
                    {
                        QualitySettings.SetQualityLevel(graphictype, true);
                    }

                    Debug.Log(graphictype);
                }
                else if (ram > 1 * 1024)
                {
                    graphictype = 1;
                    if (QualitySettings.GetQualityLevel() != graphictype)
                    {
                        QualitySettings.SetQualityLevel(graphictype, true);
                    }

                    Debug.Log(graphictype);
                }
                else
                {
                    graphictype = 0;
                    if (QualitySettings.GetQualityLevel() != graphictype)
                    {
                        QualitySettings.SetQualityLevel(graphictype, true);
                    }

                    Debug.Log(graphictype);
                }
            }

            if (GameSparksManager.Instance.IsDisconnect)
            {
                string disconnect = LocalizationText.GetText("disconnected");
                string checkInternet = LocalizationText.GetText("checkInternet");
                string retry = LocalizationText.GetText("retry");
                instand.CallDisconnect(disconnect, checkInternet, retry);
                GameSparksManager.Instance.IsDisconnect = true;
                // After a disconnect, layer 5 is hidden so only the disconnect popup is usable.
                instand.layer_objList[5].SetActive(false);
            }
            else
            {
                for (int i = 0; i < regionPings.Count; i++)
                {
                    // Every row shows N/A in red until its region's first ping finishes.
                    regionItems[i].pingText.text = regionPings[i].region.ToUpper() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.red) +
                       "> N/Ams</color>";
                }

                // An existing session, usually after returning from a match, skips login. The bar
                // runs from 50 to 100 %, and a player still named NONAME gets the name popup
                // instead of the normal menu opening.
                if (GameSparksManager.Instance.connected)
                {
                    StartCoroutine(IELoadingPanel50To100());
                    if (GameSparksManager.Instance.applicationUser.displayName.ToUpper() == "NONAME"
                       || GameSparksManager.Instance.applicationUser.displayName.TrimStart().TrimEnd().ToUpper() == "NONAME")
                    {
                        Debug.Log("Hiện ra bản nhập tên và nhập tên!");
                        loading_bar1.gameObject.SetActive(false);
                        enterName_pop.gameObject.SetActive(true);
                    }
                    else
                    {
                        instand.UpdateCheckSkill();
                        Debug.Log("Tắt bản nhập tên và vào chơi game sau 1s!");
                        GameSparksManager.Instance.OnOpenMainMenu();
                    }
                    GameSparksManager.Instance.LoadAchieInfo(2);
                    LoadSkillInfo();
                }
                else
                {
                    StartCoroutine(IELoadingPanel0To50());
                }
            }
        }

        /// <summary>
        /// Restores which promotion to offer. A one-time marker key first clears the old purchase
        /// keys once per install. The saved type is loaded, or else a random one from 0 to 5, since
        /// Random.Range's integer upper bound is exclusive. Purchase flags come from key presence,
        /// so isBuyItem needs six entries. If the chosen offer is already bought, the first
        /// unbought one is taken instead, or -1 when all six are bought.
        /// </summary>
        public void initPromotion()
        {
            if (!PlayerPrefs.HasKey("1.16"))
            {
                PlayerPrefs.DeleteKey("tankcombo");
                PlayerPrefs.DeleteKey("doublecoin");
                PlayerPrefs.DeleteKey("doublegem");
                PlayerPrefs.DeleteKey("chipplecoin");
                PlayerPrefs.DeleteKey("chipplegem");
                PlayerPrefs.DeleteKey("quadruplecoin");
                PlayerPrefs.DeleteKey("quadruplegem");
                PlayerPrefs.SetInt("1.16", 0);
            }
            if (curPromotion_obj1 != null)
            {
                curPromotion_obj1.SetActive(false);
            }

            if (curPromotion_obj2 != null)
            {
                curPromotion_obj2.SetActive(false);
            }

            if (PlayerPrefs.HasKey("curShowType"))
            {
                curShowType = PlayerPrefs.GetInt("curShowType");
            }
            else
            {
                curShowType = UnityEngine.Random.Range(0, 6);
            }
            if (PlayerPrefs.HasKey("tankcombo"))
            {
                curTankComboID = PlayerPrefs.GetString("tankcombo");
            }
            if (PlayerPrefs.HasKey("doublecoin"))
            {
                isBuyItem[0] = true;
            }
            if (PlayerPrefs.HasKey("doublegem"))
            {
                isBuyItem[1] = true;
            }
            if (PlayerPrefs.HasKey("chipplecoin"))
            {
                isBuyItem[2] = true;
            }
            if (PlayerPrefs.HasKey("chipplegem"))
            {
                isBuyItem[3] = true;
            }
            if (PlayerPrefs.HasKey("quadruplecoin"))
            {
                isBuyItem[4] = true;
            }
            if (PlayerPrefs.HasKey("quadruplegem"))
            {
                isBuyItem[5] = true;
            }

            // For example, with offers 0 and 1 bought and type 1 chosen, the scan skips 0 and 1
            // and selects 2. An unbought index 5 breaks out before the all-bought check can set
            // -1.
            if (isBuyItem[curShowType])
            {
                for (int i = 0; i < 6; i++)
                {
                    if (!isBuyItem[i])
                    {
                        curShowType = i;
                        break;
                    }

                    //Nếu mua hết rồi thì -  - hiện lời cảm ơn
                    if (i == 5)
                    {
                        curShowType = -1;
                    }
                }
            }
        }


        /// <summary>
        /// Sets raycastTarget on every skill-slot image to value; false makes the slots ignore
        /// pointer events, so a drag can reach what lies beneath them.
        /// </summary>
        public void DisableForDrag(bool value)
        {
            for (int i = 0; i < selected_Img.Length; i++)
            {
                selected_Img[i].raycastTarget = value;
            }
        }

        /// <summary>
        /// First loading stage for a fresh launch. It shows the language chooser, waits half a
        /// second, and animates to 26 %. It then gives GameSparks 20 seconds to become available
        /// and starts the saved kind of login. Finally it animates to 50 %, leaving the counter at
        /// 51, which releases the wait in IELoading50. On timeout it sets IsDisconnect and the bar
        /// stops at 27 %.
        /// </summary>
        IEnumerator IELoadingPanel0To50()
        {
            LanguagesController.instance.ShowChooseLangPanelAtStart();

            yield return new WaitForSeconds(0.5f);
            string loadingStr = LocalizationText.GetText("loading...");
            Transform target = loading_bar1.transform.GetChild(1).GetChild(1);
            Image image = target.GetComponent<Image>();
            Text text = target.GetChild(0).GetComponent<Text>();
            processLoadingId = 0;
            while (processLoadingId < 27)
            {
                image.fillAmount = (float)processLoadingId / 100;
                text.text = loadingStr + processLoadingId + " %";
                processLoadingId += 1;
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.015f, 0.04f));
            }
            int typeLogin = PlayerPrefs.GetInt("typeLogin", -1);

            float timeOut = Time.time + 20;
            while (timeOut > Time.time)
            {
                if (GameSparks.Core.GS.Available)
                {
                    break;
                }

                yield return null;
            }

            if (timeOut < Time.time)
            {
                GameSparksManager.Instance.IsDisconnect = true;
            }
            else
            {
                Debug.Log(typeLogin);
                LanguagesController.instance.ShowChooseLangPanelAtStart();
                // A saved login type of -1 means no previous login, so the pre-home panel lets the
                // player choose; 1 resumes Facebook and any other value resumes the device login.
                if (typeLogin == -1)
                {
                    instand.panelPrehome.SetActive(true);
                }
                else
                {
                    instand.panelPrehome.SetActive(false);

                    if (typeLogin == 1) // facebook
                    {
                        Debug.Log("FB.IsLoggedIn " + FB.IsLoggedIn);
                        Debug.Log("FB.IsInitialized " + FB.IsInitialized);
                        if (FB.IsLoggedIn)
                        {
                            GameSparksManager.Instance.PressLoginByFacebook();
                        }
                        else
                        {
                            StartCoroutine(GameSparksManager.Instance.IELoginByFacebook());
                        }
                    }
                    else
                    {
                        StartCoroutine(GameSparksManager.Instance.IELoginByDevice(0f, false));
                    }
                }

                while (processLoadingId < 51)
                {
                    image.fillAmount = (float)processLoadingId / 100;
                    text.text = loadingStr + processLoadingId + " %";
                    processLoadingId += 1;
                    yield return new WaitForSeconds(UnityEngine.Random.Range(0.015f, 0.04f));
                }
            }
        }

        /// <summary>
        /// Fills the bar from 50 % to 100 % in random 15 to 40 ms steps, then hides it and shows
        /// the main menu layer.
        /// </summary>
        IEnumerator IELoadingPanel50To100()
        {
            Transform target = loading_bar1.transform.GetChild(1).GetChild(1);
            Image image = target.GetComponent<Image>();
            Text text = target.GetChild(0).GetComponent<Text>();
            processLoadingId = 50;
            string loadingStr = LocalizationText.GetText("loading...");
            while (processLoadingId < 101)
            {
                image.fillAmount = (float)processLoadingId / 100;
                text.text = loadingStr + processLoadingId + " %";
                processLoadingId++;
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.015f, 0.04f));
            }
            loading_bar1.gameObject.SetActive(false);
            instand.layer_objList[0].gameObject.SetActive(true);
        }

        /// <summary>
        /// Closes the level-up popup and pays out pending gem and coin bonuses. A bonus of -1 means
        /// none is pending. After payment each is reset to -1 both in memory and in its preference
        /// key, so the same bonus cannot be paid twice.
        /// </summary>
        public void PressOKLevelUp()
        {
            levelUpController.gameObject.SetActive(false);
            if (GameSparksManager.Instance.gemBonus != -1)
            {
                GameSparksManager.Instance.ChangeGem(GameSparksManager.Instance.gemBonus);
                GameSparksManager.Instance.gemBonus = -1;
                PlayerPrefs.SetInt("adljhbonusgem", -1);
            }
            if (GameSparksManager.Instance.coinBonus != -1)
            {
                GameSparksManager.Instance.ChangeCoin(GameSparksManager.Instance.coinBonus);
                GameSparksManager.Instance.coinBonus = -1;
                PlayerPrefs.SetInt("adljhbonuscoin", -1);
            }
        }

        /// <summary>
        /// Validates a name typed in the profile panel. Names must be 3 to 20 characters, ends
        /// included, and may not be NONAME in any case or padding. A rejected name reverts to
        /// displayerNameTemp with a message. A valid name is sent to the backend only when it
        /// differs from displayerNameTemp. For example, "Al" is rejected for length.
        /// </summary>
        public void ChangeUsername()
        {
            string cannotDisplayNonameStr = LocalizationText.GetText("cannotDisplayNonameStr");
            string pleaseInputName = LocalizationText.GetText("pleaseInputName");

            if (myProfileUsername_txt.text.Length < 3 || myProfileUsername_txt.text.Length > 20)
            {
                myProfileUsername_txt.text = displayerNameTemp;
                myProfilePopup_txt.text = pleaseInputName;
                myProfilePopup_txt.gameObject.SetActive(true);
            }
            else if (myProfileUsername_txt.text.ToUpper() == "NONAME"
                || myProfileUsername_txt.text.TrimStart().TrimEnd().ToUpper() == "NONAME")
            {
                myProfilePopup_txt.text = cannotDisplayNonameStr;
                myProfilePopup_txt.gameObject.SetActive(true);
                myProfileUsername_txt.text = displayerNameTemp;
            }
            else
            {
                if (displayerNameTemp != myProfileUsername_txt.text)
                {
                    GameSparksManager.Instance.ChangeDisplayName(myProfileUsername_txt.text);
                }
                else
                {
                    myProfileUsername_txt.text = displayerNameTemp;
                }
                myProfilePopup_txt.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Handles the first-time name popup with the same rules as ChangeUsername, plus an
        /// explicit empty check. On success the name is set locally and on the backend, the picked
        /// avatar is sent, and the bar shows 99 %. The popup closes, the profile is redrawn, and
        /// the tutorial opens if it is unfinished.
        /// </summary>
        public void PressOkName()
        {
            string pleaseInputName = LocalizationText.GetText("pleaseInputName");
            if (inputname_txt.text != string.Empty)
            {
                if (inputname_txt.text.Length < 3 || inputname_txt.text.Length > 20)
                {
                    transformNotifyOKName.GetChild(1).GetComponent<Text>().text = pleaseInputName;
                    transformNotifyOKName.gameObject.SetActive(true);
                }
                else if (inputname_txt.text.ToUpper() == "NONAME"
              || inputname_txt.text.TrimEnd().TrimStart().ToUpper() == "NONAME")
                {
                    Debug.Log("Không được phép đặt tên bằng từ noname!");
                    string cannotDisplayNoname = LocalizationText.GetText("cannotDisplayNoname");
                    transformNotifyOKName.GetChild(1).GetComponent<Text>().text = cannotDisplayNoname;
                    transformNotifyOKName.gameObject.SetActive(true);
                }
                else
                {
                    GameSparksManager.Instance.applicationUser.displayName = inputname_txt.text.ToString();
                    GameSparksManager.Instance.virtualName = inputname_txt.text.ToString();
                    GameSparksManager.Instance.ChangeDisplayName(inputname_txt.text.ToString());
                    GameSparksManager.Instance.ChangeAvatar("1|" + idIconAvatar);
                    Transform target = loading_bar1.transform.GetChild(1).GetChild(1);
                    target.GetComponent<Image>().fillAmount = 0.99f;
                    string loadingStr = LocalizationText.GetText("loading...");
                    target.GetChild(0).GetComponent<Text>().text = loadingStr + "99 %";
                    enterName_pop.SetActive(false);


                    disBtnPlay.SetActive(true);
                    LoadProfileUser();

                    if (GameSparksManager.Instance.applicationUser.tutorial < GameSparksManager.Instance.tutorialCount)
                    {
                        tutorialVer2Controller.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                transformNotifyOKName.GetChild(1).GetComponent<Text>().text = pleaseInputName;
                transformNotifyOKName.gameObject.SetActive(true);
            }
        }

        public void InitUnityAds()
        {
        }

        public void UpdateCheckSkill()
        {
            // Re-reads the three equipped skill slots from the preferences.
            LoadSkillInfo();
        }

        /// <summary>
        /// Clears one skill slot: 1 and 2 clear their own keys, and any other value clears slot 3.
        /// The reload then marks the cleared slot -2 with the blank sprite.
        /// </summary>
        public void RemoveSelectSkill(int pos)
        {
            if (pos == 1)
            {
                PlayerPrefs.DeleteKey("sk1");
            }
            else if (pos == 2)
            {
                PlayerPrefs.DeleteKey("sk2");
            }
            else
            {
                PlayerPrefs.DeleteKey("sk3");
            }
            LoadSkillInfo();
        }

        /// <summary>
        /// Per-frame refresh of the energy and free-box timers from currentMilitime, both in
        /// milliseconds.
        /// </summary>
        void Update()
        {
            facebookManager.CheckStatusButtonConnect();

            // A nextUpdateEnergy of -10 means unlimited energy: the bar is full, energy is pinned
            // to the maximum, and the refill button is disabled.
            if (GameSparksManager.Instance.applicationUser.nextUpdateEnergy == -10)
            {
                myEnergy_txt.text = LocalizationText.GetText("unlimited");
                myEnergy_img.fillAmount = 1;
                GameSparksManager.Instance.applicationUser.energy = GameSparksManager.Instance.maxEnergy;
                myEnergy_img.transform.parent.parent.GetComponent<Button>().interactable = false;
            }
            else
            {
                // Within three seconds of the full-refill timestamp, or past it, energy is treated
                // as full.
                if (GameSparksManager.Instance.currentMilitime > GameSparksManager.Instance.applicationUser.nextUpdateEnergy - 3000)
                {

                    myEnergy_txt.text = GameSparksManager.Instance.maxEnergy.ToString();
                    GameSparksManager.Instance.applicationUser.energy = GameSparksManager.Instance.maxEnergy;
                    myEnergy_img.fillAmount = 1;

                }
                else
                {
                    // Each missing unit takes timerReloadOneEnergy ms. With a reload time of
                    // 300000 and 700000 ms left, missing is 700000 / 300000 = 2, plus 1, giving 3.
                    // The wait for the next unit is 700000 - 1000 - 2 × 300000 = 99000 ms, shown
                    // as 00:01:39, and the fill is 1 - 99000 / 300000 = 0.67.
                    float temp = GameSparksManager.Instance.applicationUser.nextUpdateEnergy - GameSparksManager.Instance.currentMilitime;
                    int missingEnergy = (int)(temp / GameSparksManager.Instance.timerReloadOneEnergy) + 1;
                    double currentWaitTime = GameSparksManager.Instance.applicationUser.nextUpdateEnergy - 1000 - (missingEnergy - 1) * GameSparksManager.Instance.timerReloadOneEnergy - GameSparksManager.Instance.currentMilitime;
                    TimeSpan realTime = TimeSpan.FromMilliseconds(currentWaitTime);
                    GameSparksManager.Instance.applicationUser.energy = GameSparksManager.Instance.maxEnergy - missingEnergy;
                    myEnergy_txt.text = GameSparksManager.Instance.applicationUser.energy + " <color=#"
                        + ColorUtility.ToHtmlStringRGB(Color.yellow) + ">" +
                     String.Format("{0:00}:{1:00}:{2:00}",
                              realTime.Hours, realTime.Minutes, realTime.Seconds) + "</color>";
                    myEnergy_img.fillAmount = (float)(1 - realTime.TotalMilliseconds / GameSparksManager.Instance.timerReloadOneEnergy);
                }
            }

            // The free box counts down over a 30-minute window. With 600000 ms left, the text
            // reads 00:10:00 and the fill is 1 - 600 / 1800 = 0.67. At zero or below the box shows
            // ready in green and its animator runs.
            dif30p = GameSparksManager.Instance.applicationUser.boxFreeTime - GameSparksManager.Instance.currentMilitime;
            if (dif30p > 0)
            {
                treasureManager.processBoxFreeInScene.color = new Color32(0xff, 0xff, 0xff, 255);

                TimeSpan realTime = TimeSpan.FromMilliseconds(dif30p);
                treasureManager.boxFreeText.text = String.Format("{0:00}:{1:00}:{2:00}",
                             realTime.Hours, realTime.Minutes, realTime.Seconds);

                treasureManager.processBoxFreeInScene.fillAmount = (float)(1 - realTime.TotalSeconds / (30 * 60));
                modelBox.GetComponent<Animator>().enabled = false;
                clickFreeChest.SetActive(true);
            }
            else
            {
                treasureManager.boxFreeText.text = LocalizationText.GetText("ready");
                modelBox.GetComponent<Animator>().enabled = true;
                treasureManager.processBoxFreeInScene.color = new Color32(0x00, 0xff, 0x2c, 0xff);
                treasureManager.processBoxFreeInScene.fillAmount = 1.0f;

                clickFreeChest.SetActive(false);

            }

        }

        public void PressExitGame()
        {
            // Closes the application.
            Application.Quit();
        }

        public void CloseExitGame()
        {
        }

        #region Class Methods - Start Playing Game
        /// <summary>
        /// Starts the match scene for the room the client is in. The room name's prefix before '|'
        /// picks the arena. HOST uses the room's "mapID" property, and RANDOM uses the player's
        /// arena from score, capped at 3. Both show arenaShips at the one-based ID minus one and
        /// then call CallSingleMod. Any other prefix does nothing. Outside a room an error popup is
        /// shown.
        /// </summary>
        public void LoadSingleModeScene()
        {
            Debug.Log("???");

            if (PhotonNetwork.inRoom)
            {
                layer_objList[0].SetActive(false);
                SetAnalyticsLog("PressBtn", "Play");
                string[] temp = PhotonNetwork.room.Name.Split(new char[] { '|' });
                if (temp[0] == "HOST")
                {
                    byte mapID = (byte)PhotonNetwork.room.CustomProperties["mapID"];
                    // The try only guards the arena display, so a bad map ID is logged and the
                    // scene load below still runs.
                    try
                    {
                        Debug.Log ("mapID: " + mapID);
                        foreach (Transform arena in arenaShips)
                        {
                            arena.gameObject.SetActive(false);
                        }
                        arenaShips[mapID - 1].gameObject.SetActive(true);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.ToString());
                    }
                    loading_bar.gameObject.SetActive(true);
                    CallSingleMod(mapID);
                }
                else if (temp[0] == "RANDOM")
                {
                    Debug.Log("?????");
                    byte armID = (byte)GameSparksManager.Instance.GetArenaIDByScore(GameSparksManager.Instance.applicationUser.Score);
                    if (armID > 3)
                    {
                        armID = 3;
                    }
                    try
                    {
                        foreach (Transform arena in arenaShips)
                        {
                            arena.gameObject.SetActive(false);
                        }
                        arenaShips[armID-1].gameObject.SetActive(true);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.ToString());
                    }
                    loading_bar.gameObject.SetActive(true);
                    CallSingleMod(armID);
                }
            }
            else
            {
                string error = LocalizationText.GetText("error");
                string notInRoomWarn = LocalizationText.GetText("notInRoomWarn");
                string ok = LocalizationText.GetText("ok");
                PhotonNetworkMainMenu.Instance.PopupError(error, notInRoomWarn, ok);
                instand.panelLoading.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the no-skill-equipped warning.
        /// </summary>
        public void onPickSkillNull()
        {
            error_skill_obj.SetActive(true);
        }

        /// <summary>
        /// Starts matchmaking once at least one skill slot is filled (not -2). The arena backdrop
        /// is chosen by room type: HOST uses the room's "mapID" minus one, RANDOM the score arena
        /// minus one, and TUTORIAL arena 0. Exceptions there are logged so the join still goes
        /// ahead.
        /// </summary>
        public void PressSingleMode()
        {

            if (skill1 == -2 && skill2 == -2 && skill3 == -2)
            {
                onPickSkillNull();
            }
            else
            {
                SetAnalyticsLog("PressBtn", "Play");
                try
                {
                    if (PhotonNetworkManager.Instance.typeOfRoom == PhotonNetworkManager.TypeOfRoom.HOST)
                    {
                        if (PhotonNetwork.inRoom && PhotonNetwork.room.CustomProperties.ContainsKey("mapID"))
                        {
                            ContentArenaGroup.instant.SetArena((byte)PhotonNetwork.room.CustomProperties["mapID"] - 1);
                        }
                    }
                    else if (PhotonNetworkManager.Instance.typeOfRoom == PhotonNetworkManager.TypeOfRoom.RANDOM)
                    {
                        ContentArenaGroup.instant.SetArena(GameSparksManager.Instance.GetArenaIDByScore(GameSparksManager.Instance.applicationUser.Score) - 1);
                    }
                    else if (PhotonNetworkManager.Instance.typeOfRoom == PhotonNetworkManager.TypeOfRoom.TUTORIAL)
                    {
                        ContentArenaGroup.instant.SetArena(0);
                    }
                }
                catch (Exception e)
                {
                    Debug.Log("ahihi " + e.ToString());
                }



                loading_bar.gameObject.SetActive(true);
                StartCoroutine(IEJoinRandomRoom());
            }
        }

        /// <summary>
        /// Gives Photon ten seconds to be inside the lobby and then asks PhotonNetworkMainMenu to
        /// join a random room. If the lobby is not reached in time, it hides the loading UI,
        /// restarts Photon authentication and connection, and shows a cannot-connect popup.
        /// </summary>
        IEnumerator IEJoinRandomRoom()
        {
            loading_bar.gameObject.SetActive(true);
            float timer = Time.time + 10;
            bool insideLobby = false;
            while (!PhotonNetwork.insideLobby)
            {
                if (timer < Time.time)
                {
                    break;
                }

                yield return null;
            }

            if (timer > Time.time)
            {
                insideLobby = true;
            }

            if (insideLobby)
            {
                PhotonNetworkMainMenu.Instance.JoinRandomRoom();
            }
            else
            {
                loading_bar.gameObject.SetActive(false);
                instand.panelLoading.SetActive(false);
                PhotonNetworkManager.CustomAuthentication();
                PhotonNetworkManager.ConnectPhoton();
                string opps = LocalizationText.GetText("opps");
                string cannotConnectServerWarn = LocalizationText.GetText("cannotConnectServerWarn");
                string ok = LocalizationText.GetText("ok");
                PhotonNetworkMainMenu.Instance.PopupError(opps, cannotConnectServerWarn, ok);
            }
        }

        public void ChangeTutorialGotIt()
        {
            // Records the tutorial step on the backend before starting the match, so the tutorial
            // is counted as seen even if matchmaking then fails.
            GameSparksManager.Instance.ChangeTutorial();
            PressSingleMode();
        }

        /// <summary>
        /// Same arena pick and scene start as the RANDOM branch of LoadSingleModeScene, without the
        /// room checks; the arena from score is capped at 3.
        /// </summary>
        void PlaySingleMode()
        {
            layer_objList[0].SetActive(false);
            SetAnalyticsLog("PressBtn", "Play");

            byte armID = (byte)GameSparksManager.Instance.GetArenaIDByScore(GameSparksManager.Instance.applicationUser.Score);
            if (armID > 3)
            {
                armID = 3;
            }
            foreach (Transform arena in arenaShips)
            {
                arena.gameObject.SetActive(false);
            }
            arenaShips[armID - 1].gameObject.SetActive(true);
            loading_bar.gameObject.SetActive(true);
            CallSingleMod(armID);
        }



        /// <summary>
        /// Picks the match scene from room properties and loads it through Photon. A hosted room
        /// (has "roomName") uses the map: 1 or less loads "SingleMode", and 3 loads "SingleMode3".
        /// A ranked room uses "RankOfRoom": "1" loads the base scene, and "2" loads "SingleMode2".
        /// Outside a room, or with neither key, nothing loads.
        /// </summary>
        public void CallSingleMod(byte mapID)
        {
            if (PhotonNetwork.inRoom)
            {
                Debug.Log(PhotonNetwork.room.CustomProperties.ContainsKey("roomName"));
                if (PhotonNetwork.room.CustomProperties.ContainsKey("roomName"))
                {
                    Debug.Log("roomName");
                    if (mapID <= 1)
                    {
                        StartCoroutine(IEPhotonLoadScene("SingleMode"));
                    }
                    else
                    {
                        StartCoroutine(IEPhotonLoadScene("SingleMode" + mapID));
                    }
                }
                else if (PhotonNetwork.room.CustomProperties.ContainsKey("RankOfRoom"))
                {
                    string rank = (string)PhotonNetwork.room.CustomProperties["RankOfRoom"];

                    if (rank == "1")
                    {
                        StartCoroutine(IEPhotonLoadScene(SceneNameGame));
                    }
                    else
                    {
                        StartCoroutine(IEPhotonLoadScene(SceneNameGame + rank));
                    }
                }
            }
        }

        /// <summary>
        /// Shows fake progress up to 44 % and then 47 % before handing over to
        /// PhotonNetwork.LoadLevel. The 0.2 to 5 ms waits each still last at least one frame, so
        /// the 45 steps take about 45 frames.
        /// </summary>
        IEnumerator IEPhotonLoadScene(string sceneName)
        {
            instand.panelLoading.SetActive(false);
            Transform target = loading_bar.transform.GetChild(0).GetChild(1);
            Text textTarget = target.transform.GetChild(0).GetComponent<Text>();
            Image imgTarget = target.GetComponent<Image>();
            string loadingTxt = LocalizationText.GetText("loading...");
            for (int i = 0; i < 45; i++)
            {
                imgTarget.fillAmount = (float)i / 100;
                textTarget.text = loadingTxt + i.ToString("F0") + "%";
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.0002f, 0.005f));

            }
            imgTarget.fillAmount = (float)47 / 100;
            textTarget.text = loadingTxt + 47.ToString("F0") + "%";

            PhotonNetwork.LoadLevel(sceneName);
        }
        #endregion



        #region Sceen Methods
        public void PressCloseSetting()
        {
        }

        /// <summary>
        /// Loads the match scene asynchronously with activation held back. Unity stops reporting
        /// progress at 0.9 while activation is held, so the loop ends there. Dividing by 1.9 keeps
        /// the bar under half, with 0.9 / 1.9 showing 47 %. Activation is allowed only after the
        /// menu animator is hidden.
        /// </summary>
        IEnumerator loadscene(string arena)
        {
            instand.panelLoading.SetActive(false);
            AsyncOperation async = SceneManager.LoadSceneAsync(SceneNameGame);
            Transform target = loading_bar.transform.GetChild(1).GetChild(1);
            async.allowSceneActivation = false;
            string loadingTxt = LocalizationText.GetText("loading...");
            while (async.progress < 0.9f)
            {
                float loadingtemp = async.progress / 1.9f;
                target.GetComponent<Image>().fillAmount = loadingtemp;
                target.transform.GetChild(0).GetComponent<Text>().text = loadingTxt + (loadingtemp * 100f).ToString("F0") + "%";
                yield return null;
            }
            Ani_main.gameObject.SetActive(false);
            async.allowSceneActivation = true;
        }

        /// <summary>
        /// Moves the avatar highlight. Every icon's highlight is turned off, the chosen index is
        /// stored for PressOkName, and only that icon is highlighted; id must be a valid index into
        /// avatarIconSelects.
        /// </summary>
        public void ChangeIconAvatarWhenChangeName(int id)
        {
            foreach (GameObject avatarIconSelect in avatarIconSelects)
            {
                avatarIconSelect.GetComponent<Image>().enabled = false;
            }
            idIconAvatar = id;
            avatarIconSelects[idIconAvatar].GetComponent<Image>().enabled = true;
        }

        public void OpenTankInfo()
        {
            layer_objList[0].SetActive(false);
            tankInfoManager.gameObject.SetActive(true);
            // A horizontal position of 1 opens the tank list scrolled to its right end.
            scrollList[5].horizontalNormalizedPosition = 1;
        }

        public void CloseTankInfo()
        {
            layer_objList[0].SetActive(true);
            tankInfoManager.gameObject.SetActive(false);
        }

        /// <summary>
        /// Opens the arena info panel on the player's current arena: the one-based arena ID minus
        /// one becomes the page, and a zero step redraws it without moving.
        /// </summary>
        public void OpenArenaInfo()
        {
            layer_objList[0].SetActive(false);
            layer_objList[2].SetActive(false);
            arenaInfo.SetActive(true);
            deltaTransformOfArena = GameSparksManager.Instance.GetArenaIDByScore(GameSparksManager.Instance.applicationUser.Score) - 1;
            PressChangeTransformOfArena(0);
        }

        public void CloseArenaInfo()
        {
            layer_objList[2].SetActive(true);
            layer_objList[0].SetActive(true);
            arenaInfo.SetActive(false);
        }

        public void OpenGift()
        {
            layer_objList[2].SetActive(false);
            giftOjb.SetActive(true);
        }

        public void CloseGift()
        {
            layer_objList[2].SetActive(true);
            giftOjb.SetActive(false);
        }

        /// <summary>
        /// Hosting needs at least one equipped skill and one unit of energy. Without energy the
        /// out-of-energy panel opens instead. Otherwise the host panel opens, the lobby state is
        /// reported to GameSparks, and the main layers are hidden.
        /// </summary>
        public void OpenHostGame()
        {
            if (skill1 == -2 && skill2 == -2 && skill3 == -2)
            {
                Debug.Log("skill1 == -2 && skill2 == -2 && skill3 == -2");
            }
            else if (GameSparksManager.Instance.applicationUser.energy < 1)
            {
                outOfEnergyManager.OpenOutOfEnergy();
            }
            else
            {
                hostObj.SetActive(true);
                GameSparksManager.Instance.ChangeState(PhotonNetwork.PhotonServerSettings.PreferredRegion.ToString(), "lobby", PhotonNetwork.lobby.Name);
                layer_objList[0].SetActive(false);
                layer_objList[2].SetActive(false);
            }
        }

        /// <summary>
        /// Restores the main layers, closes the host panel and reports lobby state 0. When
        /// totalCoinCos is positive, the coin counter is rewritten, without group separators in
        /// this path.
        /// </summary>
        public void CloseHostGame()
        {
            layer_objList[2].SetActive(true);
            layer_objList[0].SetActive(true);
            hostObj.SetActive(false);
            GameSparksManager.Instance.ChangeStateInLobby(0);
            if (GameSparksManager.totalCoinCos > 0)
            {
                instand.myCoin_txt.text = GameSparksManager.Instance.applicationUser.coin.ToString();
            }
        }
        #endregion
        #region AnalyticsLogging
        /// <summary>
        /// Sends two analytics events: one named after eventStr, and one named after type with
        /// eventStr under the key "Name:".
        /// </summary>
        public void SetAnalyticsLog(string type, string eventStr)
        {
            Analytics.CustomEvent(eventStr);
            Analytics.CustomEvent(type, new Dictionary<string, object> { { "Name:", eventStr } });
        }
        #endregion

        void OnApplicationQuit()
        {
            PressCloseSetting();
        }

        #region LinkFB
        public void LinkFB()
        {
            // Opens the game's social page in the browser.
            Application.OpenURL("https://www.facebook.com/QUARITOGAME/?fref=ts/");
        }
        #endregion
        #region Giftcode

        /// <summary>
        /// Shows the loading panel and submits the gift code exactly as typed, including empty or
        /// padded text.
        /// </summary>
        public void PressSendCode()
        {
            panelLoading.SetActive(true);
            GameSparksManager.Instance.UseGiftCode(inputCode.text);
        }

        /// <summary>
        /// Shows the account-error popup with the player's user ID, so the player can quote it when
        /// asking for help.
        /// </summary>
        public void ErrorWhenLogin(string userID, string DeviceID)
        {
            Debug.Log(userID + " bị lỗi, nên kiểm tra lại MainMenu hoặc Data truyền về!");
            string accountErrorDes = LocalizationText.GetText("accountErrorDes");
            string yourIDStr = LocalizationText.GetText("yourId");

            popupErrorTxt.text = accountErrorDes;
            popupErrorYourIDTxt.text = yourIDStr + ": " + userID;

            popupErrorPanel.SetActive(true);
        }

        /// <summary>
        /// Opens the support page and then restarts the menu as a retry would.
        /// </summary>
        public void PressErrorWhenLogin()
        {
            Application.OpenURL(" https://www.facebook.com/examplegamepage");
            PressRetryMainMenu();
        }

        /// <summary>
        /// Shows the update-required popup with its localized text; the popup's button leads to
        /// PressDownloadNewVersion.
        /// </summary>
        public void ErrorWhenNewVersion(string newVersion)
        {
            Debug.Log("Đã có new version");
            string newVersionDes = LocalizationText.GetText("newVersionDes");

            popupErrorNewVersionTxt.text = newVersionDes;

            popupErrorNewVersionPanel.SetActive(true);
        }

        /// <summary>
        /// Opens the social panel. A player without a linked Facebook ID sees only the connect
        /// panel, and a linked player sees the tabs and friend list instead.
        /// </summary>
        public void PressOpenSocial()
        {
            socialManager.gameObject.SetActive(true);
            if (string.IsNullOrEmpty(GameSparksManager.Instance.applicationUser.FBID))
            {
                Debug.Log("Cần đăng nhập FB");
                socialManager.tapClickTransform.gameObject.SetActive(false);
                socialManager.friendPanelTransform.gameObject.SetActive(false);
                socialManager.FBPanelTransform.gameObject.SetActive(true);
            }
            else
            {
                socialManager.tapClickTransform.gameObject.SetActive(true);
                socialManager.friendPanelTransform.gameObject.SetActive(true);
                socialManager.FBPanelTransform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Starts the Facebook login through GameSparksManager and logs a "Login" event tagged with
        /// the Facebook login type.
        /// </summary>
        public void LoginByFacebook()
        {
            GameSparksManager.Instance.PressLoginByFacebook();
            Dictionary<string, object> sendTrackCustomEvent = new Dictionary<string, object>
            {
                { "Login Type", "Facebook"}
            };

            FabricTrackEvent.SendLogLogin("Login", sendTrackCustomEvent);
        }
        #endregion
        #region FriendManager
        public void RequestSentSuccessfully()
        {
            // The friend-result methods below differ only in the localized text they pass to the
            // shared toast coroutine; those taking a name substitute it for the #NAME placeholder.
            StartCoroutine(IEPopupAddFriend(LocalizationText.GetText("requestSendOk")));
        }

        public void RequestAddFriendSuccessfully()
        {
            StartCoroutine(IEPopupAddFriend(LocalizationText.GetText("requestAddFriendOk")));
        }

        public void RequestSenddingFailed()
        {
            StartCoroutine(IEPopupAddFriend(LocalizationText.GetText("requestSendFail")));
        }

        public void HasBeenAddToYourFriendList(string who)
        {
            StartCoroutine(IEPopupAddFriend(LocalizationText.GetText("addFriendNotify").Replace("#NAME", who)));
        }

        public void TargetFullFriendList(string who)
        {
            StartCoroutine(IEPopupAddFriend(LocalizationText.GetText("notifyTargetFullFriend").Replace("#NAME", who)));
        }

        public void OwnFullFriendList(string who)
        {
            StartCoroutine(IEPopupAddFriend(LocalizationText.GetText("notifyOwnFullFriend").Replace("#NAME", who)));
        }

        /// <summary>
        /// Shows a toast that fades over four seconds. The text is set at once. If no toast is
        /// running, the images are shown and their alpha falls from 1 to 0. If one is running, only
        /// its deadline moves. For example, a toast started at t=10 would end at 14; a second call
        /// at t=12 moves the end to 16, alpha jumps back to 1, and the fade restarts.
        /// </summary>
        IEnumerator IEPopupAddFriend(string content)
        {
            foreach (Text addFriendTxt in addFriendText)
            {
                addFriendTxt.text = content;
            }

            if (timerAddFriend < Time.time)
            {
                foreach (Image image in addFriendImg)
                {
                    image.gameObject.SetActive(true);
                }

                timerAddFriend = Time.time + 4;
                while (timerAddFriend > Time.time)
                {
                    color.a = (timerAddFriend - Time.time) / 4f;
                    foreach (Image image in addFriendImg)
                    {
                        image.color = color;
                    }

                    yield return null;
                }
                foreach (Image image in addFriendImg)
                {
                    image.gameObject.SetActive(false);
                }
            }
            else
            {
                timerAddFriend = Time.time + 4;
            }
        }
        #endregion
        #region LoginDevice
        /// <summary>
        /// Starts a guest login once. The object is made active and the pre-home panel hidden, then
        /// the device login runs and a "Login" event tagged as guest is logged.
        /// </summary>
        public void LoginByDevice()
        {
            if (!pressLoginFacebook)
            {
                pressLoginFacebook = true;
                gameObject.SetActive(true);
                panelPrehome.SetActive(false);
                StartCoroutine(GameSparksManager.Instance.IELoginByDevice(4f));
                Dictionary<string, object> sendTrackCustomEvent = new Dictionary<string, object>
                {
                    { "Login Type", "Guest"}
                };

                FabricTrackEvent.SendLogLogin("Login", sendTrackCustomEvent);
            }
        }
        #endregion

        #region TreasureBox
        public void PressOpenTreasureBox()
        {
            // Opens the treasure box panel.
            treasureManager.boxController.gameObject.SetActive(true);
        }

        public void PressOpenTreasureBoxFree()
        {
            // The free box opens only after its ready timestamp has passed; earlier presses do
            // nothing.
            if (GameSparksManager.Instance.applicationUser.boxFreeTime < GameSparksManager.Instance.currentMilitime)
            {
                treasureManager.OpenBoxFree();
            }
        }
        #endregion


        #region VipManager
        public void PressOpenVip()
        {
            vipManager.gameObject.SetActive(true);
        }
        #endregion
        #region Giftcode
        public void PressGiftcode()
        {
        }

        /// <summary>
        /// Shows the gift-code result. A success value of 1 opens the success popup listing only
        /// the non-zero rewards, clears the input, and rebinds the close button to hide both panels
        /// and play the earn effect. Any other value opens the error popup. Listeners are cleared
        /// first so repeated successes do not stack close handlers.
        /// </summary>
        public void PopupAfterSendCode(int success, int coin = 0, int gem = 0, int exp = 0)
        {
            if (success == 1)
            {
                PopupController.instance.popupEnterGiftCodeError.SetActive(false);
                PopupController.instance.popupEnterGiftCode.SetActive(true);
                if (coin != 0)
                {
                    giftcoin_txt.gameObject.SetActive(true);
                    giftcoin_txt.text = "<color=#FBBB0AFF>" + coin + "</color>";
                }
                else
                {
                    giftcoin_txt.gameObject.SetActive(false);
                }

                if (gem != 0)
                {
                    giftgem_txt.gameObject.SetActive(true);
                    giftgem_txt.text = "<color=#FBBB0AFF>" + gem + "</color>";
                }
                else
                {
                    giftgem_txt.gameObject.SetActive(false);
                }

                if (exp != 0)
                {
                    giftexp_txt.gameObject.SetActive(true);
                    giftexp_txt.text = "<color=#FBBB0AFF>" + exp + "</color>";
                }
                else
                {
                    giftexp_txt.gameObject.SetActive(false);
                }

                inputCode.text = string.Empty;

                panelPopupGiftCodeBtn.onClick.RemoveAllListeners();
                panelPopupGiftCodeBtn.onClick.AddListener(delegate ()
                {
                    panelGiftCode.SetActive(false);
                    PopupController.instance.popupEnterGiftCode.SetActive(false);
                    GameSparksManager.Instance.CheckEarnEffect();
                });

            }
            else
            {
                PopupController.instance.popupEnterGiftCodeError.SetActive(true);
                PopupController.instance.popupEnterGiftCode.SetActive(false);
            }
        }
        #endregion

        #region Chat
        /// <summary>
        /// Blocks chat sending for timer seconds. The button is disabled and the cooldown image
        /// shrinks from full to empty. For example, with timer 3 the fill is 0.5 after 1.5 seconds.
        /// A timer of 0 skips the loop, so there is no division by zero.
        /// </summary>
        public void DelayNoSend(float timer)
        {
            StartCoroutine(IEDelayNoSend(timer));
        }

        IEnumerator IEDelayNoSend(float timer)
        {
            float endTime = Time.time + timer;
            chatManager.serverChatManager.sendChatBtn.interactable = false;
            while (endTime > Time.time)
            {
                chatManager.serverChatManager.nosendImg.fillAmount = (endTime - Time.time) / (timer);
                yield return null;
            }

            chatManager.serverChatManager.nosendImg.fillAmount = 0;
            chatManager.serverChatManager.sendChatBtn.interactable = true;
        }
        #endregion



        #region Convert Coin, Coin, Exp

        /// <summary>
        /// Formats a count as thousands plus one digit of hundreds. 12345 gives 12 thousands and
        /// 345 left, so 3 hundreds and "12K3". 12050 leaves 0 hundreds and gives "12K". 999 gives
        /// "0K9".
        /// </summary>
        public string ConverToKString(int inputNum)
        {
            string OutPut;
            int toKNum = inputNum / 1000;
            int toRedNum = inputNum - toKNum * 1000;
            toRedNum = toRedNum / 100;
            string redK = toRedNum.ToString();
            if (toRedNum <= 0)
            {
                redK = string.Empty;
            }
            OutPut = toKNum.ToString() + "K" + redK;
            Debug.Log("Out Put:" + OutPut);
            return OutPut;
        }
        #endregion


        #region setSkillLV
        /// <summary>
        /// Returns the level of the first owned skill with this ID, cast to byte, or 1 when the
        /// player does not own it.
        /// </summary>
        public static int getSkillLV(int skillID)
        {
            foreach (Skill newSkill in GameSparksManager.Instance.applicationUser.SkillUser)
            {
                if (newSkill.IDSkill == skillID)
                {
                    return (byte)newSkill.LevelSkill;
                }
            }
            return 1;
        }

        #endregion

        public void PressDownloadNewVersion()
        {
            Debug.Log("Press Download new Version");
            // Opens the game's store page so the player can update.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.pellerex.tankio");
        }

        /// <summary>
        /// Equipped skill IDs for the three slots; -2 means empty and -1 is the old shield marker
        /// LoadSkillInfo clears from the preferences. Being static, they outlive scene reloads and
        /// are shared by every MainMenu instance.
        /// </summary>
        public static int skill1 = -2;
        public static int skill2 = -2;
        public static int skill3 = -2;
    }
}
