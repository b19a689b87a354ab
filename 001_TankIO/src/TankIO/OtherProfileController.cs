/*
 * Fills another player's profile panel from a UserInfomation and drives its friend and join-game
 * buttons. Assigning Item runs OnChangeItem, which writes the localized labels and stats. It then
 * picks the friend button's colour, text and click action by checking, in order, whether the
 * player is the user, a friend, an outgoing request or an incoming request, using lists held by
 * GameSparksManager. PlayTogether asks Photon for the player's status, and OnUpdatedFriendList
 * reads the answer and either joins that player's room or shows an error popup. Update keeps the
 * avatar sprite in step with the item every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class OtherProfileController : MonoBehaviour
    {
        /// <summary>
        /// Green and red for the online label. The same RGB values are repeated inline for the
        /// friend button's accept/add and unfriend/cancel states.
        /// </summary>
        private static Color32 colorOnline = new Color32(128, 223, 24, 255);
        private static Color32 colorOffline = new Color32(143, 14, 21, 255);

        public Text displayNameTxt;

        public Image avatarImg;

        public Text scoreTxt;

        public Text levelTxt;
        
        public Text onlineText;

        public Image vip_spr;

        public Text profileBattle;
        public Text profileRankNo1;
        public Text profileGalaxyStone;
        public Text profileDestroy;
        public Text profileBestStreak;       
        public Text otherProfileArena;
        public Image otherProfileArenaImg;
        private UserInfomation item;
        public Button addfriendBtn;
        public Transform popupUnfriend;
        public Button unfriendYes;
        


        /// <summary>
        /// The setter refreshes the panel on every assignment, even of the same object, and
        /// assigning null hides the panel.
        /// </summary>
        public UserInfomation Item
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
        
        /// <summary>
        /// Listeners are cleared first, so opening the popup repeatedly still sends a single
        /// UnFriend on confirm. The lambda reads the item field at click time, not when it is
        /// added.
        /// </summary>
        private void PopupUnfriend()
        {
            unfriendYes.onClick.RemoveAllListeners();
             unfriendYes.onClick.AddListener(() =>
            {
                GameSparksManager.Instance.UnFriend(item, 2);
            });
            popupUnfriend.gameObject.SetActive(true);
        }

        /// <summary>
        /// Grey, used for the Full state when an incoming request cannot be accepted.
        /// </summary>
        static private Color32 colorNau = new Color32(137, 137, 137, 255);


        /// <summary>
        /// Strings are looked up on every refresh, so the current language is used.
        /// </summary>
        void OnChangeItem()
        {
            string battle = LocalizationText.GetText("battle");
            string rankNo1 = LocalizationText.GetText("rankNo1");
            string galaxyStone = LocalizationText.GetText("galaxyStone");
            string destroy = LocalizationText.GetText("destroy");
            string arena = LocalizationText.GetText("arena");
            string bestStreak = LocalizationText.GetText("bestStreak");
            string unfriend = LocalizationText.GetText("unfriend");
            string accept = LocalizationText.GetText("accept");
            string full = LocalizationText.GetText("full");
            string none = LocalizationText.GetText("none");
            string cancelRequest = LocalizationText.GetText("cancelRequest");
            string addFriend = LocalizationText.GetText("addFriend");
            // The title is set before the null check, so it is refreshed even when the panel is
            // about to be hidden.
            transform.FindChild("Board").FindChild("title_name").GetComponent<Text>().text = LocalizationText.GetText("playerProfile");
            if (item == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                levelTxt.text = item.Level.ToString();
                displayNameTxt.text = item.DisplayName;
                // Any nonzero vip value shows the badge with the fixed text "VIP".
                if (item.vip != 0)
                {
                    vip_spr.gameObject.SetActive(true);
                    vip_spr.transform.GetChild(0).GetComponent<Text>().text = "VIP";
                }
                else
                {
                    vip_spr.gameObject.SetActive(false);
                }
                // "#,##0" groups thousands and drops decimals, so 12345 shows as "12,345", with
                // the separator taken from the current culture.
                scoreTxt.text = item.Score.ToString("#,##0");
                avatarImg.sprite = item.avatarSpr;


                // Only the number is wrapped in a rich-text colour tag; the localized label keeps
                // the Text's own colour.
                profileBattle.text = battle + ": <color=#48c0e7>" + item.battle.ToString("#,##0") + "</color>";
                profileRankNo1.text = rankNo1 + ": <color=#48c0e7>" + item.rankno1.ToString("#,##0") + "</color>";
                profileGalaxyStone.text = galaxyStone + ": <color=#48c0e7>" + item.galaxystone.ToString("#,##0") + "</color>";
                profileDestroy.text = destroy + ": <color=#48c0e7>" + item.destroy.ToString("#,##0") + "</color>";

                
                // One arena index, derived from the score, picks both the sprite and the name.
                // Both arrays must therefore cover every index GetArenaIDByScore can return.
                int arenaId = GameSparksManager.Instance.GetArenaIDByScore(item.Score);
                otherProfileArenaImg.sprite = GameSparksManager.Instance.configGame.arenaSprite[arenaId];
                otherProfileArena.text = arena + " " + arenaId + ":\n<color=#48c0e7>" + GameSparksManager.Instance.configGame.arenaName[arenaId] + " </color>";
                if (item.isOnline)
                {
                    onlineText.text = LocalizationText.GetText("online");
                    onlineText.color = colorOnline;
                }
                else
                {
                    onlineText.text = LocalizationText.GetText("offline");
                    onlineText.color = colorOffline;
                }
                // A streak of 0 or 1 shows "none". A streak below the array length maps to
                // combostr2[streak - 1], and longer streaks use the last entry. With a length of
                // 5, streak 3 shows entry 2 and streak 9 shows entry 4.
                if (item.beststreak <= 1)
                {
                    profileBestStreak.text = bestStreak + ": <color=#48c0e7>" + none + "</color>";
                }
                else if (item.beststreak < UIGame.combostr2.Length)
                {
                    profileBestStreak.text = bestStreak + ": <color=#48c0e7>" + UIGame.combostr2[item.beststreak - 1] + "</color>";
                }
                else
                {
                    profileBestStreak.text = bestStreak + ": <color=#48c0e7>" + UIGame.combostr2[UIGame.combostr2.Length - 1] + "</color>";
                }
                // The loading panel is closed only after a non-null item has been drawn.
                MainMenu.instand.panelLoading.SetActive(false);
                gameObject.SetActive(true);


                // The user's own profile gets no friend button.
                if(Item.UID == GameSparksManager.Instance.applicationUser.userID ) {
                  addfriendBtn.gameObject.SetActive(false);
                  }else{
                bool haveAdded = false;
                // A matching friend also gets isOnline copied from this profile, so the friend
                // list holds the fresher status. candel decides whether an Unfriend button, which
                // goes through the confirm popup, is offered or the button is hidden.
                foreach (var friend in GameSparksManager.Instance.myListFriends)
                    {
                        if (friend.UID == Item.UID )
                        {
                            haveAdded = true;
                            friend.isOnline = Item.isOnline;
                            if(friend.candel){
                            addfriendBtn.gameObject.SetActive(true);
                            addfriendBtn.image.color =  new Color32(143, 14, 21, 255);
                            addfriendBtn.GetComponentInChildren<Text>().text = unfriend;
                            addfriendBtn.onClick.RemoveAllListeners();
                            addfriendBtn.onClick.AddListener(() =>
                            {
                               PopupUnfriend();
                            });
                            }
                            else{
                                addfriendBtn.gameObject.SetActive(false);
                                }
                            break;
                        }
                    }
                    // When the player is not a friend, the button is shown and the checks fall
                    // through to outgoing requests, then incoming ones, then a plain add.
                    if (haveAdded == false)
                    {
                        
                        addfriendBtn.gameObject.SetActive(true);
                        bool haveRequested = false;
                        // A match in myListFriendsNotok turns the button into Cancel Request,
                        // which sends the same UnFriend call used for unfriending. The loop keeps
                        // scanning after a match.
                        foreach (var requested in GameSparksManager.Instance.myListFriendsNotok)
                        {
                            if (requested.UID == Item.UID)
                            {
                                haveRequested = true;
                                addfriendBtn.image.color = new Color32(143, 14, 21, 255);
                                addfriendBtn.GetComponentInChildren<Text>().text = cancelRequest;
                                addfriendBtn.onClick.RemoveAllListeners();
                                addfriendBtn.onClick.AddListener(() =>
                                {
                                    GameSparksManager.Instance.UnFriend(item, 2);
                                });
                            }
                        }
                        // Incoming requests in myListFriendsNotaccept are checked only when no
                        // outgoing request matched.
                        if(haveRequested==false){
                             addfriendBtn.gameObject.SetActive(true);
                            bool haveAccepted = false;
                            foreach (var pending in GameSparksManager.Instance.myListFriendsNotaccept)
                            {
                                if (pending.UID == Item.UID)
                                {
                                    haveAccepted = true;
                                    // The friend limit is 10 plus 5 per VIP level. At vip 2 the
                                    // cap is 20, so a count of 19 still allows accepting and a
                                    // count of 20 shows Full.
                                    if (GameSparksManager.Instance.friendCount < 10+GameSparksManager.Instance.applicationUser.vip*5)
                                    {
                                        addfriendBtn.image.color = new Color32(128, 223, 24, 255);
                                        addfriendBtn.GetComponentInChildren<Text>().text = accept;
                                        pending.isOnline = Item.isOnline;
                                        addfriendBtn.onClick.RemoveAllListeners();
                                        addfriendBtn.onClick.AddListener(() =>
                                        {

                                            GameSparksManager.Instance.AcceptFriends(item, 2);
                                        });
                                    }
                                    else
                                    {
                                        // At the limit the button reads Full, but clicking it
                                        // sends UnFriend for the pending request.
                                        addfriendBtn.image.color = colorNau;
                                        addfriendBtn.GetComponentInChildren<Text>().text = full;
                                        addfriendBtn.onClick.RemoveAllListeners();
                                        addfriendBtn.onClick.AddListener(() =>
                                        {

                                            GameSparksManager.Instance.UnFriend(item, 2);
                                        });
                                    }
                                }
                            }
                            // With no relation at all, the button offers Add Friend under the same
                            // limit, or becomes a grey Full button whose click does nothing.
                            if (haveAccepted == false)
                            {
                                if (GameSparksManager.Instance.friendCount < 10+GameSparksManager.Instance.applicationUser.vip*5)
                                {
                                    addfriendBtn.image.color = new Color32(128, 223, 24, 255);
                                    addfriendBtn.GetComponentInChildren<Text>().text = addFriend;
                                    addfriendBtn.onClick.RemoveAllListeners();
                                    addfriendBtn.onClick.AddListener(() =>
                                    {
                                        GameSparksManager.Instance.AddFriend(item, 2);

                                    });
                                }
                                else
                                {
                                    addfriendBtn.image.color = new Color32(137, 137, 137, 255);
                                    addfriendBtn.GetComponentInChildren<Text>().text = full;
                                    addfriendBtn.onClick.RemoveAllListeners();
                                    addfriendBtn.onClick.AddListener(() =>
                                    {
                                    });
                                }
                            }
                        }
                    }
               }
            }
        }

        /// <summary>
        /// The sprite is re-applied every frame so that an avatar assigned to the item after the
        /// panel opened still appears.
        /// </summary>
        void Update()
        {
            if (item == null)
            {
                return;
            }
            avatarImg.sprite = item.avatarSpr;
        }
       
        /// <summary>
        /// Works only from the lobby. It shows the loading panel and asks Photon about this single
        /// player; OnUpdatedFriendList reads the reply from PhotonNetwork.Friends and hides the
        /// loading panel.
        /// </summary>
        public void PlayTogether()
        {            
            if (PhotonNetwork.insideLobby)
            {
                MainMenu.instand.panelLoading.gameObject.SetActive(true);
                PhotonNetwork.FindFriends(new string[] { item.UID });
            }
        }
        /// <summary>
        /// Walks PhotonNetwork.Friends for the entry named with the item's UID and stops at the
        /// first match. If nothing matches, only the loading panel is closed and no popup appears.
        /// </summary>
        public void OnUpdatedFriendList()
        {
            Debug.Log("AHIHI");
            string error = LocalizationText.GetText("error");
            string ok = LocalizationText.GetText("ok");
            string errorMessage = LocalizationText.GetText("haveAnError");
            string roomFull = LocalizationText.GetText("roomFull");
            string playerNotInRandomRoom = LocalizationText.GetText("playerNotInRandomRoom");
            string playerNotInRoom = LocalizationText.GetText("playerNotInRoom");
            string playerNotOnlineInServer = LocalizationText.GetText("playerNotOnlineInServer");
            List<FriendInfo> friendData = PhotonNetwork.Friends;
            MainMenu.instand.panelLoading.gameObject.SetActive(false);
            foreach (var friend in friendData)
            {
                // Failures are checked from the outside in: not online, not in a room, room not a
                // random match, room list unavailable, room full.
                if (friend.Name == this.item.UID)
                {
                    if (friend.IsOnline)
                    {
                        if (friend.IsInRoom)
                        {
                            // Only a room whose name has "RANDOM" as its first '|'-separated part
                            // can be joined this way.
                            string[] roomCheck = friend.Room.Split('|');
                            if (roomCheck[0] == "RANDOM")
                            {
                                RoomInfo[] Rooms = PhotonNetwork.GetRoomList();
                                if (Rooms == null)
                                {
                                    PhotonNetworkMainMenu.Instance.PopupError(error, errorMessage, ok);
                                }
                                else
                                {
                                    bool roomFind = false;
                                    foreach (var room in Rooms)
                                    {
                                        if (room.Name == friend.Room)
                                        {
                                            // IDAIPlayer holds AI ids separated by '|', and those
                                            // AI count toward capacity. With "a|b" and 3 players
                                            // the count is 5, so a room with MaxPlayers 6 is
                                            // joined and one with MaxPlayers 5 is reported full.
                                            string aiInRoom = (string)room.CustomProperties["IDAIPlayer"];

                                            if (!string.IsNullOrEmpty(aiInRoom))
                                            {
                                                int count = aiInRoom.Split('|').Length + room.PlayerCount;
                                                
                                                if (count < room.MaxPlayers)
                                                {
                                                    roomFind = true;
                                                    PhotonNetwork.JoinRoom(friend.Room);
                                                }
                                            }
                                            else {
                                                // Without an AI entry, only real players are
                                                // counted.
                                                if (room.PlayerCount < room.MaxPlayers)
                                                {
                                                    roomFind = true;
                                                    PhotonNetwork.JoinRoom(friend.Room);
                                                }
                                            }
                                            // The search stops at the first room with the friend's
                                            // room name, whether or not that room had space.
                                            break;
                                        }
                                    }
                                    // Reached when the room is missing from the list or has no
                                    // free slot; both cases show the room-full message.
                                    if(roomFind == false)
                                    {
                                        PhotonNetworkMainMenu.Instance.PopupError(error, roomFull, ok);
                                    }
                                }
                            }
                            else
                            {
                                PhotonNetworkMainMenu.Instance.PopupError(error, playerNotInRandomRoom, ok);
                            }
                        }
                        else
                        {
                            PhotonNetworkMainMenu.Instance.PopupError(error, playerNotInRoom, ok);
                        }
                    }
                    else
                    {
                        PhotonNetworkMainMenu.Instance.PopupError(error, playerNotOnlineInServer, ok);
                    }
                    return;
                }
            }
        }
    }
}
