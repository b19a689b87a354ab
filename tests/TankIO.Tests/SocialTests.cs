/*
 * Drives the menu's social features end to end, checking requests, screens and stored state:
 * friend search and requests, friend profiles, joining a friend's match, gifts and energy, region
 * chat, leaderboards, the daily champion reward, Facebook invites and room invitations. Each test
 * starts a game through the base class and registers server answers with Answer before the click
 * that triggers the request. It then advances time with Run or RunUntil so the reply is handled,
 * and reads back what went out with Sent. Server pushes go through Push, which plays one frame so
 * the handlers have run before any assertion. The JSON helpers build the player, list, gift and
 * board shapes that these answers and pushes share.
 */
using System.Linq;
using ExitGames.Client.Photon;
using Facebook.Unity;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TankIO.Tests
{
    // Friends, profiles, Facebook invites, gifts, chat, leaderboards and room invitations (jobs 30-36, 39).
    public class SocialTests : GameTest
    {
        /// <summary>
        /// The local player's own id, as the login answer carries it; tests expect it as MYUSERID
        /// in requests, and a chat line pushed under it is not shown as someone else's line.
        /// </summary>
        const string Me = "5b0f3c2a9e1d4a0017c3e8f2";

        // A player as the social answers and messages carry him.
        static string Player(string id, string name, long score, int online = 1)
        {
            return "{\"ID\":\"" + id + "\",\"name\":\"" + name + "\",\"avatar\":\"1|3\",\"Score\":" + score
                + ",\"EXP\":300,\"country\":\"vn\",\"vip\":0,\"online\":" + online + "}";
        }

        /// <summary>
        /// Wraps items in a JSON object keyed by position, so List(a, b) gives {"0":a,"1":b};
        /// List() gives {}, which the tests use as an empty list.
        /// </summary>
        static string List(params string[] items)
        {
            return "{" + string.Join(",", items.Select((item, i) => "\"" + i + "\":" + item)) + "}";
        }

        /// <summary>
        /// Builds one entry of a GIFT push; type picks the row's action (SENDFROM,
        /// REQUESTENERGYFROM, REQUESTENERGYTO), and content is the pipe-separated amounts the row
        /// displays, e.g. "50|0|0|0" shows 50 in its first slot.
        /// </summary>
        static string Gift(string type, string id, string name, string content)
        {
            return "{\"type\":\"" + type + "\",\"ID\":\"" + id + "\",\"name\":\"" + name + "\",\"avatar\":\"1|4\",\"content\":\"" + content + "\",\"ts\":1765000050000}";
        }

        // What the server pushes right after the login: the player's friends and requests.
        static void PushSocial(string friends, string requestsToMe = "{}", string myRequests = "{}")
        {
            Push("SOCIAL", "{\"friends\":" + friends + ",\"friendsNotaccept\":" + requestsToMe + ",\"friendsNotok\":" + myRequests + "}");
        }

        static void Push(string extCode, string json)
        {
            // The pushed message is handled on a frame, so without the Frame call the following
            // assertions would see the menu before the push.
            GSStandIn.PushMessage(extCode, GSStandIn.FromJson(json));
            EngineHost.Frame();
        }

        // A player who linked his Facebook account: the social panel shows him his friends.
        MainMenu StartLinkedGame()
        {
            // A login without an FBID makes the social panel open on its Facebook panel (see the
            // invite test), so friend tests set one first.
            ChangeLogin(login => login["scriptData"]["player"]["FBID"] = "100000000000001");
            return StartGame();
        }

        static SociaManager OpenSocial(MainMenu menu)
        {
            // The panel is reached through the menu's own button so any setup done on opening runs
            // as in play.
            menu.PressOpenSocial();
            return menu.socialManager;
        }

        static PlayerFindItem[] Search(SociaManager social, string name, string players)
        {
            // The answer is registered before SearchFriend so the FINDPLAYERS request it sends is
            // met by it; the rows are read after Run lets the reply be handled.
            Answer("LogEventRequest.FINDPLAYERS", "{\"scriptData\":{\"players\":" + players + "}}");
            social.inputFindName.text = name;
            social.SearchFriend();
            Run(0.1f);
            return social.playerItemGSList.Select(row => row.GetComponent<PlayerFindItem>()).ToArray();
        }

        static string Label(Button button)
        {
            // A button's caption is the first Text below it; the tests compare it with localized
            // strings to tell add, cancel and full states apart.
            return button.GetComponentInChildren<Text>().text;
        }

        static string Toast(MainMenu menu)
        {
            // Confirmations and errors for friend actions land in the first addFriendText entry,
            // which tests read as the toast.
            return menu.addFriendText[0].text;
        }

        [Fact]
        public void SearchShowsTheFoundPlayersByScoreWithAnAddButton()
        {
            MainMenu menu = StartLinkedGame();
            SociaManager social = OpenSocial(menu);

            // The server lists Rose (900) before Rocky (400), but the assertion below expects
            // Rocky first, so the rows are placed by ascending score, not in answer order.
            PlayerFindItem[] rows = Search(social, "Ro", List(Player("p2", "Rose", 900), Player("p1", "Rocky", 400)));

            GSData sent = Sent("FINDPLAYERS");
            Assert.Equal("Ro", sent.GetString("NAME"));
            // A search asks for the first page of ten: COUNT 10 from OFFSET 0.
            Assert.Equal(10, sent.GetInt("COUNT"));
            Assert.Equal(0, sent.GetInt("OFFSET"));
            Assert.Equal(new[] { "Rocky", "Rose" }, rows.Select(row => row.DisplayName.text));
            Assert.All(rows, row => Assert.Equal(LocalizationText.GetText("add"), Label(row.btnPress)));
            // The row shows the country in capitals, so "vn" from Player appears as "VN" after the
            // localized label.
            Assert.Equal(LocalizationText.GetText("country") + ": VN", rows[0].Country.text);
            // The loading panel must be hidden again once the answer is handled.
            Assert.False(menu.panelLoading.activeSelf);
        }

        [Fact]
        public void SearchIgnoresOneLetterAndSaysWhenNobodyMatches()
        {
            MainMenu menu = StartLinkedGame();
            SociaManager social = OpenSocial(menu);

            // A one-letter name sends nothing at all, so no FINDPLAYERS request is recorded.
            social.inputFindName.text = "a";
            social.SearchFriend();
            Run(0.1f);
            Assert.Null(Sent("FINDPLAYERS"));

            Search(social, "Zed", "{}");
            Assert.True(social.noFindPlayer.gameObject.activeSelf);
            // The not-found text replaces #NAME with the searched name and the results list is
            // hidden.
            Assert.Equal(LocalizationText.GetText("searchFriendNotMath").Replace("#NAME", "Zed"), social.noFindPlayer.text);
            Assert.False(social.playerInfoGSContent.gameObject.activeSelf);
        }

        [Fact]
        public void AddingAFoundPlayerSendsARequestThatCanBeCancelled()
        {
            MainMenu menu = StartLinkedGame();
            SociaManager social = OpenSocial(menu);
            PlayerFindItem row = Search(social, "Rocky", List(Player("p1", "Rocky", 400)))[0];
            // success 1 is the answer that makes the toast read requestSendOk; the other codes are
            // tried in the full-list test.
            Answer("LogEventRequest.ADDFRIEND", "{\"scriptData\":{\"success\":1}}");

            row.btnPress.onClick.Invoke();
            Run(0.1f);

            Assert.Equal("p1", Sent("ADDFRIEND").GetString("USERID"));
            Assert.Equal(Me, Sent("ADDFRIEND").GetString("MYUSERID"));
            Assert.Equal(LocalizationText.GetText("requestSendOk"), Toast(menu));
            // The request is kept locally in myListFriendsNotok, which then turns the row's button
            // into a cancel button; cancelRequest's #BRL marker becomes a line break.
            Assert.Contains(GameSparksManager.Instance.myListFriendsNotok, user => user.UID == "p1");
            Assert.Equal(LocalizationText.GetText("cancelRequest").Replace("#BRL", "\n"), Label(row.btnPress));
        }

        [Fact]
        public void CancellingASentRequestWithdrawsIt()
        {
            MainMenu menu = StartLinkedGame();
            // The pushed social data says the player already sent p1 a request, so the found row
            // starts as a cancel button.
            PushSocial("{}", myRequests: List(Player("p1", "Rocky", 400)));
            SociaManager social = OpenSocial(menu);
            PlayerFindItem row = Search(social, "Rocky", List(Player("p1", "Rocky", 400)))[0];
            Assert.Equal(LocalizationText.GetText("cancelRequest").Replace("#BRL", "\n"), Label(row.btnPress));
            Answer("LogEventRequest.UNFRIEND", "{}");

            // Pressing the cancel button sends UNFRIEND for the pending request, clears it from
            // myListFriendsNotok and turns the button back to add.
            row.btnPress.onClick.Invoke();
            Run(0.1f);

            Assert.Equal("p1", Sent("UNFRIEND").GetString("USERID"));
            Assert.Empty(GameSparksManager.Instance.myListFriendsNotok);
            Assert.Equal(LocalizationText.GetText("add"), Label(row.btnPress));
        }

        [Fact]
        public void AcceptingAFriendRequestMakesThemFriends()
        {
            MainMenu menu = StartLinkedGame();
            // Substring(1) drops the player object's opening brace so the type field and the
            // player's fields form a single JSON object.
            Push("FRIEND", "{\"type\":\"REQUEST\"," + Player("p3", "Tina", 700).Substring(1));
            SociaManager social = menu.socialManager;
            // One pending request shows "1" on both the friend badge and the overall social badge.
            Assert.Equal("1", social.notifycationFriend_txt.text);
            Assert.Equal("1", social.notifycationAll_txt.text);
            OpenSocial(menu);
            // success 2 is the answer that makes accepting report requestAddFriendOk.
            Answer("LogEventRequest.ACCEPTFRIEND", "{\"scriptData\":{\"success\":2}}");

            social.friendManager.PressOpenAcceiptFriend();
            AcceptItemController request = social.notacceptManager.acceptItems.Single();
            Assert.Equal("Tina", request.nameTxt.text);
            // Opening the accept list hides the friend badge's parent, so the count is treated as
            // seen.
            Assert.False(social.notifycationFriend_txt.transform.parent.gameObject.activeSelf);
            request.acceptBtn.onClick.Invoke();
            Run(0.1f);

            Assert.Equal("p3", Sent("ACCEPTFRIEND").GetString("USERID"));
            Assert.Equal(LocalizationText.GetText("requestAddFriendOk"), Toast(menu));
            Assert.Empty(GameSparksManager.Instance.myListFriendsNotaccept);
            // The accepted request leaves myListFriendsNotaccept and its row is hidden, while the
            // friend appears in the friend list and friendCount rises to 1.
            Assert.False(request.gameObject.activeSelf);
            Assert.Equal("Tina", social.friendManager.friendItemGSList.Single().GetComponent<FriendItemGS>().DisplayName.text);
            Assert.Equal(1, GameSparksManager.Instance.friendCount);
        }

        [Fact]
        public void FullFriendListsRefuseNewFriends()
        {
            MainMenu menu = StartLinkedGame();
            // Ten friends fill the list: found players then show full with a disabled button, and
            // pending requests cannot be accepted.
            string[] ten = Enumerable.Range(0, 10).Select(i => Player("f" + i, "Friend" + i, 100 + i)).ToArray();
            PushSocial(List(ten), requestsToMe: List(Player("p3", "Tina", 700)));
            SociaManager social = OpenSocial(menu);

            PlayerFindItem[] rows = Search(social, "Ti", List(Player("p3", "Tina", 700), Player("p4", "Tim", 800)));
            Assert.All(rows, row => Assert.Equal(LocalizationText.GetText("full"), Label(row.btnPress)));
            Assert.All(rows, row => Assert.False(row.btnPress.interactable));
            social.friendManager.PressOpenAcceiptFriend();
            Assert.False(social.notacceptManager.acceptItems.Single().acceptBtn.interactable);

            // A friend leaves; then the server's answers when a list filled meanwhile, or the request failed.
            Push("FRIEND", "{\"type\":\"REMOVE\"," + Player("f0", "Friend0", 100).Substring(1));
            PlayerFindItem tim = Search(social, "Tim", List(Player("p4", "Tim", 800)))[0];
            // Each code maps to its own toast: -2 is Tim's list full, -3 the player's own list
            // full (both with #NAME set to Tim), and 0 a plain failure.
            foreach (int success in new[] { -2, -3, 0 })
            {
                Answer("LogEventRequest.ADDFRIEND", "{\"scriptData\":{\"success\":" + success + "}}");
                tim.btnPress.onClick.Invoke();
                Run(0.1f);
                string expected = success == -2 ? LocalizationText.GetText("notifyTargetFullFriend").Replace("#NAME", "Tim")
                    : success == -3 ? LocalizationText.GetText("notifyOwnFullFriend").Replace("#NAME", "Tim")
                    : LocalizationText.GetText("requestSendFail");
                Assert.Equal(expected, Toast(menu));
            }
            // None of these answers counts as a sent request, so myListFriendsNotok stays empty.
            Assert.Empty(GameSparksManager.Instance.myListFriendsNotok);
        }

        /// <summary>
        /// The GETUSERINFO answer for a profile; unlike Player it sets vip to 1 and adds the battle
        /// and record counts the profile shows.
        /// </summary>
        static string UserInfo(string id, string name, long score, int online = 1)
        {
            return "{\"scriptData\":{\"user\":{\"ID\":\"" + id + "\",\"name\":\"" + name + "\",\"avatar\":\"1|3\",\"Score\":" + score
                + ",\"EXP\":300,\"country\":\"vn\",\"vip\":1,\"online\":" + online
                + ",\"battle\":120,\"rankno1\":14,\"galaxystone\":9,\"destroy\":310,\"beststreak\":1}}}";
        }

        /// <summary>
        /// Makes the player a friend through the social push, then opens his profile from his row
        /// in the friend list, which sends GETUSERINFO.
        /// </summary>
        static OtherProfileController OpenFriendsProfile(MainMenu menu, string id, string name, long score)
        {
            PushSocial(List(Player(id, name, score)));
            SociaManager social = OpenSocial(menu);
            Answer("LogEventRequest.GETUSERINFO", UserInfo(id, name, score));
            social.friendManager.friendItemGSList.Single().GetComponent<FriendItemGS>().btnPress.onClick.Invoke();
            Run(0.1f);
            return menu.otherProfileController;
        }

        [Fact]
        public void AFriendsRowOpensHisProfile()
        {
            MainMenu menu = StartLinkedGame();

            OtherProfileController profile = OpenFriendsProfile(menu, "p5", "Viktor", 1600);

            Assert.Equal("p5", Sent("GETUSERINFO").GetString("USERID"));
            Assert.True(profile.gameObject.activeSelf);
            Assert.Equal("Viktor", profile.displayNameTxt.text);
            // Scores are shown with a thousands separator: 1600 becomes "1,600".
            Assert.Equal("1,600", profile.scoreTxt.text);
            Assert.Contains("120", profile.profileBattle.text);
            Assert.Equal(LocalizationText.GetText("online"), profile.onlineText.text);
            Assert.True(profile.vip_spr.gameObject.activeSelf);
            // The arena line is derived from the score; 1600 must fall in the arena named Volcano
            // Rim.
            Assert.Contains("Volcano Rim", profile.otherProfileArena.text);
            // For someone already a friend the profile's add button reads unfriend.
            Assert.Equal(LocalizationText.GetText("unfriend"), Label(profile.addfriendBtn));
            Assert.False(menu.panelLoading.activeSelf);
        }

        [Fact]
        public void UnfriendingFromTheProfileRemovesTheFriend()
        {
            MainMenu menu = StartLinkedGame();
            OtherProfileController profile = OpenFriendsProfile(menu, "p5", "Viktor", 1600);
            Answer("LogEventRequest.UNFRIEND", "{}");

            // The first press only opens a confirmation popup; UNFRIEND is sent after unfriendYes
            // is pressed.
            profile.addfriendBtn.onClick.Invoke();
            Assert.True(profile.popupUnfriend.gameObject.activeSelf);
            profile.unfriendYes.onClick.Invoke();
            Run(0.1f);

            Assert.Equal("p5", Sent("UNFRIEND").GetString("USERID"));
            Assert.Empty(GameSparksManager.Instance.myListFriends);
            Assert.False(profile.popupUnfriend.gameObject.activeSelf);
            // With the only friend gone, myListFriends is empty, the button offers addFriend again
            // and the friend list shows its no-friends state.
            Assert.Equal(LocalizationText.GetText("addFriend"), Label(profile.addfriendBtn));
            Assert.True(menu.socialManager.friendManager.noFriends.gameObject.activeSelf);
        }

        /// <summary>
        /// Room options in the shape of a random match; bots fills IDAIPlayer when given, and null
        /// leaves that property out.
        /// </summary>
        static RoomOptions RandomRoom(byte maxPlayers, string bots)
        {
            RoomOptions options = new RoomOptions();
            options.MaxPlayers = maxPlayers;
            options.CustomRoomProperties = new Hashtable();
            options.CustomRoomProperties["RankOfRoom"] = "1";
            options.CustomRoomProperties["isCloseRoom"] = false;
            if (bots != null)
            {
                options.CustomRoomProperties["IDAIPlayer"] = bots;
            }
            return options;
        }

        [Fact]
        public void PlayTogetherJoinsTheFriendsRoom()
        {
            MainMenu menu = StartLinkedGame();
            // The friend is reported online in a random room with space: eight places, two of them
            // bots.
            PhotonStandIn.PlayerOnline("p5", "RANDOM|77", RandomRoom(8, "1|2"));
            OtherProfileController profile = OpenFriendsProfile(menu, "p5", "Viktor", 1600);

            profile.PlayTogether();
            // Joining is asynchronous, so the test waits up to a second for PhotonNetwork.inRoom.
            RunUntil(() => PhotonNetwork.inRoom, 1f);

            Assert.Equal("RANDOM|77", PhotonNetwork.room.Name);
            Assert.False(PhotonNetworkMainMenu.Instance.popupError.activeSelf);
        }

        [Fact]
        public void PlayTogetherSaysWhyAFriendCannotBeJoined()
        {
            MainMenu menu = StartLinkedGame();
            OtherProfileController profile = OpenFriendsProfile(menu, "p5", "Viktor", 1600);
            PhotonNetworkMainMenu photon = PhotonNetworkMainMenu.Instance;

            // Nobody was reported online for p5, so the first attempt fails with
            // playerNotOnlineInServer.
            profile.PlayTogether();
            Run(0.1f);
            Assert.Equal(LocalizationText.GetText("playerNotOnlineInServer"), photon.popupErrorMessageTxt.text);

            // Online with an empty room name gives playerNotInRoom.
            PhotonStandIn.PlayerOnline("p5", "", null);
            profile.PlayTogether();
            Run(0.1f);
            Assert.Equal(LocalizationText.GetText("playerNotInRoom"), photon.popupErrorMessageTxt.text);

            RoomOptions host = new RoomOptions();
            host.MaxPlayers = 8;
            // A room whose name starts with HOST is not a random match, which gives
            // playerNotInRandomRoom.
            PhotonStandIn.PlayerOnline("p5", "HOST|4321", host);
            profile.PlayTogether();
            Run(0.1f);
            Assert.Equal(LocalizationText.GetText("playerNotInRandomRoom"), photon.popupErrorMessageTxt.text);

            // Three players' places: the friend and two bots.
            PhotonStandIn.PlayerOnline("p5", "RANDOM|78", RandomRoom(3, "1|2"));
            profile.PlayTogether();
            Run(0.1f);
            Assert.Equal(LocalizationText.GetText("roomFull"), photon.popupErrorMessageTxt.text);
            Assert.False(PhotonNetwork.inRoom);
        }
        /// <summary>
        /// The gift panel has to be active before PressOpenSend, and its send list holds one row
        /// per friend.
        /// </summary>
        static GiftItemController[] OpenSendGifts(MainMenu menu)
        {
            SociaManager social = OpenSocial(menu);
            social.giftSocialManager.gameObject.SetActive(true);
            social.giftSocialManager.PressOpenSend();
            return social.giftSocialManager.sendsTransfrom.Select(row => row.GetComponent<GiftItemController>()).ToArray();
        }

        [Fact]
        public void SendingAGiftToTwoFriendsSpendsTwoSends()
        {
            MainMenu menu = StartLinkedGame();
            PushSocial(List(Player("p1", "Rocky", 400), Player("p2", "Rose", 900)));
            GiftItemController[] rows = OpenSendGifts(menu);
            Assert.True(menu.socialManager.giftSocialManager.openSendBtn.gameObject.activeSelf);
            // The send rows are sorted here before comparing, so the test does not rely on their
            // order.
            Assert.Equal(new[] { "Rocky", "Rose" }, rows.Select(row => row.nameTxt.text).OrderBy(name => name));
            Answer("LogEventRequest.SENDGIFT", "{}");

            rows[0].buttonSend.onClick.Invoke();
            rows[1].buttonSend.onClick.Invoke();
            Run(0.1f);

            GSStandIn.SentRequest[] sent = GSStandIn.Sent.Where(r => r.EventKey == "SENDGIFT").ToArray();
            // Each click sends its own SENDGIFT whose LIST holds only that row's player id.
            Assert.Contains("[\"" + rows[0].Item.UID + "\"]", sent[0].Data.GetGSData("LIST").JSON);
            Assert.Contains("[\"" + rows[1].Item.UID + "\"]", sent[1].Data.GetGSData("LIST").JSON);
            Assert.All(sent, r => Assert.Equal("50|0|0|0", r.Data.GetString("CONTENT")));
            // COUNT carries the sends left after each gift: starting at 5, the first sends 4 and
            // the second 3, leaving SendC at 3, shown as "3/5".
            Assert.Equal(new[] { 4, 3 }, sent.Select(r => r.Data.GetInt("COUNT").Value));
            Assert.Equal(3, GameSparksManager.Instance.applicationUser.SendC);
            Assert.Equal("3/5", menu.socialManager.giftSocialManager.remain_txt.text);
            // Child 1 of a send button is the mark that the friend already got a gift.
            Assert.All(rows, row => Assert.True(row.buttonSend.transform.GetChild(1).gameObject.activeSelf));
        }

        [Fact]
        public void AFriendGetsOneGiftAndNoneOnceTheSendsAreUsed()
        {
            MainMenu menu = StartLinkedGame();
            PushSocial(List(Player("p1", "Rocky", 400), Player("p2", "Rose", 900)));
            GiftItemController[] rows = OpenSendGifts(menu);
            Answer("LogEventRequest.SENDGIFT", "{}");

            rows[0].buttonSend.onClick.Invoke();
            // A second click on the same friend sends nothing more, so only one SENDGIFT is
            // recorded.
            rows[0].buttonSend.onClick.Invoke();
            Run(0.1f);
            Assert.Single(GSStandIn.Sent, r => r.EventKey == "SENDGIFT");

            // OnEnable is called directly to make the panel re-read SendC; with no sends left
            // every send button is disabled.
            GameSparksManager.Instance.applicationUser.SendC = 0;
            menu.socialManager.giftSocialManager.OnEnable();
            Assert.All(rows, row => Assert.False(row.buttonSend.interactable));
        }

        [Fact]
        public void ReceivedGiftsAndEnergyRequestsAreAnswered()
        {
            MainMenu menu = StartLinkedGame();
            PushSocial(List(Player("p1", "Rocky", 400)));
            Push("GIFT", Gift("SENDFROM", "p1", "Rocky", "50|0|0|0"));
            Push("GIFT", Gift("REQUESTENERGYFROM", "p2", "Rose", "0|0|0|1"));
            SociaManager social = menu.socialManager;
            // Both gift pushes count on the gift badge, which is hidden once the gift panel opens.
            Assert.Equal("2", social.notifycationGift_txt.text);
            OpenSocial(menu);
            GiftSocialManager gifts = social.giftSocialManager;

            gifts.gameObject.SetActive(true);
            MyGiftReceiveController[] rows = gifts.giftsTransfroms.Select(row => row.GetComponent<MyGiftReceiveController>()).ToArray();
            Assert.Equal(new[] { "Rocky", "Rose" }, rows.Select(row => row.nameTxt.text));
            Assert.Equal("50", rows[0].amountTxts[0].text);
            // Zero amounts are hidden: "50|0|0|0" shows 50 in slot 0 and hides slot 1's parent.
            Assert.False(rows[0].amountTxts[1].transform.parent.gameObject.activeSelf);
            Assert.False(social.notifycationGift_txt.transform.parent.gameObject.activeSelf);

            // The coin value comes back as a string and is shown with a separator, "1550" as
            // "1,550".
            Answer("LogEventRequest.RECEIVESENDGIFTNOTRETURN", "{\"scriptData\":{\"coin\":\"1550\"}}");
            rows[0].actionBtn.onClick.Invoke();
            Run(0.1f);
            Assert.Equal("p1", Sent("RECEIVESENDGIFTNOTRETURN").GetString("USERID"));
            Assert.Equal("50|0|0|0", Sent("RECEIVESENDGIFTNOTRETURN").GetString("CONTENT"));
            Assert.Equal("1,550", menu.myCoin_txt.text);

            Answer("LogEventRequest.RECEIVEREQUESTENERGY", "{}");
            // After the first row is claimed only the energy request row remains, so Single picks
            // it; answering it sends the request's ts as TS.
            gifts.giftsTransfroms.Single().GetComponent<MyGiftReceiveController>().actionBtn.onClick.Invoke();
            Run(0.1f);
            Assert.Equal("p2", Sent("RECEIVEREQUESTENERGY").GetString("USERID"));
            Assert.Equal(1765000050000L, Sent("RECEIVEREQUESTENERGY").GetLong("TS"));
            Assert.Empty(GameSparksManager.Instance.myReceiveGift);
            Assert.Empty(gifts.giftsTransfroms);
            // With both entries answered myReceiveGift is empty and the no-gift view shows.
            Assert.True(gifts.nogiftTrans.gameObject.activeSelf);
        }

        [Fact]
        public void ReturningAGiftMarksTheFriendAsGiftedAndClaimedEnergyCounts()
        {
            MainMenu menu = StartLinkedGame();
            PushSocial(List(Player("p1", "Rocky", 400)));
            Push("GIFT", Gift("SENDFROM", "p1", "Rocky", "50|0|0|0"));
            Push("GIFT", Gift("REQUESTENERGYTO", "p1", "Rocky", "0|0|0|1"));
            OpenSocial(menu);
            GiftSocialManager gifts = menu.socialManager.giftSocialManager;
            gifts.gameObject.SetActive(true);
            MyGiftReceiveController[] rows = gifts.giftsTransfroms.Select(row => row.GetComponent<MyGiftReceiveController>()).ToArray();
            // Only a received gift (SENDFROM) offers a return button; an energy row
            // (REQUESTENERGYTO) does not.
            Assert.True(rows[0].returnBtn.gameObject.activeSelf);
            Assert.False(rows[1].returnBtn.gameObject.activeSelf);

            Answer("LogEventRequest.RECEIVESENDGIFT", "{\"scriptData\":{\"coin\":\"1550\"}}");
            rows[0].returnBtn.onClick.Invoke();
            Run(0.1f);
            Assert.Equal(1765000050000L, Sent("RECEIVESENDGIFT").GetLong("TS"));
            // Returning the gift adds the sender to hadReceivedGift, which marks him in the send
            // list and blocks another SENDGIFT to him.
            Assert.Contains(GameSparksManager.Instance.hadReceivedGift, gift => gift.UID == "p1");
            gifts.PressOpenSend();
            Button send = gifts.sendsTransfrom.Single().GetComponent<GiftItemController>().buttonSend;
            Assert.True(send.transform.GetChild(1).gameObject.activeSelf);
            send.onClick.Invoke();
            Assert.Null(Sent("SENDGIFT"));

            // The claimed energy answer's energy value is stored as the user's nextUpdateEnergy.
            Answer("LogEventRequest.RECEIREQUESTENERGYGIFTOK", "{\"scriptData\":{\"energy\":1765000600000}}");
            gifts.giftsTransfroms.Single().GetComponent<MyGiftReceiveController>().actionBtn.onClick.Invoke();
            Run(0.1f);
            Assert.Equal("p1", Sent("RECEIREQUESTENERGYGIFTOK").GetString("USERID"));
            Assert.Equal(1765000600000L, GameSparksManager.Instance.applicationUser.nextUpdateEnergy);
            Assert.Empty(GameSparksManager.Instance.myReceiveGift);
        }
        [Fact]
        public void ChatSendsTheLineToTheRegionAndShowsItAsThePlayers()
        {
            MainMenu menu = StartLinkedGame();
            ServerChatManager chat = menu.chatManager.serverChatManager;
            chat.OpenPopupChat();
            // The channel label shows the region in capitals while the request carries it in lower
            // case.
            Assert.Equal("EU", chat.chanelNameTxt.text);
            Answer("LogEventRequest.CHATREGION", "{}");

            // Surrounding spaces are trimmed before sending, so "  gg all " goes out as "gg all".
            chat.chatInputText.text = "  gg all ";
            chat.PressSendChat();
            Run(0.1f);

            Assert.Equal("eu", Sent("CHATREGION").GetString("REGION"));
            Assert.Equal("gg all", Sent("CHATREGION").GetString("MESSAGE"));
            MessageItem line = chat.messageItemList.Single();
            Assert.Equal(LocalizationText.GetText("you"), line.nameTxt.text);
            Assert.Equal("gg all", line.messageTxt.text);
            // The player's own lines use bubble sprite 1 and others' lines sprite 0, and the own
            // line is labelled with the localized "you".
            Assert.Same(chat.sprImg[1], line.bubbleImg.sprite);
            Assert.Equal("", chat.chatInputText.text);
            Assert.False(chat.notifyTrans.gameObject.activeSelf);
        }

        [Fact]
        public void BlankChatLinesAreNotSentAndSendingWaitsTwoSeconds()
        {
            MainMenu menu = StartLinkedGame();
            ServerChatManager chat = menu.chatManager.serverChatManager;
            chat.OpenPopupChat();
            Answer("LogEventRequest.CHATREGION", "{}");

            // A line of spaces only sends nothing and adds no line.
            chat.chatInputText.text = "   ";
            chat.PressSendChat();
            Run(0.1f);
            Assert.Null(Sent("CHATREGION"));
            Assert.Empty(chat.messageItemList);

            chat.chatInputText.text = "hi";
            chat.PressSendChat();
            // After a send the button stays disabled for about two seconds: still off at 1 s, on
            // again by 2.1 s.
            Run(1f);
            Assert.False(chat.sendChatBtn.interactable);
            Run(1.1f);
            Assert.True(chat.sendChatBtn.interactable);
        }

        [Fact]
        public void AReceivedChatLineShowsWithItsSenderAndCountsAsUnread()
        {
            MainMenu menu = StartLinkedGame();
            ServerChatManager chat = menu.chatManager.serverChatManager;

            Push("CHAT", "{\"ID\":\"p7\",\"name\":\"Kai\",\"avatar\":\"1|5\",\"message\":\"anyone?\",\"ts\":1765000050000}");
            // A pushed line whose ID is the player's own id is not added again, so only Kai's line
            // is listed.
            Push("CHAT", "{\"ID\":\"" + Me + "\",\"name\":\"Tanker\",\"avatar\":\"1|2\",\"message\":\"mine\",\"ts\":1765000060000}");

            MessageItem line = chat.messageItemList.Single();
            Assert.Equal("Kai", line.nameTxt.text);
            Assert.Equal("anyone?", line.messageTxt.text);
            // The second part of the avatar string picks the icon: "1|5" uses avatarIcon[5].
            Assert.Same(GameSparksManager.Instance.avatarIcon[5], line.avatarImg.sprite);
            Assert.Same(chat.sprImg[0], line.bubbleImg.sprite);
            // A line received while the popup is closed counts as one unread, and opening the
            // popup clears the count.
            Assert.True(chat.notifyTrans.gameObject.activeSelf);
            Assert.Equal("1", chat.notifyTrans.GetComponentInChildren<Text>().text);

            chat.OpenPopupChat();
            Assert.False(chat.notifyTrans.gameObject.activeSelf);
        }
        /// <summary>
        /// The answer shape shared by the leaderboard requests: a players list plus the player's
        /// rank and score.
        /// </summary>
        static string Board(string players, int rank, long score)
        {
            return "{\"scriptData\":{\"players\":" + players + ",\"rank\":" + rank + ",\"score\":" + score + "}}";
        }

        [Fact]
        public void TodaysBoardShowsTheChampionsThePlayersPlaceAndTheScoreToTheNextPrize()
        {
            MainMenu menu = StartLinkedGame();
            // Opening the leaderboard asks for the weekly board first, so it needs an answer even
            // when the test is about today's board.
            Answer("LogEventRequest.GETLEADERBOARDWEEKLY", Board("{}", -1, 0));
            Answer("LogEventRequest.GETLEADERBOARDTODAY", Board(List(Player("p1", "Ace", 900), Player("p2", "Bolt", 700),
                Player("p3", "Cole", 500), Player(Me, "Tanker", 420), Player("p4", "Dash", 300)), 0, 0));
            // Options index 0 is the button these tests use to open the leaderboard.
            menu.PressOptions(0);
            Run(0.1f);
            LeaderboardManager board = menu.leaderboardManager;

            board.SelectLeaderboard(true);
            Run(0.1f);

            Assert.NotNull(Sent("GETLEADERBOARDTODAY"));
            // A "..." row follows the listed players, so the sixth row is that marker.
            Assert.Equal(new[] { "Ace", "Bolt", "Cole", "Tanker", "Dash", "..." }, board.LeaderboardItems.Take(6).Select(row => row.DisplayName.text));
            Assert.Equal("900", board.LeaderboardItems[0].Score.text);
            // For today's board the player's place comes from his position in the list, 4th, not
            // from the rank field, which is 0.
            Assert.Equal("4", board.leaderboardIsMine.IDInRank.text);
            Assert.Equal("20 " + LocalizationText.GetText("dailyChampions"), board.todayTitle_txt.text);
            Assert.Equal("500", board.rewardItemControllers[0].amountTxts[0].text);
            Assert.Contains("10H 13M", board.endtimeLeaderboard.text);
            LeaderboardProgress progress = LeaderboardProgress.instance;
            Assert.Equal("#4", progress.placeTxt.text);
            Assert.Equal("#3", progress.nextPlaceTxt.text);
            // The score needed for the next place is one more than that place's score minus the
            // player's: Cole's 500 minus 420 gives 80, plus one is +81.
            Assert.Equal("+81", progress.scoreNeedTxt.text);
            Assert.False(menu.panelLoading.activeSelf);

            Answer("LogEventRequest.GETUSERINFO", UserInfo("p1", "Ace", 900));
            board.LeaderboardItems[0].btnInfomationPlayer.onClick.Invoke();
            Run(0.1f);
            // Pressing a board row's info button opens that player's profile through GETUSERINFO.
            Assert.Equal("Ace", menu.otherProfileController.displayNameTxt.text);
        }

        [Fact]
        public void ThisWeeksBoardShowsThePlayersRankAndTheDaysLeft()
        {
            MainMenu menu = StartLinkedGame();
            Answer("LogEventRequest.GETLEADERBOARDWEEKLY", Board(List(Player("p1", "Ace", 9000), Player("p2", "Bolt", 7000)), 7, 1234));

            menu.PressOptions(0);
            Run(0.1f);

            LeaderboardManager board = menu.leaderboardManager;
            Assert.NotNull(Sent("GETLEADERBOARDWEEKLY"));
            Assert.Equal(new[] { "Ace", "Bolt", "..." }, board.LeaderboardItems.Take(3).Select(row => row.DisplayName.text));
            // On the weekly board the rank and score come from the answer's rank and score fields,
            // 7 and "1,234".
            Assert.Equal("7", board.leaderboardIsMine.IDInRank.text);
            Assert.Equal("1,234", board.leaderboardIsMine.Score.text);
            Assert.Equal("3,000", board.rewardItemControllers[0].amountTxts[0].text);
            Assert.Contains("02D 18H 13M", board.endtimeLeaderboard.text);
            // The today-progress view is hidden on the weekly board.
            Assert.False(board.processToday.gameObject.activeSelf);
        }

        [Fact]
        public void AnUnrankedPlayerIsShownBelowTheBoardAtARandomPlace()
        {
            MainMenu menu = StartLinkedGame();
            Answer("LogEventRequest.GETLEADERBOARDWEEKLY", Board(List(Player("p1", "Ace", 9000)), -1, 0));

            menu.PressOptions(0);
            Run(0.1f);

            int place = int.Parse(menu.leaderboardManager.leaderboardIsMine.IDInRank.text);
            // A rank of -1 means unranked, and the player is shown at a random place from 21 to
            // 499.
            Assert.InRange(place, 21, 499);
        }

        [Fact]
        public void TodaysBoardWithoutThePlayerShowsHimUnrankedNotAtHisWeeklyRank()
        {
            MainMenu menu = StartLinkedGame();
            Answer("LogEventRequest.GETLEADERBOARDWEEKLY", Board(List(Player("p1", "Ace", 9000)), 7, 1234));
            Answer("LogEventRequest.GETLEADERBOARDTODAY", Board(List(Player("p1", "Ace", 900)), 0, 0));
            menu.PressOptions(0);
            Run(0.1f);
            LeaderboardItem mine = menu.leaderboardManager.leaderboardIsMine;
            Assert.Equal("7", mine.IDInRank.text);

            menu.leaderboardManager.SelectLeaderboard(true);
            Run(0.1f);

            // Switching to today's board replaces the weekly 7 with an unranked random place and a
            // score of 0 when the player is not in today's list.
            Assert.InRange(int.Parse(mine.IDInRank.text), 21, 499);
            Assert.Equal("0", mine.Score.text);
        }

        [Fact]
        public void ABoardRowShowsTheLevelThePlayersEXPHasReached()
        {
            MainMenu menu = StartLinkedGame();
            // Only the first row's EXP is changed to 299, and that row must show level 5.
            Answer("LogEventRequest.GETLEADERBOARDWEEKLY", Board(List(Player("p1", "Ace", 9000).Replace("\"EXP\":300", "\"EXP\":299")), 7, 1234));

            menu.PressOptions(0);
            Run(0.1f);

            Assert.Equal("5", menu.leaderboardManager.LeaderboardItems[0].Level.text);
        }

        [Fact]
        public void FriendsAreRankedHereAndCountryAndWorldBoardsComeFromTheServer()
        {
            MainMenu menu = StartLinkedGame();
            // The friends board is built locally from the social data with the player himself
            // included, sorted by score: Rocky 1000, the player, Rose 100, so the player is 2nd.
            PushSocial(List(Player("p1", "Rocky", 1000), Player("p2", "Rose", 100)));
            TotalLeaderboardManager total = menu.totalLeaderboardManager;

            total.PressOpenLeaderboard();
            Assert.True(total.gameObject.activeSelf);
            Assert.Equal(new[] { "Rocky", "Tanker", "Rose", "..." }, total.leaderboardItems.Take(4).Select(row => row.DisplayName.text));
            Assert.Equal("2", total.leaderboardIsMine.IDInRank.text);

            // The answer echoes the requested TYPE into the champion's name, which shows which
            // board each button asked for.
            Answer("LogEventRequest.GETTOTALLEADERBOARD", request => Board(List(Player("w1", request.GetString("TYPE") + " champ", 5000)), 15, 0));
            total.PressBtn(1);
            Run(0.1f);
            Assert.Equal("COUNTRY", Sent("GETTOTALLEADERBOARD").GetString("TYPE"));
            Assert.Equal(20, Sent("GETTOTALLEADERBOARD").GetInt("COUNT"));
            Assert.Equal(0, Sent("GETTOTALLEADERBOARD").GetInt("OFFSET"));
            Assert.Equal("COUNTRY champ", total.leaderboardItems[0].DisplayName.text);
            Assert.Equal("15", total.leaderboardIsMine.IDInRank.text);
            // Button 1 asks for COUNTRY, button 2 for WORLD, 20 rows from offset 0, and the
            // selected button is disabled.
            Assert.False(total.pressBtns[1].interactable);

            total.PressBtn(2);
            Run(0.1f);
            Assert.Equal("WORLD champ", total.leaderboardItems[0].DisplayName.text);
            Assert.Equal("...", total.leaderboardItems[1].DisplayName.text);
        }

        [Fact]
        public void TheDailyChampionClaimsHisReward()
        {
            // A RewardDaily object in the login makes the menu show the daily champion result on
            // start.
            ChangeLogin(login => login["scriptData"]["RewardDaily"] = System.Text.Json.Nodes.JsonNode.Parse("{\"Position\":1,\"rank\":\"E4\",\"reward\":\"200|5\"}"));
            MainMenu menu = StartGame();
            Answer("LogEventRequest.CHECKAWARDDAILY", "{\"scriptData\":{\"coin\":1700,\"gem\":65}}");

            menu.dailyChampionResultManager.PressOK();
            Run(0.1f);

            Assert.NotNull(Sent("CHECKAWARDDAILY"));
            Assert.Equal("1,700", menu.myCoin_txt.text);
            Assert.Equal("65", menu.myGem_txt.text);
            // Claiming stores the reward's rank under the "oldRank" preference and shows the coin
            // and gem totals the answer returns.
            Assert.Equal("E4", PlayerPrefs.GetString("oldRank"));
            Assert.False(menu.dailyChampionResultManager.gameObject.activeSelf);
            Assert.False(menu.panelLoading.activeSelf);
        }

        [Fact]
        public void TheTodayRankShowsItsRiseAndFallSinceTheMenuShowedItLast()
        {
            MainMenu menu = StartGame();
            // On the first start the arrow beside the today rank is hidden.
            Assert.False(menu.notifyTodayTxt.transform.GetChild(0).gameObject.activeSelf);

            // Ranks are compared with the one the menu showed before: 9 after the first start is a
            // rise and shows green, then 15 after 9 is a fall and shows red.
            Assert.Equal(Color.green, RankArrowAfterLogin(9).color);
            Assert.Equal(Color.red, RankArrowAfterLogin(15).color);
        }

        // The menu loaded again (its retry button) with the login giving this today-rank: the
        // arrow by the rank.
        static Image RankArrowAfterLogin(int todayRank)
        {
            // The current menu is kept so the wait below can tell the reloaded menu from it.
            MainMenu menu = MainMenu.instand;
            ChangeLogin(login => login["scriptData"]["player"]["todayRank"] = todayRank);
            menu.PressRetryMainMenu();
            // The reload is done once a new menu exists and its loading bar is hidden, allowing up
            // to 30 seconds.
            RunUntil(() => MainMenu.instand != menu && MainMenu.instand != null && !MainMenu.instand.loading_bar1.gameObject.activeSelf, 30f);
            Assert.Equal("#" + todayRank, MainMenu.instand.notifyTodayTxt.text);
            Image arrow = MainMenu.instand.notifyTodayTxt.transform.GetChild(0).GetComponent<Image>();
            Assert.True(arrow.gameObject.activeSelf);
            return arrow;
        }

        static string[] Names(Transform list)
        {
            // Reads the names of the invite rows under a list, in child order.
            return list.GetComponentsInChildren<FriendItem>().Select(row => row.name_txt.text).ToArray();
        }

        [Fact]
        public void InvitingFacebookFriendsLinksFacebookThenInvitesAPageAtATime()
        {
            MainMenu menu = StartGame();
            SociaManager social = OpenSocial(menu);
            // Without a linked Facebook account the social panel opens on the Facebook panel.
            Assert.True(social.FBPanelTransform.gameObject.activeSelf);
            Answer("FacebookConnectRequest", "{\"userId\":\"" + Me + "\",\"scriptData\":{\"FBID\":\"100000000000001\"}}");
            Answer("LogEventRequest.INVITEFBFRIEND", "{}");

            // The first GetInvite links the account through FacebookConnectRequest; once FBID is
            // set the friend panel shows, and a second call opens the invite popup.
            social.GetInvite();
            RunUntil(() => GameSparksManager.Instance.applicationUser.FBID != null, 1f);
            Assert.True(social.friendPanelTransform.gameObject.activeSelf);
            social.GetInvite();
            Run(0.1f);
            string[] firstPage = Names(social.ScrollInvite);
            // The popup shows one page of 50 friends.
            Assert.Equal(50, firstPage.Length);
            Assert.Equal("Anna Nguyen", firstPage[0]);

            social.PressInvite();
            Run(0.1f);

            GSData sent = Sent("INVITEFBFRIEND");
            Assert.Equal(Me, sent.GetString("MYUSERID"));
            // FRIENDLISTS carries the invited friends by name, and each name of the page must be
            // in it.
            string invited = sent.GetGSData("FRIENDLISTS").JSON;
            Assert.All(firstPage, name => Assert.Contains("\"" + name + "\"", invited));
            Assert.Equal(new[] { "Umar Smith", "Vera Muller" }, Names(social.SCrollInviteMain).Take(2));
            // After the page is invited the main invite list shows the remaining ten friends.
            Assert.Equal(10, Names(social.SCrollInviteMain).Length);

            // One friend of the page, invited alone.
            FriendItem row = social.SCrollInviteMain.GetComponentsInChildren<FriendItem>()[0];
            row.PressInvite();
            Run(0.1f);
            Assert.Contains("\"Umar Smith\"", Sent("INVITEFBFRIEND").GetGSData("FRIENDLISTS").JSON);
            // A friend invited alone is taken out of fbIDArray and the list shrinks from 10 rows
            // to 9.
            Assert.DoesNotContain("AVkInvite0051", social.fbIDArray);
            Assert.Equal(9, Names(social.SCrollInviteMain).Length);
        }

        // The player links his Facebook account from the social panel, which then lists his friends to invite.
        static SociaManager LinkFacebook(MainMenu menu)
        {
            // Links the account and lets the invite list fill, without opening the invite popup.
            SociaManager social = OpenSocial(menu);
            Answer("FacebookConnectRequest", "{\"userId\":\"" + Me + "\",\"scriptData\":{\"FBID\":\"100000000000001\"}}");
            Answer("LogEventRequest.INVITEFBFRIEND", "{}");
            social.GetInvite();
            RunUntil(() => GameSparksManager.Instance.applicationUser.FBID != null, 1f);
            Run(0.1f);
            return social;
        }

        [Fact]
        public void UncheckedFriendsAreLeftOutOfTheInvite()
        {
            SociaManager social = LinkFacebook(StartGame());
            // PressCheckAll turns every check off here, so no box is shown and fbIDArray is empty.
            social.PressCheckAll();
            Assert.All(social.SCrollInviteMain.GetComponentsInChildren<FriendItem>(), row => Assert.False(row.boxCheck_img.enabled));
            Assert.Empty(social.fbIDArray);

            // In the invite popup: one friend unchecked, another unchecked and checked again.
            social.GetInvite();
            Run(0.1f);
            FriendItem[] rows = social.ScrollInvite.GetComponentsInChildren<FriendItem>();
            // ReCheck toggles a row: row 0 ends unchecked and row 1, toggled twice, ends checked.
            rows[0].ReCheck();
            rows[1].ReCheck();
            rows[1].ReCheck();
            social.PressInvite();
            Run(0.1f);

            string invited = Sent("INVITEFBFRIEND").GetGSData("FRIENDLISTS").JSON;
            Assert.DoesNotContain("\"" + rows[0].name_txt.text + "\"", invited);
            Assert.Contains("\"" + rows[1].name_txt.text + "\"", invited);
            // The invite list carries names, so the checked row's fbid must not appear in it.
            Assert.DoesNotContain(rows[1].fbid, invited);
        }

        [Fact]
        public void ACancelledInviteLeavesTheFriendInTheList()
        {
            SociaManager social = LinkFacebook(StartGame());
            FriendItem row = social.SCrollInviteMain.GetComponentsInChildren<FriendItem>()[0];
            // With dialogs cancelled the invite is not sent, and the friend keeps his place in
            // fbIDArray and the list.
            FacebookStandIn.CancelDialogs = true;

            row.PressInvite();
            Run(0.1f);

            Assert.Null(Sent("INVITEFBFRIEND"));
            Assert.Contains(row.fbid, social.fbIDArray);
            Assert.Equal(30, Names(social.SCrollInviteMain).Length);
        }

        [Fact]
        public void TheFriendsToInviteAreListedAgainWhenTheMenuReloads()
        {
            MainMenu menu = StartGame();
            LinkFacebook(menu);

            // After a reload the invite list fills again on opening social, with the same 30
            // friends.
            menu.PressRetryMainMenu();
            RunUntil(() => MainMenu.instand != menu && MainMenu.instand != null && !MainMenu.instand.loading_bar1.gameObject.activeSelf, 30f);
            SociaManager social = OpenSocial(MainMenu.instand);
            Run(0.1f);

            Assert.Equal(30, Names(social.SCrollInviteMain).Length);
        }

        [Fact]
        public void AcceptingAnInvitationJoinsTheHostsRoom()
        {
            MainMenu menu = StartLinkedGame();
            RoomOptions options = new RoomOptions();
            options.MaxPlayers = 8;
            options.CustomRoomProperties = new Hashtable();
            options.CustomRoomProperties["roomName"] = "Battle with me";
            options.CustomRoomProperties["roomPass"] = "";
            options.CustomRoomProperties["mapID"] = (byte)2;
            options.CustomRoomProperties["isStartRoom"] = false;
            options.CustomRoomProperties["isCloseRoom"] = false;
            // The host room is reported under the name HOST|4321, matching the invite's roomID
            // 4321.
            PhotonStandIn.PlayerOnline("p9", "HOST|4321", options);

            // Substring(1) merges the room fields and the host's player fields into one INVITE
            // object.
            Push("INVITE", "{\"roomID\":\"4321\",\"mapID\":2," + Player("p9", "Kai", 1600).Substring(1));
            PopupInviteGoToRoom invitation = menu.popupInviteGoToRoom;
            Assert.True(invitation.gameObject.activeSelf);
            Assert.Equal("Kai", invitation.ownerDisplayNameInviteTxt.text);
            Assert.Equal("4321", invitation.roomIDInviteTxt.text);
            Assert.Equal("1,600", invitation.scoreInviteTxt.text);

            // Accepting joins the host's room, closes the popup and opens the waiting room with
            // the room's roomName property as its title.
            invitation.inviteGotoRoomBtn.onClick.Invoke();
            Run(0.1f);

            Assert.Equal("HOST|4321", PhotonNetwork.room.Name);
            Assert.False(invitation.gameObject.activeSelf);
            Assert.True(menu.hostGameManager.waitRoom.gameObject.activeSelf);
            Assert.Equal("Battle with me", menu.hostGameManager.roomNameTxt.text);
        }
        [Fact]
        public void InvitingAPlayerSendsHimTheRoomOnce()
        {
            MainMenu menu = StartLinkedGame();
            HostGameManager host = menu.hostGameManager;
            menu.OpenHostGame();
            // The room is created first because the invite sends its id and map.
            PhotonNetworkMainMenu.Instance.CreateHostRoom("Battle with me", "", 8, 2);
            Run(0.1f);
            Answer("LogEventRequest.GETALLPLAYERINLOBBY", "{\"scriptData\":{\"players\":" + List(Player("p1", "Rocky", 400), Player("p2", "Rose", 900)) + "}}");

            host.PressInvitePlayerGotoRoom();
            Run(0.1f);

            Assert.Equal("eu", Sent("GETALLPLAYERINLOBBY").GetString("REGION"));
            Assert.Equal(10, Sent("GETALLPLAYERINLOBBY").GetInt("COUNT"));
            Assert.True(host.popupInvite.gameObject.activeSelf);
            Assert.Equal(new[] { "Rocky", "Rose" }, host.playerInviteItemList.Take(2).Select(row => row.displayNameTxt.text));
            // The invite list has more rows than players, so the third row stays hidden with two
            // players.
            Assert.False(host.playerInviteItemList[2].gameObject.activeSelf);
            Answer("LogEventRequest.INVITEGOTOROOM", "{}");

            host.playerInviteItemList[1].inviteBtn.onClick.Invoke();
            Run(0.1f);

            GSData sent = Sent("INVITEGOTOROOM");
            Assert.Equal("p2", sent.GetString("ID"));
            // MAPID is sent as text, "2" for the map given when the room was created, and ROOMID
            // is the room name without its HOST| prefix.
            Assert.Equal("2", sent.GetString("MAPID"));
            Assert.Equal(PhotonNetwork.room.Name, "HOST|" + sent.GetString("ROOMID"));
            // After one invite the player's invite button is disabled, so he is sent the room only
            // once.
            Assert.False(host.playerInviteItemList[1].inviteBtn.interactable);
        }
    }
}
