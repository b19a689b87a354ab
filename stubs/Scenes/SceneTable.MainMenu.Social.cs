// Part of the scene table: the social panels of the "MainMenu" scene: friends, player search,
// friend requests, gifts, Facebook invites, the regional chat, the leaderboards, another player's
// profile and an invitation to a room. The rows the panels copy are prefabs (assets) of their own.
using System;
using System.Collections.Generic;
using TankIO;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static partial class SceneTable
    {
        static partial void BuildMenuSocial(MainMenu menu, GameObject popups)
        {
            BuildSocial(menu);
            BuildChat(menu);
            BuildLeaderboards(menu, popups);

            // Another player's profile: its title under Board; the VIP badge's child 0 and the
            // friend button's label; the unfriend confirm.
            OtherProfileController profile = Inactive(Comp<OtherProfileController>("OtherProfile", popups.transform));
            menu.otherProfileController = profile;
            Comp<Text>("title_name", UI("Board", profile.transform).transform);
            profile.vip_spr = Comp<Image>("Vip", profile.transform);
            Comp<Text>("Label", profile.vip_spr.transform);
            profile.addfriendBtn = Comp<Button>("AddFriend", profile.transform);
            Comp<Text>("Label", profile.addfriendBtn.transform);
            profile.popupUnfriend = Inactive(Comp<RectTransform>("Unfriend", profile.transform));
            profile.unfriendYes = Comp<Button>("Yes", profile.popupUnfriend);

            // The host screen's invitation popup: the players of the lobby to invite, each row's
            // invite button with its label under child 0.
            HostGameManager host = menu.hostGameManager;
            host.popupInvite = Inactive(Comp<RectTransform>("PopupInvite", host.transform));
            host.playerInviteItemList = new List<InvitePlayerItem>();
            for (int i = 0; i < 10; i++)
            {
                InvitePlayerItem row = Comp<InvitePlayerItem>("Player" + i, host.popupInvite);
                row.inviteBtn = Comp<Button>("Invite", row.transform);
                Comp<Text>("Label", row.inviteBtn.transform);
                host.playerInviteItemList.Add(row);
            }

            // A friend's invitation to his room.
            menu.popupInviteGoToRoom = Inactive(Comp<PopupInviteGoToRoom>("InviteToRoom", popups.transform));

            // The friend toast (request sent, new friend, full lists).
            Image toast = Inactive(Comp<Image>("FriendToast", popups.transform));
            menu.addFriendImg = new Image[] { toast };
            menu.addFriendText = new Text[] { Comp<Text>("Message", toast.transform) };
        }

        static void BuildSocial(MainMenu menu)
        {
            SociaManager social = Inactive(Comp<SociaManager>("Social", menu.transform));
            menu.socialManager = social;
            social.inviteStr = "Come and play Tank Raid with me!";

            // The unread counts: each badge is its text's parent. The whole count sits on the
            // menu's social button, the friend and gift counts on the panel's tabs.
            social.tapClickTransform = UI("Tabs", social.transform).transform;
            social.notifycationFriend_txt = Badge("FriendBadge", social.tapClickTransform);
            social.notifycationGift_txt = Badge("GiftBadge", social.tapClickTransform);
            social.notifycationAll_txt = Badge("SocialBadge", menu.transform);
            social.fbStatusMenu_obj = new GameObject[2];

            // The friend list: its content's parent is the scroll shown when there are friends.
            FriendManager friends = Comp<FriendManager>("Friends", social.transform);
            social.friendManager = friends;
            social.friendPanelTransform = friends.transform;
            friends.friendInfoGSContent = UI("Content", UI("Scroll", friends.transform).transform).transform;
            friends.friendItemGSGameObject = RowPrefab(() =>
            {
                // Child 0 is coloured by rank; the row is its button.
                FriendItemGS row = UI("FriendRow", null, typeof(FriendItemGS), typeof(Button)).GetComponent<FriendItemGS>();
                Comp<Image>("Background", row.transform);
                row.Avatar = Comp<Image>("Avatar", row.transform);
                row.statePlayer = Comp<Image>("Online", row.transform);
                row.btnPress = row.GetComponent<Button>();
            });

            // The player search.
            social.inputFindName = Comp<InputField>("FindName", social.transform);
            social.playerInfoGSContent = Inactive(Comp<RectTransform>("Found", social.transform));
            social.playerItemGSGameObject = RowPrefab(() =>
            {
                // The row opens the profile; its action button's label says add, cancel, accept.
                PlayerFindItem row = UI("PlayerRow", null, typeof(PlayerFindItem), typeof(Button)).GetComponent<PlayerFindItem>();
                row.mainPress = row.GetComponent<Button>();
                row.DisplayName = Comp<Text>("Name", row.transform);
                row.Level = Comp<Text>("Level", row.transform);
                row.Score = Comp<Text>("Score", row.transform);
                row.Country = Comp<Text>("Country", row.transform);
                row.btnPress = Comp<Button>("Action", row.transform);
                Comp<Text>("Label", row.btnPress.transform);
            });

            // The friend requests. FriendManager's accept button opens this panel through the
            // AcceptItemController it holds, the panel's own; the rows are AcceptItemControllers too.
            NotacceptManager requests = Inactive(Comp<NotacceptManager>("Requests", social.transform));
            social.notacceptManager = requests;
            friends.acceptItemController = requests.gameObject.AddComponent<AcceptItemController>();
            requests.content = UI("Content", requests.transform).transform;
            requests.acceptItem = RowPrefab(() => UI("RequestRow", null, typeof(AcceptItemController)));

            // The gifts: the received list (its content's parent is its scroll) and the friends to
            // send to. A send button's child 0 is its label, child 1 the mark of a friend already gifted.
            GiftSocialManager gifts = Inactive(Comp<GiftSocialManager>("Gifts", social.transform));
            social.giftSocialManager = gifts;
            gifts.giftContent = UI("Content", UI("Scroll", gifts.transform).transform).transform;
            gifts.myGiftItem = RowPrefab(() =>
            {
                // Coin, gem, EXP and energy, each in a cell of its own that a zero hides.
                MyGiftReceiveController row = UI("GiftRow", null, typeof(MyGiftReceiveController)).GetComponent<MyGiftReceiveController>();
                row.amountTxts = new List<Text>();
                foreach (string kind in new string[] { "Coin", "Gem", "EXP", "Energy" })
                {
                    row.amountTxts.Add(Comp<Text>("Amount", UI(kind, row.transform).transform));
                }
            });
            gifts.sendTrans = Inactive(Comp<RectTransform>("Send", gifts.transform));
            gifts.sendContent = UI("Content", gifts.sendTrans).transform;
            gifts.giftSendItem = RowPrefab(() =>
            {
                GiftItemController row = UI("SendRow", null, typeof(GiftItemController)).GetComponent<GiftItemController>();
                row.nameTxt = Comp<Text>("Name", row.transform);
                row.buttonSend = Comp<Button>("Send", row.transform);
                Comp<Text>("Label", row.buttonSend.transform);
                UI("Sent", row.buttonSend.transform);
            });

            // Facebook invites: the invite popup's list and the panel's own list (its content's
            // parent is a scroll), with rows of the friends to invite.
            Transform invite = UI("Invite", social.transform).transform;
            social.ScrollInvite = UI("Content", UI("InviteScroll", invite).transform).transform;
            social.SCrollInviteMain = UI("Content", UI("Scroll", invite, typeof(ScrollRect)).transform).transform;
            social.invite_obj = RowPrefab(() => UI("InviteRow", null, typeof(FriendItem)));
            social.inviteFBmain_obj = RowPrefab(() => UI("InviteRow", null, typeof(FriendItem)));
        }

        // An unread count, "0", in its badge.
        static Text Badge(string name, Transform parent)
        {
            Text count = Comp<Text>("Count", Inactive(Comp<RectTransform>(name, parent)));
            count.text = "0";
            return count;
        }

        static void BuildChat(MainMenu menu)
        {
            ChatManager chat = Comp<ChatManager>("Chat", menu.transform);
            menu.chatManager = chat;
            ServerChatManager server = Comp<ServerChatManager>("ServerChat", chat.transform);
            chat.serverChatManager = server;

            // Child 0 opens the chat and shows the unread count; child 1 is the chat popup, open
            // while active. The messages' content sits in a viewport of a ScrollRect.
            server.openChatBtn = Comp<Button>("OpenChat", server.transform);
            server.notifyTrans = Badge("Unread", server.openChatBtn.transform).transform.parent;
            server.animPopup = Inactive(Comp<Animator>("ChatPopup", server.transform)).gameObject;
            Transform scroll = UI("Scroll", server.animPopup.transform, typeof(ScrollRect)).transform;
            server.content = UI("Content", UI("Viewport", scroll).transform).transform;
            server.chanelNameTxt = Comp<Text>("Channel", server.animPopup.transform);
            server.chatInputText = Comp<InputField>("Input", server.animPopup.transform);
            server.sendChatBtn = Comp<Button>("Send", server.animPopup.transform);
            server.nosendImg = Comp<Image>("Cooldown", server.sendChatBtn.transform);
            // The bubbles: [0] the others' lines, [1] the player's.
            server.sprImg = Art<Sprite>(2);
            server.MessageItemObj = RowPrefab(() => UI("MessageRow", null, typeof(MessageItem)));
        }

        static void BuildLeaderboards(MainMenu menu, GameObject popups)
        {
            // Today's and this week's boards share the menu's first tab (its scroll is the menu's
            // first scroll): 20 rows, the player's row, the three prize tiers (coins|gems|skill
            // cards, as the daily champion reward is written).
            menu.main_panel_List[0] = Inactive(Comp<RectTransform>("LeaderboardTab", menu.transform)).gameObject;
            LeaderboardManager board = Comp<LeaderboardManager>("Leaderboard", menu.main_panel_List[0].transform);
            menu.leaderboardManager = board;
            board.rewardToday3 = "500|20|10";
            board.rewardToday8 = "300|10|5";
            board.rewardToday20 = "100|5|0";
            board.rewardWeek3 = "3000|100|30";
            board.rewardWeek8 = "1500|50|15";
            board.rewardWeek20 = "500|20|5";
            board.rewardItemControllers = new List<RewardItemController>();
            for (int i = 0; i < 3; i++)
            {
                RewardItemController reward = Comp<RewardItemController>("Prize" + i, board.transform);
                reward.amountTxts = new List<Text>();
                foreach (string kind in new string[] { "Coin", "Gem", "SkillCard" })
                {
                    reward.amountTxts.Add(Comp<Text>("Amount", UI(kind, reward.transform).transform));
                }
                board.rewardItemControllers.Add(reward);
            }
            // The tabs: [0] today, [1] this week; the daily title starts with the number of champions.
            board.leadButton = new List<Button>(new Button[2]);
            board.todayTitle_txt = Comp<Text>("TodayTitle", board.transform);
            board.todayTitle_txt.text = "20 Daily Champions";
            // The intro's third parent is the banner, whose child 1 is the board's title.
            Transform banner = UI("Banner", board.transform).transform;
            Comp<Image>("Background", banner);
            Comp<Text>("Title", banner);
            board.contentLeaderboard_txt = Comp<Text>("Text", UI("Scroll", UI("Intro", banner).transform).transform);
            board.LeaderboardItems = new List<LeaderboardItem>();
            Transform rows = UI("Content", board.transform).transform;
            for (int i = 0; i < 20; i++)
            {
                board.LeaderboardItems.Add(LeaderboardRow("Row" + i, rows));
            }
            board.leaderboardIsMine = LeaderboardRow("Mine", board.transform);

            // The all-time board (friends, country, world), a popup.
            TotalLeaderboardManager total = Inactive(Comp<TotalLeaderboardManager>("TotalLeaderboard", popups.transform));
            menu.totalLeaderboardManager = total;
            total.pressBtns = new Button[3];
            total.leaderboardItems = new List<LeaderboardItem>();
            Transform totalRows = UI("Content", total.transform).transform;
            for (int i = 0; i < 20; i++)
            {
                total.leaderboardItems.Add(LeaderboardRow("Row" + i, totalRows));
            }
            total.leaderboardIsMine = LeaderboardRow("Mine", total.transform);
        }

        // A leaderboard row, its own button: under child 0, the rank, the avatar (two levels
        // down, its frame hidden on an empty row), the name, the level and score (each in a frame),
        // at 5 the board's period, and the country.
        static LeaderboardItem LeaderboardRow(string name, Transform parent)
        {
            LeaderboardItem row = UI(name, parent, typeof(LeaderboardItem), typeof(Button)).GetComponent<LeaderboardItem>();
            row.btnInfomationPlayer = row.GetComponent<Button>();
            Transform content = UI("Content", row.transform).transform;
            row.IDInRank = Comp<Text>("Rank", content);
            row.Avatar = Comp<Image>("Avatar", UI("Mask", UI("AvatarFrame", content).transform).transform);
            row.DisplayName = Comp<Text>("Name", content);
            row.Level = Comp<Text>("Level", UI("LevelFrame", content).transform);
            row.Score = Comp<Text>("Score", UI("ScoreFrame", content).transform);
            Comp<Text>("Period", content);
            row.Country = Comp<Text>("Country", content);
            return row;
        }

        // A row prefab that a panel copies: an asset, made and filled as the table makes a prefab.
        // A prefab's one object of a type would fill every field of that type left unset, so a
        // row that makes one text or image names its others.
        static GameObject RowPrefab(Action build)
        {
            return Make(build, true)[0];
        }
    }
}
