/*
 * Drives whole matches through the game. Each fact starts the menu through GameTest, registers the
 * server's answers with AnswerRoundRequests or Answer, and presses the buttons a player would. It
 * then advances game time with Run or RunUntil and checks the scene, the Photon room and the
 * requests GSStandIn recorded. The answers are registered before the action that sends their
 * requests, because those requests go out while game time runs. Quick battles, host rooms,
 * leaving, a lost connection and the tutorial match each get a fact. The helpers at the end build
 * room options for PhotonStandIn.PlayerOnline and the totals the server returns after each change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace TankIO.Tests
{
    // Into a match and back (jobs 37, 38, 40, 50, 51, 53).
    public class MatchTests : GameTest
    {
        /// <summary>
        /// A 300 s round traced through: the bot joins 20 s in (280 s left), the room closes 170 s
        /// in (130 s left), and the round ends at 300 s. The place read from the game-over screen
        /// then decides the trophies, for example first of 5 tanks sends UIGame.GetElo(0, 5).
        /// </summary>
        [Fact]
        public void QuickBattleRunsARoundWithBotsAndSendsTheTrophiesOfThePlace()
        {
            // Skills 0, 1 and 3 fill the three slots, so the fight button gets past the
            // pick-a-skill check.
            MainMenu menu = StartWithSkills();
            // Registered before the fight, so SUBENERGY and the end-of-round events already have
            // answers when game time runs.
            AnswerRoundRequests();

            // Room type 0 is the quick battle; OpenHostGame uses 1 for the host game.
            menu.gearUpController.SetRoomType(0);
            menu.gearUpController.PressFightBtn();
            // SingleMode2 is the scene a quick battle loads, and a local tank means the player was
            // spawned in it.
            RunUntil(() => SceneManager.GetActiveScene().name == "SingleMode2" && GameController.GetInstance().localPlayer != null, 10f);

            // A random room of the player's arena (420 trophies: arena 2), with the local tank in it.
            Assert.StartsWith("RANDOM|", PhotonNetwork.room.Name);
            // RankOfRoom holds a string, so the arena is compared as "2" and not as the number 2.
            Assert.Equal("2", PhotonNetwork.room.CustomProperties["RankOfRoom"]);
            GameController game = GameController.GetInstance();
            Assert.True(PhotonNetworkSingleMode.Instance.isCreatedPlayer);
            Assert.Equal("Tanker", game.localPlayer.myName);
            // usersInRoom is keyed by the Photon player, and the local player's entry must be the
            // very object held in localPlayer.
            Assert.Same(game.localPlayer, game.usersInRoom[PhotonNetwork.player]);
            // No bot yet: the first one comes only 20 s into the round.
            Assert.Empty(game.listSmartBot);

            // The round lasts the server's 300 s; a bot joins when 280 s are left, the room closes at 130 s.
            RunUntil(() => game.listSmartBot.Count == 1, 35f);
            // Once a bot is in, the room's IDAIPlayer property is set.
            Assert.NotNull(PhotonNetwork.room.CustomProperties["IDAIPlayer"]);
            // 160 s covers the 150 s from the bot's arrival (280 s left) to the close (130 s
            // left).
            RunUntil(() => (bool)PhotonNetwork.room.CustomProperties["isCloseRoom"], 160f);
            // The last 130 s of the round fit in the 140 s allowed.
            RunUntil(() => game.IsGameOver, 140f);

            // The place is parsed from the game-over text, so a text that is not a number fails
            // here with a FormatException instead of an assert.
            int place = int.Parse(game.ui.gameOverMenu.GetComponent<GameOver>().fightrank.text);
            // The local tank plus every bot; with the 4 bots asserted next, this is 5.
            int tanks = 1 + game.listSmartBot.Count;
            Assert.Equal(4, game.listSmartBot.Count);
            // GetElo takes a zero-based place: finishing third of 5 tanks sends GetElo(2, 5).
            Assert.Equal(UIGame.GetElo(place - 1, tanks), Sent("CHANGESCORE").GetInt("SCORE"));
            // RANKNO1 is 1 only for a win; the CHANGEBATTLE answer adds it to the count of first
            // places.
            Assert.Equal(place == 1 ? 1 : 0, Sent("CHANGEBATTLE").GetInt("RANKNO1"));
            Assert.NotNull(Sent("CHANGEEXP"));
            Assert.NotNull(Sent("CHANGECOIN"));

            // OK leads back to the menu, which shows the trophies the server counted.
            RunUntil(() => !PhotonNetwork.inRoom, 3f);
            // The game leaves the room within 3 s of the end by itself; OK is pressed only after
            // that.
            game.ui.btnOKQuitGame.onClick.Invoke();
            // A different MainMenu instance means the menu scene loaded again, so the old menu
            // held in menu cannot satisfy the wait.
            RunUntil(() => MainMenu.instand != null && MainMenu.instand != menu && !MainMenu.instand.loading_bar1.gameObject.activeSelf, 30f);
            // The CHANGESCORE answer returns 420 plus the change, and the menu shows the total
            // with thousands separators: a change of 25 would show "445".
            Assert.Equal((420 + UIGame.GetElo(place - 1, tanks)).ToString("#,##0"), MainMenu.instand.myScore_txt.text);
            // After the match the menu is open on main panel 2.
            Assert.True(MainMenu.instand.main_panel_List[2].activeSelf);
            // No request of the round failed, so GameSparksManager did not enter its disconnected
            // state.
            Assert.False(GameSparksManager.Instance.IsDisconnect);
        }

        /// <summary>
        /// With timeOneMatch at 150 only two bots join before the end. A third place of three must
        /// leave the static totalTop1 at the 0 that GameTest's constructor set.
        /// </summary>
        [Fact]
        public void ThirdPlaceInAQuickBattleLeavesTheCountOfRecentPlacesAsItWas()
        {
            // A 150 s round: two bots join, and the tank that never fights back ends last of three.
            ChangeLogin(login => login["scriptData"]["timeOneMatch"] = 150);
            AnswerRoundRequests();
            // EnterBattle sets skills 0, 1 and 3 and waits until the local tank is in the battle.
            GameController game = EnterBattle(0, 1, 3);
            // 155 s leaves 5 s beyond the 150 s round.
            RunUntil(() => game.IsGameOver, 155f);

            Assert.Equal(2, game.listSmartBot.Count);
            Assert.Equal("3", game.ui.gameOverMenu.GetComponent<GameOver>().fightrank.text);
            // totalTop1 counts first places for the run, and third place must not add to it.
            Assert.Equal(0, GameSparksManager.totalTop1);
        }

        /// <summary>
        /// Three rival rooms are online before the start: 55 is in arena 2 but closed, 66 is open
        /// but in arena 1, and 77 is open and in arena 2. Only 77 matches both, so the quick battle
        /// must join it.
        /// </summary>
        [Fact]
        public void QuickBattleJoinsAnOpenRoomOfThePlayersArenaAndNeedsASkill()
        {
            PhotonStandIn.PlayerOnline("rival1", "RANDOM|55", RandomRoomOptions("2", true));
            PhotonStandIn.PlayerOnline("rival2", "RANDOM|66", RandomRoomOptions("1", false));
            PhotonStandIn.PlayerOnline("rival3", "RANDOM|77", RandomRoomOptions("2", false));
            MainMenu menu = StartGame();

            // No slot holds a skill yet, so the press shows error_skill_obj and joins no room.
            menu.PressSingleMode();
            Run(1f);
            Assert.True(menu.error_skill_obj.activeSelf);
            Assert.False(PhotonNetwork.inRoom);

            // One skill in slot 1 is enough once UpdateCheckSkill has read the changed
            // PlayerPrefs.
            PlayerPrefs.SetInt("sk1", 0);
            menu.UpdateCheckSkill();
            menu.PressSingleMode();
            RunUntil(() => SceneManager.GetActiveScene().name == "SingleMode2", 10f);
            Assert.Equal("RANDOM|77", PhotonNetwork.room.Name);
            // Two players, rival3 and the local one, so the player joined that room and did not
            // create a new one.
            Assert.Equal(2, PhotonNetwork.room.PlayerCount);
        }

        /// <summary>
        /// With a 400 s round the game loads SingleMode2 and goes back to MainMenu within 5 s,
        /// before any play and without a trophy change.
        /// </summary>
        [Fact]
        public void ARoundLongerThanTheGameAllowsIsLeftAtOnce()
        {
            ChangeLogin(login => login["scriptData"]["timeOneMatch"] = 400);
            MainMenu menu = StartWithSkills();

            menu.PressSingleMode();
            RunUntil(() => SceneManager.GetActiveScene().name == "SingleMode2", 10f);
            // The 5 s limit is what "at once" means here: no round runs in between.
            RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 5f);

            Assert.False(PhotonNetwork.inRoom);
            // No round was played, so no trophy change was sent.
            Assert.Null(Sent("CHANGESCORE"));
        }

        /// <summary>
        /// A two-character name is refused with the roomCharLimit text before any room is made. A
        /// valid name creates a HOST| room whose custom properties carry the form's fields.
        /// </summary>
        [Fact]
        public void CreatingAHostRoomOpensItsWaitRoomAndAShortNameIsRefused()
        {
            MainMenu menu = StartWithSkills();
            HostGameManager host = OpenHostGame(menu);
            PhotonNetworkMainMenu photonMenu = PhotonNetworkMainMenu.Instance;

            host.PressOpenCreateRoom();
            host.roomNameCreateField.text = "ab";
            host.PressCreateRoom();
            Run(0.1f);
            // The expected text comes from LocalizationText, so the assert holds in whatever
            // language is loaded.
            Assert.Equal(LocalizationText.GetText("roomCharLimit"), photonMenu.popupErrorMessageTxt.text);
            Assert.False(PhotonNetwork.inRoom);

            host.roomNameCreateField.text = "Tank club";
            host.roomPassCreateField.text = "1234";
            host.roomMaxPlayerCreateField.text = "4";
            host.PressCreateRoom();
            RunUntil(() => host.waitRoom.gameObject.activeSelf, 2f);

            Room room = PhotonNetwork.room;
            // The room ID shown is the name after the five-character "HOST|" prefix, which is what
            // Substring(5) takes below.
            Assert.StartsWith("HOST|", room.Name);
            Assert.Equal(4, room.MaxPlayers);
            Assert.Equal("Tank club", room.CustomProperties["roomName"]);
            Assert.Equal("1234", room.CustomProperties["roomPass"]);
            // mapID is stored as a byte; the boxed value would not equal an int 2.
            Assert.Equal((byte)2, room.CustomProperties["mapID"]);
            // masterClientRoom holds the creator's name, Tanker from the login record.
            Assert.Equal("Tanker", room.CustomProperties["masterClientRoom"]);
            Assert.Equal(room.Name.Substring(5), host.roomIDTxt.text);
            // One player, the host, of the 4 allowed.
            Assert.Equal("1/4", host.playerCountMaxTxt.text);
            // Only the first row of the player list is visible, and it carries the host's name.
            Assert.True(host.playerItemList[0].gameObject.activeSelf);
            Assert.Equal("Tanker", host.playerItemList[0].nameTxt.text);
            Assert.False(host.playerItemList[1].gameObject.activeSelf);
        }

        /// <summary>
        /// With only the host in the room, the start is refused: the room's isStartRoom stays false
        /// and the scene stays MainMenu.
        /// </summary>
        [Fact]
        public void TheHostCannotStartARoomAlone()
        {
            MainMenu menu = StartWithSkills();
            HostGameManager host = OpenHostGame(menu);
            // No field is filled in, so the form's defaults are enough to create the room.
            host.PressOpenCreateRoom();
            host.PressCreateRoom();
            RunUntil(() => host.waitRoom.gameObject.activeSelf, 2f);

            // This is HostGameManager.StartGame, not the StartGame helper of the test base class.
            host.StartGame();
            Run(1f);

            Assert.Equal(LocalizationText.GetText("createRoomRequire"), PhotonNetworkMainMenu.Instance.popupErrorMessageTxt.text);
            Assert.False((bool)PhotonNetwork.room.CustomProperties["isStartRoom"]);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// A 60 s host round. A wrong password keeps the player out and the right one joins the
        /// friend's room. The round ends paying coins, with no trophy or battle request.
        /// </summary>
        [Fact]
        public void AHostRoomAsksItsPasswordAndItsRoundGivesHalfRewardsAndNoTrophies()
        {
            ChangeLogin(login => login["scriptData"]["timeOneMatch"] = 60);
            MainMenu menu = StartWithSkills();
            AnswerRoundRequests();
            // The friend's room is online before the host screen opens, so the room list shows it
            // as its one item.
            PhotonStandIn.PlayerOnline("friend", "HOST|4321", HostRoomOptions("Friends only", "secret", 3));
            HostGameManager host = OpenHostGame(menu);
            RunUntil(() => host.roomItemList.Count == 1, 5f);
            Assert.Equal("Friends only", host.roomItemList[0].GetComponent<RoomItem>().roomNameTxt.text);

            // The ID is the number after HOST| in the room's name; joining by it asks for the
            // password first.
            host.IDRoomField.text = "4321";
            host.PressJoinRoom();
            Assert.True(host.panelEnterPass.gameObject.activeSelf);
            host.enterPassField.text = "guess";
            host.enterPassOKBtn.onClick.Invoke();
            // The password is checked on the OK press, with no game time in between, and the
            // player does not join.
            Assert.Equal(LocalizationText.GetText("passwordNotMatch"), PhotonNetworkMainMenu.Instance.popupErrorMessageTxt.text);
            Assert.False(PhotonNetwork.inRoom);

            host.enterPassField.text = "secret";
            host.enterPassOKBtn.onClick.Invoke();
            RunUntil(() => host.waitRoom.gameObject.activeSelf, 2f);
            // 2/8: the friend and the player, out of the MaxPlayers of 8 set in HostRoomOptions.
            Assert.Equal("2/8", host.playerCountMaxTxt.text);

            host.StartGame();
            // A host round loads SingleMode3, not the quick battle's SingleMode2.
            RunUntil(() => SceneManager.GetActiveScene().name == "SingleMode3" && GameController.GetInstance().localPlayer != null, 10f);
            GameController game = GameController.GetInstance();
            Assert.True(game.isHostRoom);
            RunUntil(() => game.IsGameOver, 65f);

            // Alone on the score table and never destroyed: half of the 20 coins of one place.
            Assert.Empty(game.listSmartBot);
            Assert.Equal(10, Sent("CHANGECOIN").GetInt("COIN"));
            Assert.NotNull(Sent("CHANGEEXP"));
            // Trophies and battle counts belong to quick battles, so a host round sends neither
            // CHANGESCORE nor CHANGEBATTLE.
            Assert.Null(Sent("CHANGESCORE"));
            Assert.Null(Sent("CHANGEBATTLE"));
        }

        /// <summary>
        /// Leaving sends a fixed -30 trophy change. The CHANGESCORE answer returns 420 - 30 = 390,
        /// and the reloaded menu shows that total.
        /// </summary>
        [Fact]
        public void LeavingAMatchCostsThirtyTrophiesAndGoesBackToTheMenu()
        {
            MainMenu menu = StartWithSkills();
            AnswerRoundRequests();
            menu.gearUpController.SetRoomType(0);
            menu.gearUpController.PressFightBtn();
            RunUntil(() => GameController.GetInstance() != null && GameController.GetInstance().localPlayer != null, 10f);
            UIGame ui = GameController.GetInstance().ui;

            // The leave dialog is opened first, then SubScore and Quit run in that order.
            ui.ShowDiaLog();
            ui.SubScore();
            ui.Quit();
            RunUntil(() => MainMenu.instand != null && MainMenu.instand != menu && !MainMenu.instand.loading_bar1.gameObject.activeSelf, 30f);

            Assert.Equal(-30, Sent("CHANGESCORE").GetInt("SCORE"));
            Assert.False(PhotonNetwork.inRoom);
            // 390 is under 1,000, so the "#,##0" format shows it without a separator.
            Assert.Equal("390", MainMenu.instand.myScore_txt.text);
        }

        /// <summary>
        /// A dropped Photon connection brings up the reconnect panel within 1 s. If the room does
        /// not come back, the game returns to the menu and is out of any room.
        /// </summary>
        [Fact]
        public void ALostConnectionInAMatchShowsTheReconnectPanelThenTheMenu()
        {
            UIGame ui = EnterBattle(0, 1, 3).ui;

            PhotonNetwork.Disconnect();
            Run(1f);
            Assert.True(ui.reconnectTrans.gameObject.activeSelf);

            // The room is not back within 10 s.
            RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 10f);
            Assert.False(PhotonNetwork.inRoom);
        }

        /// <summary>
        /// Tutorial step 0 with GameSparks connected. The solo button starts a TUTORIAL| match in
        /// the SingleMode scene, and SubScore takes no trophies. The end of the 151 s round sends
        /// the next step, 1.
        /// </summary>
        [Fact]
        public void TheTutorialMatchShowsItsHintsAndEndsWithTheNextTutorialStep()
        {
            ChangeLogin(login => login["scriptData"]["player"]["tutorial"] = 0);
            // Besides the loaded menu, the wait needs GameSparksManager to report a connection.
            MainMenu menu = StartGameUntil(() => MainMenu.instand != null && !MainMenu.instand.loading_bar1.gameObject.activeSelf && GameSparksManager.Instance.connected);
            AnswerRoundRequests();

            menu.tutorialVer2Controller.soloBtn.onClick.Invoke();
            RunUntil(() => SceneManager.GetActiveScene().name == "SingleMode" && GameController.GetInstance().localPlayer != null, 10f);
            GameController game = GameController.GetInstance();
            Assert.StartsWith("TUTORIAL|", PhotonNetwork.room.Name);
            Assert.True(game.isTutorial);
            // The first button's hint shows during the match; it is hidden again at the end.
            Assert.True(game.firstButtonNotify.GetChild(0).gameObject.activeSelf);

            // A leaving tutorial player keeps the trophies.
            game.ui.SubScore();
            Assert.Null(Sent("CHANGESCORE"));

            // The tutorial's round lasts 151 s.
            Run(148f);
            // 148 s in, 3 s before the 151 s end, the round is still running.
            Assert.False(game.IsGameOver);
            RunUntil(() => game.IsGameOver, 5f);
            // The end of the tutorial round moves the step from 0 to 1.
            Assert.Equal(1, Sent("CHANGETUTORIAL").GetInt("TUTORIAL"));
            Assert.False(game.firstButtonNotify.GetChild(0).gameObject.activeSelf);
        }

        // The player has skills in the three slots of the fight.
        MainMenu StartWithSkills()
        {
            // The slots are written to PlayerPrefs before StartGame, so the menu reads them when
            // it loads.
            PlayerPrefs.SetInt("sk1", 0);
            PlayerPrefs.SetInt("sk2", 1);
            PlayerPrefs.SetInt("sk3", 3);
            return StartGame();
        }

        // Fight with the host game picked: the host screen with the room list.
        static HostGameManager OpenHostGame(MainMenu menu)
        {
            // The host screen sends CHANGESTATE and CHANGESTATEINLOBBY; empty answers let both
            // requests complete.
            Answer("LogEventRequest.CHANGESTATE", "{}");
            Answer("LogEventRequest.CHANGESTATEINLOBBY", "{}");
            // Room type 1 is the host game.
            menu.gearUpController.SetRoomType(1);
            menu.gearUpController.PressFightBtn();
            // 0.1 s lets the host screen open before its manager is returned.
            Run(0.1f);
            return menu.hostGameManager;
        }

        // A random room another player is in, of that arena, open or closed to newcomers.
        static RoomOptions RandomRoomOptions(string rank, bool closed)
        {
            // RankOfRoom is stored as a string, the form the quick-battle assert above compares.
            RoomOptions options = new RoomOptions();
            options.MaxPlayers = 8;
            options.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable();
            options.CustomRoomProperties["RankOfRoom"] = rank;
            options.CustomRoomProperties["isCloseRoom"] = closed;
            return options;
        }

        // A host room as PhotonNetworkMainMenu.CreateHostRoom makes it.
        static RoomOptions HostRoomOptions(string name, string pass, byte mapId)
        {
            // The same keys the host-room assert above checks for a room the player creates, with
            // Friend as masterClientRoom.
            RoomOptions options = new RoomOptions();
            options.MaxPlayers = 8;
            options.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable();
            options.CustomRoomProperties["roomName"] = name;
            options.CustomRoomProperties["roomPass"] = pass;
            options.CustomRoomProperties["mapID"] = mapId;
            options.CustomRoomProperties["isStartRoom"] = false;
            options.CustomRoomProperties["isCloseRoom"] = false;
            options.CustomRoomProperties["masterClientRoom"] = "Friend";
            return options;
        }

        // The server's answers to what a round and the way back send: the player's totals after each change.
        static void AnswerRoundRequests()
        {
            // Each answer returns the new total as a base plus the sent change: a CHANGESCORE of
            // -30 answers 420 - 30 = 390. The bases (420 trophies, 130 EXP, 1500 coins, 60 gems)
            // are the totals the asserts count from.
            Answer("LogEventRequest.SUBENERGY", "{\"scriptData\":{\"energy\":0}}");
            Answer("LogEventRequest.CHANGESCORE", r => "{\"scriptData\":{\"Score\":" + (420 + r.GetInt("SCORE")) + "}}");
            Answer("LogEventRequest.CHANGEEXP", r => "{\"scriptData\":{\"EXP\":" + (130 + r.GetInt("EXP")) + "}}");
            Answer("LogEventRequest.CHANGECOIN", r => "{\"scriptData\":{\"coin\":" + (1500 + r.GetInt("COIN")) + "}}");
            Answer("LogEventRequest.CHANGEGEM", r => "{\"scriptData\":{\"gem\":" + (60 + r.GetInt("GEM")) + "}}");
            // CHANGEBATTLE returns fixed counts except rankno1, which adds the sent RANKNO1 to 3.
            Answer("LogEventRequest.CHANGEBATTLE", r => "{\"scriptData\":{\"battle\":26,\"rankno1\":" + (3 + r.GetInt("RANKNO1")) + ",\"galaxystone\":2,\"destroy\":61}}");
            Answer("LogEventRequest.CHANGEBESTSTREAK", r => "{\"scriptData\":{\"beststreak\":" + r.GetInt("BESTSTREAK") + "}}");
            Answer("LogEventRequest.SENDACHIE", "{}");
            // The box-card total is the sent COUNT added to 4, followed by "|0".
            Answer("LogEventRequest.CHANGEBOXCARD", r => "{\"scriptData\":{\"boxCard\":\"" + (4 + r.GetInt("COUNT")) + "|0\"}}");
            Answer("LogEventRequest.ADDENERGY", "{\"scriptData\":{\"energy\":0}}");
            Answer("LogEventRequest.ADDBOXBATTLE", "{\"scriptData\":{\"success\":-1}}");
            // The answer repeats the step that was sent, so the game takes the new step from it.
            Answer("LogEventRequest.CHANGETUTORIAL", r => "{\"scriptData\":{\"tutorial\":" + r.GetInt("TUTORIAL") + "}}");
        }
    }
}
