/*
 * Drives the game's start-up through xUnit facts, from the boot scene through login to the main
 * menu. Each test shapes the login answer with ChangeLogin, or sets a request's reply with Answer
 * or GSStandIn.SetError, before the action that sends it. It then steps the engine with Run,
 * RunUntil or EngineHost.Frame. Finally it checks the menu's widgets, PlayerPrefs, EngineHost.Log
 * and the requests GSStandIn recorded. The class holds no fields; everything it reads comes from
 * singletons such as GameSparksManager.Instance, MainMenu.instand and
 * DailyRewardController.instance.
 */
using System.Linq;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace TankIO.Tests
{
    // The start: boot scene, login and the main menu (jobs 1-9).
    public class StartTests : GameTest
    {
        /// <summary>
        /// The boot screen's three texts are read after a single frame, before any login result is
        /// waited for.
        /// </summary>
        [Fact]
        public void BootScreenShowsATipTheVersionAndTheCopyright()
        {
            // Scene 0 is loaded directly; one EngineHost.Frame gives LoadingController its first
            // update before its texts are read.
            SceneManager.LoadScene(0);
            EngineHost.Frame();

            LoadingController loading = Object.FindObjectOfType(typeof(LoadingController)) as LoadingController;
            // The tip is one of fifteen localized texts, loadingTip1 to loadingTip15, so the shown
            // text is checked against the whole set rather than one value.
            string[] tips = Enumerable.Range(1, 15).Select(i => LocalizationText.GetText("loadingTip" + i)).ToArray();
            Assert.Contains(loading.toolstip_txt.text, tips);
            // The client's own version is 1.16; the update test raises the server's version above
            // it.
            Assert.Equal("1.16", loading.verson_txt.text);
            Assert.Equal(GameSparksManager.Instance.copyRight, loading.copyRight.text);
        }

        /// <summary>
        /// A default device login must reach the main menu and the Photon lobby without any logged
        /// exception.
        /// </summary>
        [Fact]
        public void DeviceLoginReachesTheMenuWithThePlayersCountersAndName()
        {
            // StartGame runs the default login and returns the menu once it is ready.
            MainMenu menu = StartGame();

            // The device login goes out with the name NONAME, yet the menu shows Tanker, the name
            // in the login answer.
            Assert.Equal("NONAME", Sent("DeviceAuthenticationRequest").GetString("displayName"));
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.True(PhotonNetwork.insideLobby);
            // Counters are shown with a thousands separator: 1500 coins becomes "1,500", while 60
            // gems stays "60".
            Assert.Equal("1,500", menu.myCoin_txt.text);
            Assert.Equal("60", menu.myGem_txt.text);
            Assert.Equal("Tanker", menu.myUsername_txt.text);
            // A hidden loading bar marks the end of the start-up.
            Assert.False(menu.loading_bar1.gameObject.activeSelf);
            // EngineHost.Exceptions collects anything thrown while the engine ran, so an empty
            // list means the whole login ran cleanly.
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void NewerServerVersionShowsTheUpdatePopup()
        {
            // A server version of 1.20 is above the client's 1.16, and that difference raises the
            // update popup.
            ChangeLogin(login => login["scriptData"]["Ver"] = "1.20");

            // StartGameUntil waits for the popup rather than for the finished menu.
            MainMenu menu = StartGameUntil(() => MainMenu.instand != null && MainMenu.instand.popupErrorNewVersionPanel.activeSelf);

            Assert.Equal(LocalizationText.GetText("newVersionDes"), menu.popupErrorNewVersionTxt.text);
            // Pressing download is checked through the OpenURL line it logs; only the store page
            // prefix is compared, not the app id after it.
            menu.PressDownloadNewVersion();
            Assert.Contains(EngineHost.Log, line => line.StartsWith("Application.OpenURL: https://play.google.com/store/apps/details?id="));
        }

        /// <summary>
        /// A refused device login shows the account error and leaves GameSparks disconnected; the
        /// retry button must load a new menu and connect.
        /// </summary>
        [Fact]
        public void RefusedLoginShowsTheAccountErrorAndRetryReloadsTheMenu()
        {
            // The device login fails with details LOCKED, which the menu reports with the
            // accountErrorDes text.
            GSStandIn.SetError("DeviceAuthenticationRequest", GSStandIn.FromJson("{\"DETAILS\":\"LOCKED\"}"));

            MainMenu menu = StartGameUntil(() => MainMenu.instand != null && MainMenu.instand.popupErrorPanel.activeSelf);
            Assert.Equal(LocalizationText.GetText("accountErrorDes"), menu.popupErrorTxt.text);
            Assert.False(GameSparksManager.Instance.connected);

            // ChangeLogin with an empty change sets the login answer again, so the retried login
            // is accepted.
            ChangeLogin(login => { });
            menu.PressErrorWhenLogin();
            // The retry builds a new MainMenu, so the wait first requires an instance other than
            // the old one, then its hidden loading bar.
            RunUntil(() => MainMenu.instand != menu && MainMenu.instand != null && !MainMenu.instand.loading_bar1.gameObject.activeSelf, 30f);
            Assert.True(GameSparksManager.Instance.connected);
        }

        /// <summary>
        /// A failing request after login raises the disconnect popup, and retry must log in again
        /// from scratch.
        /// </summary>
        [Fact]
        public void LostConnectionShowsTheDisconnectPopupAndRetryLogsInAgain()
        {
            MainMenu menu = StartGame();
            // Only the avatar change is made to fail, with a timeout error.
            GSStandIn.SetError("LogEventRequest.CHANGEAVATAR", GSStandIn.FromJson("{\"error\":\"timeout\"}"));

            // The avatar is picked in the menu and then sent as "1|1" through GameSparksManager;
            // the failed reply sets IsDisconnect and shows popupDisconnect within 5 seconds.
            menu.ChangeIconAvatarWhenChangeName(1);
            GameSparksManager.Instance.ChangeAvatar("1|1");
            RunUntil(() => menu.popupDisconnect.activeSelf, 5f);
            Assert.True(GameSparksManager.Instance.IsDisconnect);

            menu.PressRetryMainMenu();
            RunUntil(() => MainMenu.instand != menu && MainMenu.instand != null && !MainMenu.instand.loading_bar1.gameObject.activeSelf, 30f);
            Assert.False(GameSparksManager.Instance.IsDisconnect);
            // Two device logins in GSStandIn.Sent prove the retry authenticated again instead of
            // reusing the first session.
            Assert.Equal(2, GSStandIn.Sent.Count(r => r.RequestType == "DeviceAuthenticationRequest"));
        }

        [Fact]
        public void ChangingTheNameChecksItsLengthThenSendsIt()
        {
            MainMenu menu = StartGame();
            // The name change is answered before either attempt, so only the client's length check
            // can stop the first one.
            Answer("ChangeUserDetailsRequest", "{}");

            // Two letters are rejected: the popup asks for a name and no ChangeUserDetailsRequest
            // is sent.
            menu.myProfileUsername_txt.text = "ab";
            menu.ChangeUsername();
            Assert.Equal(LocalizationText.GetText("pleaseInputName"), menu.myProfilePopup_txt.text);
            Assert.Null(Sent("ChangeUserDetailsRequest"));

            menu.myProfileUsername_txt.text = "Rocket";
            menu.ChangeUsername();
            // A tenth of a second lets the reply arrive, after which the menu label and
            // applicationUser.displayName both read Rocket.
            Run(0.1f);
            Assert.Equal("Rocket", Sent("ChangeUserDetailsRequest").GetString("displayName"));
            Assert.Equal("Rocket", menu.myUsername_txt.text);
            Assert.Equal("Rocket", GameSparksManager.Instance.applicationUser.displayName);
        }

        /// <summary>
        /// No reply is set here, so any request sent would stay unanswered; the test relies on none
        /// being sent.
        /// </summary>
        [Fact]
        public void ARefusedNameGivesBackThePlayersNameAndHisOwnNameSendsNothing()
        {
            MainMenu menu = StartGame();

            // The rejected short name is replaced in the field by the current name, Tanker.
            menu.myProfileUsername_txt.text = "ab";
            menu.ChangeUsername();
            Assert.Equal("Tanker", menu.myProfileUsername_txt.text);

            // The second call submits the restored field, equal to the current name, so nothing
            // goes out.
            menu.ChangeUsername();
            Run(0.1f);
            Assert.Null(Sent("ChangeUserDetailsRequest"));
        }

        [Fact]
        public void NewPlayerNamesThemselfAndPicksAnAvatar()
        {
            // A player still named NONAME in the login answer makes the menu open the enter-name
            // popup.
            ChangeLogin(login => login["scriptData"]["player"]["displayName"] = "NONAME");
            MainMenu menu = StartGameUntil(() => MainMenu.instand != null && MainMenu.instand.enterName_pop.activeSelf);

            // The lowercase "noname" is refused too, with the cannotDisplayNoname text in the OK
            // notice's second child.
            menu.inputname_txt.text = "noname";
            menu.PressOkName();
            Assert.Equal(LocalizationText.GetText("cannotDisplayNoname"), menu.transformNotifyOKName.GetChild(1).GetComponent<UnityEngine.UI.Text>().text);

            // Both replies are set before the accepted press, since one press sends the name and
            // the avatar.
            Answer("ChangeUserDetailsRequest", "{}");
            Answer("LogEventRequest.CHANGEAVATAR", "{}");
            // Avatar index 3 is sent as "1|3", and the user's sprite becomes avatarIcon[3].
            menu.ChangeIconAvatarWhenChangeName(3);
            menu.inputname_txt.text = "Rocket";
            menu.PressOkName();
            Run(0.1f);
            Assert.Equal("1|3", Sent("CHANGEAVATAR").GetString("AVATAR"));
            Assert.Equal("Rocket", Sent("ChangeUserDetailsRequest").GetString("displayName"));
            Assert.Same(GameSparksManager.Instance.avatarIcon[3], GameSparksManager.Instance.applicationUser.avatarSpr);
            Assert.False(menu.enterName_pop.activeSelf);
        }

        [Fact]
        public void MenuTabsShowOnePanelAtATime()
        {
            MainMenu menu = StartGame();

            // Selecting tab 3 shows its panel, hides its button and shows its highlighted image,
            // while tab 2's panel and image are hidden.
            menu.PressOptions(3);

            Assert.True(menu.main_panel_List[3].activeSelf);
            Assert.False(menu.main_panel_List[2].activeSelf);
            Assert.False(menu.buttonOptions[3].gameObject.activeSelf);
            Assert.True(menu.imgOptions[3].gameObject.activeSelf);
            Assert.False(menu.imgOptions[2].gameObject.activeSelf);
        }

        [Fact]
        public void TheNotificationButtonSlidesItsSwitchBothWays()
        {
            MainMenu menu = StartGame();
            // The switch is the notification object's third child: child 0 carries the Image whose
            // alpha is checked, and child 1's first child the RectTransform that moves.
            Transform notificationSwitch = menu.notificationObj.transform.GetChild(2);

            // The first press turns notifications on, fades that image to alpha 0 and sets the
            // inner rect's left offset to 80.
            menu.PressNotification();
            Assert.True(menu.isNotification);
            Assert.Equal(0, notificationSwitch.GetChild(0).GetComponent<UnityEngine.UI.Image>().color.a);
            Assert.Equal(new Vector2(80, 0), notificationSwitch.GetChild(1).GetChild(0).GetComponent<RectTransform>().offsetMin);

            // The second press turns them off and brings the right offset back to zero.
            menu.PressNotification();
            Assert.False(menu.isNotification);
            Assert.Equal(new Vector2(0, 0), notificationSwitch.GetChild(1).GetChild(0).GetComponent<RectTransform>().offsetMax);
        }

        [Fact]
        public void ChoosingARegionReconnectsPhotonThere()
        {
            MainMenu menu = StartGame();

            // Region index 2 maps to CloudRegionCode.usw and is saved as regionID 2.
            menu.PressSelectRegionPing(2);
            Assert.True(menu.popupSelectRegion.gameObject.activeSelf);
            // The selection popup stays open while Photon reconnects and closes once the client is
            // back in the lobby, within 5 seconds.
            RunUntil(() => PhotonNetwork.insideLobby && !menu.popupSelectRegion.gameObject.activeSelf, 5f);

            Assert.Equal(CloudRegionCode.usw, PhotonNetwork.PhotonServerSettings.PreferredRegion);
            Assert.Equal(2, PlayerPrefs.GetInt("regionID"));
            Assert.StartsWith("USW", menu.regionPingMainTxt.text);
            // isChangeServer is cleared after the switch, and the ping label starts with the
            // region's code.
            Assert.False(menu.isChangeServer);
        }

        [Fact]
        public void RatingSendsTheCountAndOpensTheStore()
        {
            MainMenu menu = StartGame();
            // The reply echoes the COUNT it receives, so the stored countRating follows what the
            // client sent.
            Answer("LogEventRequest.SETRATING", request => "{\"scriptData\":{\"rating\":{\"last\":1765000100000,\"count\":" + request.GetInt("COUNT") + "}}}");

            menu.OpenRating();
            UnityEngine.UI.Button yes = menu.ratingTrans.GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Button>();
            // Two presses on the rating panel's yes button raise the sent count to 2 and log an
            // OpenURL to the store page.
            yes.onClick.Invoke();
            yes.onClick.Invoke();
            Run(0.1f);

            Assert.Equal(2, Sent("SETRATING").GetInt("COUNT"));
            Assert.Equal(2, GameSparksManager.Instance.countRating);
            Assert.Contains("Application.OpenURL: https://goo.gl/pH7Vs8", EngineHost.Log);
            Assert.False(menu.ratingTrans.gameObject.activeSelf);
        }

        [Fact]
        public void FeedbackIsSent()
        {
            MainMenu menu = StartGame();
            Answer("LogEventRequest.SENDFEEDBACK", "{}");

            // The text goes into the input field nested under feedBackRating, and
            // SendFeedbackRating sends it as MSG.
            menu.feedBackRating.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.InputField>().text = "More maps please";
            menu.SendFeedbackRating();

            Assert.Equal("More maps please", Sent("SENDFEEDBACK").GetString("MSG"));
        }

        [Fact]
        public void FacebookLoginReachesTheMenuAndIsRemembered()
        {
            // The login answer is set for FacebookConnectRequest and carries an FBID.
            ChangeLogin(login => login["scriptData"]["player"]["FBID"] = "100000000000001", "FacebookConnectRequest");
            // With typeLogin at -1 the start-up stops at the pre-home panel and sends no device
            // login.
            PlayerPrefs.SetInt("typeLogin", -1);
            SceneManager.LoadScene(0);
            RunUntil(() => MainMenu.instand != null && MainMenu.instand.panelPrehome.activeSelf, 30f);

            MainMenu.instand.LoginByFacebook();
            // The Facebook login ends when the loading bar hides; it sends a non-empty access
            // token and no device authentication.
            RunUntil(() => !MainMenu.instand.loading_bar1.gameObject.activeSelf, 30f);

            Assert.False(string.IsNullOrEmpty(Sent("FacebookConnectRequest").GetString("accessToken")));
            Assert.Null(Sent("DeviceAuthenticationRequest"));
            // A Facebook login is remembered as typeLogin 1, and the log names the login type.
            Assert.Equal(1, PlayerPrefs.GetInt("typeLogin"));
            Assert.Equal("100000000000001", GameSparksManager.Instance.applicationUser.FBID);
            Assert.Contains(EngineHost.Log, line => line.Contains("Login Type=Facebook"));
        }

        [Fact]
        public void SettingsToggleSoundAndMusicAndSaveTheChatPhrases()
        {
            MainMenu menu = StartGame();
            // The settings panel is the menu's child named Settings and is activated by hand
            // before use.
            SettingMenu settings = menu.transform.FindChild("Settings").GetComponent<SettingMenu>();
            settings.gameObject.SetActive(true);

            // Sound is pressed once and music twice: soundoff stays set while musicoff is removed
            // again.
            settings.PressSound();
            settings.PressMusic();
            settings.PressMusic();
            Assert.True(PlayerPrefs.HasKey("soundoff"));
            Assert.False(PlayerPrefs.HasKey("musicoff"));
            Assert.True(settings.onoffList_obj[1].activeSelf);
            Assert.True(settings.onoffList_obj[2].activeSelf);

            Assert.Equal(LocalizationText.GetText("chatTextDefault1"), settings.chatTextsInGame[0].text);
            // The chat phrases are stored as one '|'-joined string under chatTextInGame, so
            // editing entry 4 changes its fifth part.
            settings.chatTextsInGame[4].text = "Nice shot";
            settings.OnChangeTextChatInGame();
            string saved = PlayerPrefs.GetString("chatTextInGame");
            Assert.Equal("Nice shot", saved.Split('|')[4]);

            // An emptied phrase is refilled from the saved string, and the stored string stays the
            // same.
            settings.chatTextsInGame[5].text = "";
            settings.OnChangeTextChatInGame();
            Assert.Equal(saved.Split('|')[5], settings.chatTextsInGame[5].text);
            Assert.Equal(saved, PlayerPrefs.GetString("chatTextInGame"));
        }

        [Fact]
        public void LoginRewardsQueueTheirPopupsOneAfterAnother()
        {
            // The login carries combo day 3, a weekly rank reward and a daily rank reward, so
            // three popups queue one after another.
            ChangeLogin(login =>
            {
                login["scriptData"]["comboDaily"] = 3;
                login["scriptData"]["RewardWeekly"] = System.Text.Json.Nodes.JsonNode.Parse("{\"Position\":2,\"reward\":\"500|0|10\"}");
                login["scriptData"]["RewardDaily"] = System.Text.Json.Nodes.JsonNode.Parse("{\"Position\":1,\"rank\":\"E4\",\"reward\":\"200|5\"}");
            });
            MainMenu menu = StartGame();
            DailyRewardController daily = DailyRewardController.instance;

            Assert.True(daily.dailyReward_pop.activeSelf);
            Assert.Equal("DAY 3", daily.day_txt.text);
            // The daily box is answered before claiming; the claim sends box ID 0.
            Answer("LogEventRequest.OPENBOXDAILY", "{\"scriptData\":{\"result\":\"0|100&\"}}");
            daily.PressClaim();
            Assert.Equal(0, Sent("OPENBOXDAILY").GetInt("ID"));

            // Claiming opens the weekly bonus next: position 2 reads "2ND", and reward "500|0|10"
            // shows 500 in the first gift while the zero second amount hides its gift.
            Assert.True(menu.bonusRankController.gameObject.activeSelf);
            Assert.Contains("2ND", menu.bonusRankController.titleWeekly_txt.text);
            Assert.Equal("500", menu.bonusRankController.giftTxts[0].text);
            Assert.False(menu.bonusRankController.giftTransfs[1].gameObject.activeSelf);
            // OK on the weekly bonus opens the daily champion result, showing rank E4 in green.
            menu.bonusRankController.PressOK();

            Assert.True(menu.dailyChampionResultManager.gameObject.activeSelf);
            Assert.Equal("E4", menu.dailyChampionResultManager.newRank_txt.text);
            Assert.Equal(Color.green, menu.dailyChampionResultManager.newRank_txt.color);
        }

        [Fact]
        public void AwayForADayGivesThe24HourGift()
        {
            // outTime holds the time the player left, as UTC ticks; 25 hours ago is past the
            // 24-hour mark.
            PlayerPrefs.SetString("outTime", System.DateTime.UtcNow.AddHours(-25).Ticks.ToString());
            MainMenu menu = StartGame();
            GameObject gift = NotificationManager.instant.gift24h_btn;
            Assert.True(gift.activeSelf);
            // The reply adds the sent COIN to the login's 1500 coins.
            Answer("LogEventRequest.CHANGECOIN", request => "{\"scriptData\":{\"coin\":" + (1500 + request.GetInt("COIN")) + "}}");

            // The gift pays 30 coins, so 1500 + 30 shows "1,530"; it also hides the button and
            // deletes outTime.
            menu.GetGif24h(gift);
            Run(0.1f);

            Assert.Equal(30, Sent("CHANGECOIN").GetInt("COIN"));
            Assert.Equal("1,530", menu.myCoin_txt.text);
            Assert.False(gift.activeSelf);
            Assert.False(PlayerPrefs.HasKey("outTime"));
        }
    }
}
