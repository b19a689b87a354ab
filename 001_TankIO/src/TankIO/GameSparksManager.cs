/*
 * Keeps one persistent manager that logs the player in to GameSparks, by device or through
 * Facebook. It reads the player record and the game values from the login answer, then talks to
 * the server through LogEventRequest events for purchases, rewards, friends, gifts, energy, boxes,
 * leaderboards and match results. Each answer overwrites fields of applicationUser and redraws
 * whichever MainMenu.instand panels exist; oldApplicationUser holds what the menu last showed, so
 * gains can be animated. Pushed ScriptMessages go to OnScriptMessage, which keeps the friend, gift
 * and chat lists in step. Most requests retry by calling themselves with retryTime one lower;
 * giving up usually stores the error and raises IsDisconnect, which Update turns into the menu's
 * disconnect popup.
 */
using Facebook.Unity;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace TankIO
{
    public partial class GameSparksManager : MonoBehaviour
    {
        /// <summary>
        /// Awake sets both Instance and instance to the surviving manager, and the code here reads
        /// either one: the gift handlers go through instance.myReceiveGift, and OpenBox reads
        /// Instance.applicationUser.
        /// </summary>
        public static GameSparksManager Instance;
        public static GameSparksManager instance;

        // What the game holds in its scene: the config, the version, the avatars.
        public ConfigGame configGame;
        public string appVersion;
        public string copyRight;
        public bool isDeveloper;
        public int tutorialCount;
        /// <summary>
        /// An avatar string "1|n" picks avatarIcon[n], so n must be a valid index of this array.
        /// defaultIcon is shown when the player has no avatar, and it stays until a Facebook
        /// picture has finished loading.
        /// </summary>
        public Sprite[] avatarIcon;
        public Sprite defaultIcon;

        // The logged-in player, and the values the menu showed last (see CheckEarnEffect).
        public ApplicationUser applicationUser;
        /// <summary>
        /// A second record built from the same login data. CheckEarnEffect and CheckEarnEffectEXP
        /// compare applicationUser against it, then copy the values they have shown, so each gain
        /// is animated only once.
        /// </summary>
        public ApplicationUser oldApplicationUser;
        /// <summary>
        /// Chosen at login from the skin ID saved under the IDSKINUSE preference. When no saved ID
        /// matches, it is the first skin of the first child tank of the first main type in
        /// configGame.
        /// </summary>
        public MainTankType.ChildTankType.TankSkin skinUsing;
        public string virtualName;
        public bool connected;
        /// <summary>
        /// Set by whichever login path ran. A successful authentication stores it as the typeLogin
        /// preference, 1 for Facebook and 0 for device.
        /// </summary>
        public static bool isLoginByFacebook;
        /// <summary>
        /// Raised by requests that give up, with the server's error JSON stored in
        /// reasonDisconnect. While it stays set, Update reopens the disconnect popup every frame
        /// the popup is closed and a menu exists. OnAuthentication clears it on a successful login.
        /// </summary>
        public bool IsDisconnect;
        public string reasonDisconnect;
        public string error;

        // Server time in milliseconds, running on from the time the login gave.
        public long currentMilitime;
        /// <summary>
        /// The server's time and the local Time.time, both taken at the moment of login. Update
        /// adds the local time elapsed since then to loginMilitime to get currentMilitime.
        /// </summary>
        private long loginMilitime;
        private float loginTime;

        // Game values the server gives at login.
        public int maxEnergy;
        public long timerReloadOneEnergy;
        public double timeOneMatch;
        public int maxPlayerAndBot;
        public int maxSendC;
        public int maxEnergyC;
        /// <summary>
        /// Read from the HSDToday and HSDWeek values of the login answer, in server milliseconds. A
        /// missing key reads 0.
        /// </summary>
        public long HSDTodayMilitime;
        public long HSDWeekMilitime;
        public long lastRating;
        public int countRating;

        // Menu state.
        public int[] boostSkillNum;
        public int boostLVTankNum;
        public static int totalCoinCos;
        public int gemBonus = -1;
        public int coinBonus = -1;
        public List<GameObject> curPopup_obj;
        /// <summary>
        /// Prefab that PlayEarnEffect clones under the menu, once for each coin or gem gain.
        /// </summary>
        public GameObject earnEffect_obj;

        // Friends, gifts and chat.
        public List<UserItem> myListFriends;
        public List<UserItem> myListFriendsNotaccept;
        public List<UserItem> myListFriendsNotok;
        /// <summary>
        /// Set to myListFriends.Count by the SOCIAL message and by RefreshFriendPanels, which runs
        /// after each friend change.
        /// </summary>
        public int friendCount;
        /// <summary>
        /// Gifts and energy requests waiting for the player. Each claim handler removes the first
        /// entry that matches both the sender's UID and the gift type that handler deals with.
        /// </summary>
        public List<GiftItem> myReceiveGift;
        /// <summary>
        /// ReceiveSendGift and ReceiveSendGiftOK move their claimed entry here from myReceiveGift.
        /// The SOCIAL message refills it from giftsReceived.
        /// </summary>
        public List<GiftItem> hadReceivedGift;
        public List<GiftItem> sendNotacceptGift;
        /// <summary>
        /// CHAT messages that arrived while no menu existed. They are kept whole, as ScriptMessage
        /// objects.
        /// </summary>
        public List<ScriptMessage> listDelayChat;

        // The last match.
        public int giftSceneCount;
        public int lastScore;
        public byte lastBattlePosition;
        public static int totalTop1;

        #region Start and login

        /// <summary>
        /// Keeps a single manager across scene loads. The first instance registers itself, survives
        /// later scene loads through DontDestroyOnLoad, and calls ListenMessages. The message
        /// listener is therefore set by an object that outlives the menu scenes.
        /// </summary>
        void Awake()
        {
            if (Instance != null && Instance != this)
            {
                // Back in the boot scene: the first manager lives on and the menu opens again.
                Destroy(gameObject);
                OpenMenu();
                return;
            }
            Instance = this;
            instance = this;
            DontDestroyOnLoad(gameObject);
            ListenMessages();
        }

        /// <summary>
        /// Opens the menu scene. Login is not started here; it is started by IELoginByDevice or
        /// PressLoginByFacebook.
        /// </summary>
        void Start()
        {
            OpenMenu();
        }

        private void OpenMenu()
        {
            // LoadSceneAsync uses Single mode by default, so the menu scene replaces the current
            // one. This object is kept because DontDestroyOnLoad was called on it in Awake.
            SceneManager.LoadSceneAsync(MainMenu.SceneNameMenu);
        }

        void Update()
        {
            // The clock runs only after a login, and it follows Time.time, the scaled game time,
            // so it moves with Time.timeScale. Example: the login gave server time 1,000,000 ms
            // when Time.time was 5.0. At Time.time 7.5 the result is 1,000,000 + 2,500 =
            // 1,002,500.
            if (connected)
            {
                currentMilitime = loginMilitime + (long)((Time.time - loginTime) * 1000);
            }
            // A lost connection shows the menu's disconnect popup; its retry reloads the menu.
            if (IsDisconnect && MainMenu.instand != null && !MainMenu.instand.popupDisconnect.activeSelf)
            {
                // This check runs every frame. If the player closes the popup while IsDisconnect
                // is still set, it opens again on the next frame. With no menu loaded, nothing is
                // shown until a menu exists.
                MainMenu.instand.CallDisconnect(LocalizationText.GetText("disconnected"), LocalizationText.GetText("checkInternet"), LocalizationText.GetText("retry"));
            }
        }

        /// <summary>
        /// Must be run with StartCoroutine, since it is an iterator. It waits delay seconds of
        /// scaled time, then authenticates with the device's identity. The answer goes to
        /// OnAuthentication, the same handler the Facebook path uses.
        /// </summary>
        public IEnumerator IELoginByDevice(float delay, bool b = false)
        {
            yield return new WaitForSeconds(delay);
            isLoginByFacebook = false;
            // A new device account has no name yet: the menu asks for one.
            new DeviceAuthenticationRequest().SetDisplayName("NONAME").Send(OnAuthentication);
        }

        /// <summary>
        /// Initialises the Facebook SDK if needed, then asks for the public_profile and
        /// user_friends read permissions. A successful Facebook login calls PressLoginByFacebook
        /// again, which now finds FB.IsLoggedIn true and sends the token. A cancel or an error
        /// resets the menu's Facebook login flag and shows the pre-home panel again.
        /// </summary>
        public IEnumerator IELoginByFacebook()
        {
            if (!FB.IsInitialized)
            {
                FB.Init();
                // FB.Init completes asynchronously. Waiting one frame at a time means
                // LogInWithReadPermissions is never called before the SDK reports that it is
                // initialised.
                while (!FB.IsInitialized)
                {
                    yield return null;
                }
            }
            FB.LogInWithReadPermissions(new List<string>() { "public_profile", "user_friends" }, (result) =>
            {
                if (FB.IsLoggedIn)
                {
                    PressLoginByFacebook();
                }
                else
                {
                    Debug.Log("Facebook login: " + (result.Cancelled ? "cancelled" : result.Error));
                    MainMenu.instand.pressLoginFacebook = false;
                    MainMenu.instand.panelPrehome.SetActive(true);
                }
            });
        }

        /// <summary>
        /// Works in two steps. Without a Facebook session it starts IELoginByFacebook and returns,
        /// and that coroutine calls back here once logged in. With a session it sends the current
        /// access token to GameSparks, and the answer goes to OnAuthentication.
        /// </summary>
        public void PressLoginByFacebook()
        {
            if (!FB.IsLoggedIn)
            {
                StartCoroutine(IELoginByFacebook());
                return;
            }
            isLoginByFacebook = true;
            // CurrentAccessToken is read only after FB.IsLoggedIn has been checked, so a Facebook
            // session exists at this point.
            new FacebookConnectRequest().SetAccessToken(AccessToken.CurrentAccessToken.TokenString).Send(OnAuthentication);
        }

        /// <summary>
        /// Shared handler for both login paths. On an error it only tells the menu and leaves every
        /// field as it was. On success it reads the server clock and the game values, builds both
        /// user records, and marks owned tanks and skins in configGame. It then picks the skin in
        /// use, sets connected, clears IsDisconnect, starts Photon and hands the response to the
        /// menu.
        /// </summary>
        private void OnAuthentication(AuthenticationResponse response)
        {
            if (response.HasErrors)
            {
                Debug.Log("Error: " + response.Errors.JSON);
                // The menu receives the user ID from the failed answer and this device's
                // identifier. connected and IsDisconnect keep whatever values they had.
                MainMenu.instand.ErrorWhenLogin(response.UserId, SystemInfo.deviceUniqueIdentifier);
                return;
            }
            // All login values come from the answer's ScriptData, with the player's record under
            // "player". A missing numeric value reads 0 through GetValueOrDefault.
            GSData data = response.ScriptData;
            // currentMilitime, loginMilitime and loginTime are set together, so Update can run the
            // server clock on from this moment.
            currentMilitime = data.GetLong("currentTime").GetValueOrDefault();
            loginMilitime = currentMilitime;
            loginTime = Time.time;
            maxEnergy = data.GetInt("maxEnergy").GetValueOrDefault();
            timerReloadOneEnergy = data.GetLong("timerReloadOneEnergy").GetValueOrDefault();
            timeOneMatch = data.GetDouble("timeOneMatch").GetValueOrDefault();
            maxPlayerAndBot = data.GetInt("maxPlayerAndBot").GetValueOrDefault();
            maxSendC = data.GetInt("maxSendC").GetValueOrDefault();
            maxEnergyC = data.GetInt("maxEnergyC").GetValueOrDefault();
            HSDTodayMilitime = data.GetLong("HSDToday").GetValueOrDefault();
            HSDWeekMilitime = data.GetLong("HSDWeek").GetValueOrDefault();

            GSData player = data.GetGSData("player");
            // Each ReadUser call builds a new ApplicationUser, so the two records are separate
            // objects. Later changes to applicationUser do not move oldApplicationUser.
            applicationUser = ReadUser(player);
            oldApplicationUser = ReadUser(player);
            // The today-rank the menu showed last (SetRankNotify keeps it), the same on a first login.
            oldApplicationUser.todayRank = (byte)PlayerPrefs.GetInt("oldTodayRank", applicationUser.todayRank);
            MainMenu.instand.displayerNameTemp = applicationUser.displayName;
            GSData rating = player.GetGSData("rating");
            // A player record without a rating object keeps the lastRating and countRating left
            // from any earlier login, since these fields are only written inside this branch.
            if (rating != null)
            {
                lastRating = rating.GetLong("last").GetValueOrDefault();
                countRating = rating.GetInt("count").GetValueOrDefault();
            }
            // Writes isMine and Level into the tank and skin entries of configGame for this
            // player. A later login overwrites them all.
            ReadOwnedTanks(player);
            // A saved skin ID that matches no skin in configGame, or no saved ID, falls back to
            // the first skin of the first child tank of the first main type. That fallback skin
            // must exist, or the indexing throws.
            skinUsing = FindSkin(PlayerPrefs.GetString("IDSKINUSE", "")) ?? configGame.mainTankTypes[0].childTankTypes[0].tankSkins[0];

            // Setting connected starts the clock in Update. Clearing IsDisconnect stops the
            // disconnect popup from being reopened.
            connected = true;
            IsDisconnect = false;
            // Stores in PlayerPrefs which login succeeded: 1 for Facebook, 0 for device.
            PlayerPrefs.SetInt("typeLogin", isLoginByFacebook ? 1 : 0);
            // Photon's custom authentication is set up before the Photon connection starts. The
            // menu's Loading50 receives the whole response last, after every field above has been
            // filled.
            PhotonNetworkManager.CustomAuthentication();
            PhotonNetworkManager.ConnectPhoton();
            MainMenu.instand.Loading50(response);
        }

        // The player's record as the server keeps it.
        private ApplicationUser ReadUser(GSData player)
        {
            // Builds a fresh record from the player data. Numeric fields read 0 when their key is
            // missing, because each one goes through GetValueOrDefault.
            ApplicationUser user = new ApplicationUser();
            user.userID = player.GetString("userID");
            user.displayName = player.GetString("displayName");
            user.FBID = player.GetString("FBID");
            user.creationDate = player.GetDouble("creationDate").GetValueOrDefault();
            user.coin = player.GetInt("coin").GetValueOrDefault();
            user.gem = player.GetInt("gem").GetValueOrDefault();
            user.skillCard = player.GetInt("skillCard").GetValueOrDefault();
            user.skinCard = player.GetInt("skinCard").GetValueOrDefault();
            user.energy = player.GetInt("energy").GetValueOrDefault();
            user.nextUpdateEnergy = player.GetLong("nextUpdateEnergy").GetValueOrDefault();
            user.SendC = player.GetInt("SendC").GetValueOrDefault();
            user.EnergyC = player.GetInt("EnergyC").GetValueOrDefault();
            user.boxCard = player.GetInt("boxCard").GetValueOrDefault();
            // typeBoxCard, todayRank and vip are cast to byte, so they hold values from 0 to 255.
            // In C#'s default unchecked context a larger number wraps around: 300 becomes 44.
            user.typeBoxCard = (byte)player.GetInt("typeBoxCard").GetValueOrDefault();
            user.boxFreeTime = player.GetLong("boxFreeTime").GetValueOrDefault();
            user.EXP = player.GetInt("EXP").GetValueOrDefault();
            user.Score = player.GetLong("Score").GetValueOrDefault();
            user.yourArena = player.GetInt("yourArena").GetValueOrDefault();
            user.todayRank = (byte)player.GetInt("todayRank").GetValueOrDefault();
            user.battle = player.GetInt("battle").GetValueOrDefault();
            user.rankno1 = player.GetInt("rankno1").GetValueOrDefault();
            user.galaxystone = player.GetInt("galaxystone").GetValueOrDefault();
            user.destroy = player.GetInt("destroy").GetValueOrDefault();
            user.beststreak = player.GetInt("beststreak").GetValueOrDefault();
            user.vip = (byte)player.GetInt("vip").GetValueOrDefault();
            user.vipExpired = player.GetDouble("vipExpired").GetValueOrDefault();
            user.RemoveAds = player.GetInt("RemoveAds").GetValueOrDefault();
            user.tutorial = player.GetInt("tutorial").GetValueOrDefault();

            // Skills as "id-level|id-level", the shield first.
            string skills = player.GetString("skills");
            // Example: "0-3|2-1" adds Skill(0, 3), then Skill(2, 1), in that order. Each entry
            // needs both an id and a level; an entry without a "-" makes the index or int.Parse
            // throw.
            if (!string.IsNullOrEmpty(skills))
            {
                foreach (string skill in skills.Split('|'))
                {
                    string[] idLevel = skill.Split('-');
                    user.SkillUser.Add(new Skill(int.Parse(idLevel[0]), int.Parse(idLevel[1])));
                }
            }

            // The three battle-box slots, "box0" to "box2": {ID, Time}.
            user.boxBattle = new BoxBattleItem[3];
            GSData boxBattle = player.GetGSData("boxBattle");
            // There are always three slots. When the boxBattle object is missing, or one of its
            // boxN entries is missing, that slot gets IDBox -1 and timeNextOpen -1.
            for (int i = 0; i < user.boxBattle.Length; i++)
            {
                user.boxBattle[i] = new BoxBattleItem();
                GSData box = boxBattle != null ? boxBattle.GetGSData("box" + i) : null;
                user.boxBattle[i].IDBox = box != null ? box.GetInt("ID").GetValueOrDefault() : -1;
                user.boxBattle[i].timeNextOpen = box != null ? box.GetLong("Time").GetValueOrDefault() : -1;
            }

            // An avatar string is "kind|value". Kind "1" picks avatarIcon[value]; any other kind
            // loads the Facebook picture whose ID is value.
            string avatar = player.GetString("avatar");
            user.avatarSpr = defaultIcon;
            if (!string.IsNullOrEmpty(avatar))
            {
                string[] kindValue = avatar.Split('|');
                if (kindValue[0] == "1")
                {
                    user.avatarSpr = avatarIcon[int.Parse(kindValue[1])];
                }
                else
                {
                    // The sprite arrives after ReadUser has returned. It is written to
                    // applicationUser.avatarSpr, whichever record this call is building; the
                    // record returned here keeps defaultIcon.
                    StartCoroutine(IELoadAvatar(kindValue[1], (sprite) => { applicationUser.avatarSpr = sprite; }));
                }
            }
            return user;
        }

        // The tanks as "tankID-level|...", the skins as "skinID|...".
        private void ReadOwnedTanks(GSData player)
        {
            // Example: tanks "A-3|B-1" and skins "s1|s4". Child tank A is owned at level 3 and B
            // at level 1; every other child tank is marked not owned with level 1. Only skins s1
            // and s4 are owned. If a tank ID appears twice, its last level is kept.
            Dictionary<string, byte> tanks = new Dictionary<string, byte>();
            string tankList = player.GetString("tanks");
            if (!string.IsNullOrEmpty(tankList))
            {
                foreach (string tank in tankList.Split('|'))
                {
                    string[] idLevel = tank.Split('-');
                    tanks[idLevel[0]] = byte.Parse(idLevel[1]);
                }
            }
            // A missing skins string is replaced by an empty one, so Split can still run.
            List<string> skins = new List<string>((player.GetString("skins") ?? "").Split('|'));
            foreach (MainTankType mainTankType in configGame.mainTankTypes)
            {
                foreach (MainTankType.ChildTankType childTankType in mainTankType.childTankTypes)
                {
                    childTankType.isMine = tanks.ContainsKey(childTankType.tankID);
                    // Level is set on every child tank, owned or not, so no value from an earlier
                    // login carries over.
                    childTankType.Level = childTankType.isMine ? tanks[childTankType.tankID] : (byte)1;
                    foreach (MainTankType.ChildTankType.TankSkin tankSkin in childTankType.tankSkins)
                    {
                        tankSkin.isMine = skins.Contains(tankSkin.skinID);
                    }
                }
            }
        }

        /// <summary>
        /// Walks main types, then child tanks, then skins, in configGame order, and returns the
        /// first skin with that ID. It returns null when nothing matches, and the login then uses
        /// its default skin.
        /// </summary>
        private MainTankType.ChildTankType.TankSkin FindSkin(string skinID)
        {
            foreach (MainTankType mainTankType in configGame.mainTankTypes)
            {
                foreach (MainTankType.ChildTankType childTankType in mainTankType.childTankTypes)
                {
                    foreach (MainTankType.ChildTankType.TankSkin tankSkin in childTankType.tankSkins)
                    {
                        if (tankSkin.skinID == skinID)
                        {
                            return tankSkin;
                        }
                    }
                }
            }
            return null;
        }

        public static float getVersion(string version)
        {
            // "1.16" reads as 1.16; a third part is ignored.
            string[] parts = version.Split('.');
            // Keeps only the first two parts: "1.16.2" gives 1.16 and "2" gives 2.0. The parts are
            // joined with "." and parsed with the invariant culture, so a device locale that uses
            // a decimal comma does not change the result. A non-numeric part makes float.Parse
            // throw.
            return float.Parse(parts[0] + "." + (parts.Length > 1 ? parts[1] : "0"), System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion

        #region Menu

        // Fills the menu with the player's data: the skills, the counters, the profile, and the
        // effects of what was earned since the menu showed it last.
        public void OnOpenMainMenu()
        {
            // Each owned skill goes into the menu slot whose index equals its IDSkill, so every
            // owned ID must be a valid index of listSkillItem.
            MainMenu menu = MainMenu.instand;
            foreach (Skill skill in applicationUser.SkillUser)
            {
                menu.listSkillItem[skill.IDSkill].Item = skill;
            }
            // Moves the slots that hold a skill to the front while keeping their index order. With
            // skills in slots 1 and 4, slot 1 becomes the first child and slot 4 the second, and
            // the empty slots follow.
            int sibling = 0;
            for (int i = 0; i < menu.listSkillItem.Count; i++)
            {
                if (menu.listSkillItem[i].Item != null)
                {
                    menu.listSkillItem[i].transform.SetSiblingIndex(sibling);
                    sibling++;
                }
            }
            menu.LoadInfomationUser();
            menu.LoadInfomationUser2();
            menu.LoadProfileUser();
            // The earn checks run last. CheckEarnEffect redraws the coin and gem counters itself
            // after copying the new values into oldApplicationUser.
            CheckEarnEffect();
            CheckEarnEffectEXP();
        }

        // Coins and gems the player gained since the menu showed them fly to their counters.
        public void CheckEarnEffect()
        {
            // With no menu it returns before copying anything. Gains made during a match therefore
            // still differ from oldApplicationUser and are animated when the menu calls this
            // again.
            if (MainMenu.instand == null)
            {
                return;
            }
            // Only an increase plays an effect; spending lowers the value without one. Example:
            // old 100 coins, now 250. One coin effect plays and the old value becomes 250, so a
            // second call plays nothing.
            if (applicationUser.coin > oldApplicationUser.coin)
            {
                PlayEarnEffect(MainMenu.instand.myCoin_txt.transform, CoinEffectManager.TypeOfCoin.Coin);
            }
            if (applicationUser.gem > oldApplicationUser.gem)
            {
                PlayEarnEffect(MainMenu.instand.myGem_txt.transform, CoinEffectManager.TypeOfCoin.Gem);
            }
            oldApplicationUser.coin = applicationUser.coin;
            oldApplicationUser.gem = applicationUser.gem;
            MainMenu.instand.LoadInfomationUser2();
        }

        /// <summary>
        /// Clones the earn effect under the menu's transform and sets its iTweenPositionTo target
        /// to the counter's world position. SetupObject is told whether coins or gems are flying.
        /// </summary>
        private void PlayEarnEffect(Transform counter, CoinEffectManager.TypeOfCoin type)
        {
            GameObject effect = Instantiate(earnEffect_obj, MainMenu.instand.transform);
            iTweenPositionTo move = effect.GetComponent<iTweenPositionTo>();
            move.valueTo = counter.position;
            move.SetupObject(type);
        }

        // A level reached since the menu showed the player's EXP opens the level-up reward.
        public void CheckEarnEffectEXP()
        {
            // Like CheckEarnEffect, it returns with no menu and copies nothing, so a level reached
            // during a match is shown the next time the menu checks. It compares the Level of the
            // two records, passes the new level to the level-up controller, and copies only EXP
            // across.
            if (MainMenu.instand == null)
            {
                return;
            }
            if (applicationUser.Level > oldApplicationUser.Level)
            {
                MainMenu.instand.levelUpController.SetLV(applicationUser.Level);
            }
            oldApplicationUser.EXP = applicationUser.EXP;
        }

        // Arena 1 to 5 by trophies.
        public int GetArenaIDByScore(long score)
        {
            // Each threshold reached sets the arena to that index plus one, and the table is
            // ascending, so the last threshold reached wins. Example: 900 trophies pass 300 and
            // 800 but not 1500, giving arena 3. Anything below 300, including negative scores,
            // stays at 1; 2500 or more gives 5.
            int arena = 1;
            for (int i = 1; i < arenaScores.Length; i++)
            {
                if (score >= arenaScores[i])
                {
                    arena = i + 1;
                }
            }
            return arena;
        }

        /// <summary>
        /// Trophy thresholds for arenas 1 to 5. They must stay ascending for GetArenaIDByScore to
        /// return the highest arena reached.
        /// </summary>
        private static readonly long[] arenaScores = new long[] { 0, 300, 800, 1500, 2500 };

        /// <summary>
        /// Sent once, without retry. An error raises the disconnect state. Only on success are the
        /// local name, the menu's temporary name and the two profile panels updated.
        /// </summary>
        public void ChangeDisplayName(string name)
        {
            new ChangeUserDetailsRequest().SetDisplayName(name).Send((response) =>
            {
                if (response.HasErrors)
                {
                    Debug.Log("Error: " + response.Errors.JSON);
                    reasonDisconnect = response.Errors.JSON;
                    IsDisconnect = true;
                    return;
                }
                applicationUser.displayName = name;
                MainMenu.instand.displayerNameTemp = name;
                MainMenu.instand.LoadInfomationUser();
                MainMenu.instand.LoadProfileUser();
            });
        }

        // avatar: "1|n", the built-in icon n.
        public void ChangeAvatar(string avatar)
        {
            // The local sprite changes only after the server has answered. The icon index is the
            // part after "|", so a string without "|", or an index outside avatarIcon, throws
            // inside the callback.
            new LogEventRequest().SetEventKey("CHANGEAVATAR").SetEventAttribute("AVATAR", avatar).Send((response) =>
            {
                if (response.HasErrors)
                {
                    Debug.Log("Error: " + response.Errors.JSON);
                    reasonDisconnect = response.Errors.JSON;
                    IsDisconnect = true;
                    return;
                }
                applicationUser.avatarSpr = avatarIcon[int.Parse(avatar.Split('|')[1])];
                MainMenu.instand.LoadProfileUser();
            });
        }

        // Avatars of kind "2|id" are Facebook pictures.
        private IEnumerator IELoadAvatar(string facebookID, Action<Sprite> done)
        {
            // Downloads the square profile picture of that Facebook ID from the Graph API, and
            // waits for the download to complete before going on.
            WWW www = new WWW("https://graph.facebook.com/" + facebookID + "/picture?type=square");
            yield return www;
            // The sprite covers the whole texture, pivots at its centre and uses 100 pixels per
            // unit. done runs in a later frame, after the caller has already gone on.
            done(Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f), 100));
        }

        /// <summary>
        /// item.Avatar must be "kind|id"; the part after "|" is used as the Facebook ID, so this
        /// overload fits kind-2 avatars.
        /// </summary>
        public void GetAvatar(UserItem item)
        {
            StartCoroutine(IELoadAvatar(item.Avatar.Split('|')[1], (sprite) => { item.avatarSpr = sprite; }));
        }

        /// <summary>
        /// These overloads take the Facebook ID itself. Each writes the sprite back to its own item
        /// when it arrives; the Player overload does so through SetAvatar.
        /// </summary>
        public void GetAvatar(GiftItem item, string avatar)
        {
            StartCoroutine(IELoadAvatar(avatar, (sprite) => { item.avatarSpr = sprite; }));
        }

        public void GetAvatar(PlayerItem item, string avatar)
        {
            StartCoroutine(IELoadAvatar(avatar, (sprite) => { item.avatarSpr = sprite; }));
        }

        public void GetAvatar(Player item, string avatar)
        {
            StartCoroutine(IELoadAvatar(avatar, (sprite) => { item.SetAvatar(sprite); }));
        }

        #endregion

        #region Requests

        // A player as the social answers and messages carry him: {ID, name, avatar ("1|n" or "2|facebook id"),
        // Score (long), EXP (int), country, vip (int), online (int, 1 online), candel (int, 0 when he cannot be
        // unfriended; 1 when missing)}. A list of them is {"0": player, "1": player, ...}, in the server's order.
        private UserItem ReadUserItem(GSData data, UserItem item)
        {
            // Fills the item it is given and returns it, so a subclass such as UserInfomation can
            // be filled here and then extended. online is true only for exactly 1. candel is true
            // for 1 or when the key is missing, and false for any other value.
            item.UID = data.GetString("ID");
            item.DisplayName = data.GetString("name");
            item.Avatar = data.GetString("avatar");
            item.Score = data.GetLong("Score").GetValueOrDefault();
            item.EXP = data.GetInt("EXP").GetValueOrDefault();
            item.CountryCode = data.GetString("country");
            item.vip = (byte)data.GetInt("vip").GetValueOrDefault();
            item.isOnline = data.GetInt("online").GetValueOrDefault() == 1;
            item.candel = data.GetInt("candel").GetValueOrDefault(1) == 1;
            return item;
        }

        // Each player's rankID is his place in the list.
        private List<UserItem> ReadUserList(GSData list)
        {
            // Reads the keys "0", "1", ... up to the first missing one. A list with keys 0, 1 and
            // 3 gives two players, ranked 1 and 2. A null list gives an empty result.
            List<UserItem> users = new List<UserItem>();
            for (int i = 0; list != null && list.ContainsKey(i.ToString()); i++)
            {
                UserItem user = ReadUserItem(list.GetGSData(i.ToString()), new UserItem());
                user.rankID = i + 1;
                users.Add(user);
            }
            return users;
        }

        // A gift or an energy request: {type (a GiftItem.TypeGift name), ID, name, avatar, content (coin|gem|EXP|energy,
        // joined by GiftItem.SPLIT_CHAR), ts (the server's time of it, ms)}. A list of them is {"0": gift, ...}.
        private GiftItem ReadGift(GSData data)
        {
            // Enum.Parse throws unless the type string matches a TypeGift name exactly, including
            // case. ts is kept as a double of milliseconds, and the claim requests cast it back to
            // long before sending.
            GiftItem gift = new GiftItem();
            gift.typeGift = (GiftItem.TypeGift)Enum.Parse(typeof(GiftItem.TypeGift), data.GetString("type"));
            gift.UID = data.GetString("ID");
            gift.DisplayName = data.GetString("name");
            gift.Avatar = data.GetString("avatar");
            gift.content = data.GetString("content");
            gift.ts = data.GetDouble("ts").GetValueOrDefault();
            return gift;
        }

        private List<GiftItem> ReadGiftList(GSData list)
        {
            // Walks the list the same way as ReadUserList: it stops at the first missing index and
            // returns an empty list for null.
            List<GiftItem> gifts = new List<GiftItem>();
            for (int i = 0; list != null && list.ContainsKey(i.ToString()); i++)
            {
                gifts.Add(ReadGift(list.GetGSData(i.ToString())));
            }
            return gifts;
        }

        /// <summary>
        /// Removes every entry with that UID, not just the first, so a player listed twice is
        /// removed completely. An unknown UID changes nothing.
        /// </summary>
        private static void RemoveUser(List<UserItem> list, string userID)
        {
            list.RemoveAll((user) => user.UID == userID);
        }

        // After a friend list changed: the friend count, and the friend and request panels when they are open.
        private void RefreshFriendPanels()
        {
            // friendCount is updated even when no menu exists. Open panels are rebuilt by calling
            // their OnEnable directly; closed panels run OnEnable when Unity next activates them.
            friendCount = myListFriends.Count;
            if (MainMenu.instand == null)
            {
                return;
            }
            SociaManager socialManager = MainMenu.instand.socialManager;
            if (socialManager.friendManager.gameObject.activeInHierarchy)
            {
                socialManager.friendManager.OnEnable();
            }
            if (socialManager.notacceptManager.gameObject.activeInHierarchy)
            {
                socialManager.notacceptManager.OnEnable();
            }
        }

        // Messages the server pushes (ScriptMessage.ExtCode, Data), players and gifts as read above:
        // - "SOCIAL", right after the login: the player's lists, each a list of players or gifts: friends,
        //   friendsNotaccept (requests to him), friendsNotok (his requests), gifts (waiting for him),
        //   giftsReceived (gifts he returned today), giftsSent (gifts he sent today, not claimed yet).
        // - "CHAT": a line of his region's chat: ID, name, avatar, message, ts (server time, ms). His own lines
        //   come back too and are skipped (the chat shows them when sent). Outside the menu they wait in listDelayChat.
        // - "GIFT": a gift or an energy request for him.
        // - "FRIEND": a player and type: "REQUEST" (he asks to be a friend), "ACCEPT" (he accepted the player's
        //   request) or "REMOVE" (he unfriended the player, or declined or withdrew a request).
        // - "INVITE": a player who invites him to a host room, with roomID (the room name after "HOST|") and mapID (int).
        private void ListenMessages()
        {
            // Assigns ScriptMessage.Listener instead of adding to it, so this handler replaces any
            // handler that was set before.
            ScriptMessage.Listener = OnScriptMessage;
        }

        /// <summary>
        /// Dispatches on ExtCode and ignores any other code. Every branch updates the manager's
        /// lists even with no menu, and touches the menu only when MainMenu.instand is set. SOCIAL
        /// never touches the menu.
        /// </summary>
        private void OnScriptMessage(ScriptMessage message)
        {
            GSData data = message.Data;
            switch (message.ExtCode)
            {
                case "SOCIAL":
                    // Clear followed by AddRange keeps the same List objects, so anything holding
                    // a reference to them sees the new contents. A missing key gives an empty
                    // list.
                    myListFriends.Clear();
                    myListFriends.AddRange(ReadUserList(data.GetGSData("friends")));
                    myListFriendsNotaccept.Clear();
                    myListFriendsNotaccept.AddRange(ReadUserList(data.GetGSData("friendsNotaccept")));
                    myListFriendsNotok.Clear();
                    myListFriendsNotok.AddRange(ReadUserList(data.GetGSData("friendsNotok")));
                    myReceiveGift.Clear();
                    myReceiveGift.AddRange(ReadGiftList(data.GetGSData("gifts")));
                    hadReceivedGift.Clear();
                    hadReceivedGift.AddRange(ReadGiftList(data.GetGSData("giftsReceived")));
                    sendNotacceptGift.Clear();
                    sendNotacceptGift.AddRange(ReadGiftList(data.GetGSData("giftsSent")));
                    friendCount = myListFriends.Count;
                    break;
                case "CHAT":
                    if (data.GetString("ID") == applicationUser.userID)
                    {
                        break;
                    }
                    if (MainMenu.instand == null)
                    {
                        // The whole message is stored, not a parsed line, so its ID, name, avatar,
                        // message and ts are all still available later.
                        listDelayChat.Add(message);
                        break;
                    }
                    UserItem sender = new UserItem();
                    sender.DisplayName = data.GetString("name");
                    sender.Avatar = data.GetString("avatar");
                    sender.UID = data.GetString("ID");
                    MainMenu.instand.chatManager.serverChatManager.AddMessage(sender, data.GetString("message"), data.GetDouble("ts").GetValueOrDefault(), false);
                    break;
                case "GIFT":
                    // The gift is stored even when no menu exists. With a menu, the gift badge
                    // goes up by one and an open gift panel is rebuilt.
                    myReceiveGift.Add(ReadGift(data));
                    if (MainMenu.instand != null)
                    {
                        MainMenu.instand.socialManager.NotifycationGift(1);
                        if (MainMenu.instand.socialManager.giftSocialManager.gameObject.activeInHierarchy)
                        {
                            MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                        }
                    }
                    break;
                case "FRIEND":
                    UserItem player = ReadUserItem(data, new UserItem());
                    string type = data.GetString("type");
                    // Whatever the type, the player first leaves both pending lists. A REQUEST
                    // puts him back in the incoming list once, an ACCEPT turns any pending request
                    // into a friendship, and a REMOVE also takes him out of the friends list. An
                    // unknown type only clears his pending entries.
                    RemoveUser(myListFriendsNotaccept, player.UID);
                    RemoveUser(myListFriendsNotok, player.UID);
                    if (type == "REQUEST")
                    {
                        myListFriendsNotaccept.Add(player);
                        if (MainMenu.instand != null)
                        {
                            MainMenu.instand.socialManager.NotifycationFriend(1);
                        }
                    }
                    else if (type == "ACCEPT")
                    {
                        RemoveUser(myListFriends, player.UID);
                        myListFriends.Add(player);
                        if (MainMenu.instand != null)
                        {
                            MainMenu.instand.HasBeenAddToYourFriendList(player.DisplayName);
                        }
                    }
                    else if (type == "REMOVE")
                    {
                        RemoveUser(myListFriends, player.UID);
                    }
                    RefreshFriendPanels();
                    break;
                case "INVITE":
                    if (MainMenu.instand != null)
                    {
                        // Without a menu the invitation is dropped, not queued the way chat lines
                        // are.
                        MainMenu.instand.popupInviteGoToRoom.GoToRoomWhenInvite(ReadUserItem(data, new UserItem()), data.GetString("roomID"), data.GetInt("mapID").GetValueOrDefault());
                    }
                    break;
            }
        }
        // Answer: success (int), 1 when the server found the store receipt valid and granted the gems (else nothing
        // is granted); gem (int), the player's gems after.
        public void ValidatePurchaseGemOnStore(string itemIndex, string signature, string signedData, string receipt, int retryTime, int gem)
        {
            // Shows the loading panel, which every outcome hides again: success, an invalid
            // receipt, or the final failed try. Each retry is a new request with retryTime one
            // lower; with retryTime 2 the receipt is sent at most three times.
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            new LogEventRequest().SetEventKey("VALIDATEPURCHASEGEM")
                .SetEventAttribute("ID", itemIndex)
                .SetEventAttribute("SIGNATURE", signature)
                .SetEventAttribute("SIGNEDDATA", signedData)
                .SetEventAttribute("RECEIPT", receipt)
                .SetEventAttribute("GEM", gem)
                .Send((x) =>
                {
                    if (x.HasErrors)
                    {
                        if (retryTime < 1)
                        {
                            Debug.Log("Error: " + x.Errors.JSON);
                            reasonDisconnect = x.Errors.JSON;
                            MainMenu.instand.panelLoading.gameObject.SetActive(false);
                            IsDisconnect = true;
                        }
                        else
                        {
                            ValidatePurchaseGemOnStore(itemIndex, signature, signedData, receipt, retryTime - 1, gem);
                        }
                    }
                    else
                    {
                        MainMenu.instand.panelLoading.gameObject.SetActive(false);
                        // A missing success reads 0 and counts as not valid. In that case only the
                        // log line is written and no balance changes.
                        int success = x.ScriptData.GetInt("success").GetValueOrDefault();
                        if (success == 1)
                        {
                            // oldGem is read before the server's total replaces it, so the popup
                            // shows the gems gained. Example: 50 before and 150 after shows 100.
                            int oldGem = applicationUser.gem;
                            applicationUser.gem = x.ScriptData.GetInt("gem").GetValueOrDefault();
                            CheckEarnEffect();
                            PopupController.instance.ShowSuccessBuySimplePopup(applicationUser.gem - oldGem, 1);
                            ShopInit.instance.TrackEventBuyGemSuccess();
                        }
                        else
                        {
                            Debug.Log("Purchase not valid: " + x.ScriptData.JSON);
                        }
                    }
                });
        }
        // Answer: RemoveAds (int), the player's no-ads flag as the server keeps it.
        public void RemoveADs()
        {
            // No retry: the first error raises the disconnect state. The flag is taken from the
            // server's answer, not set locally.
            new LogEventRequest().SetEventKey("REMOVEADS").Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log("Error: " + x.Errors.JSON);
                    reasonDisconnect = x.Errors.JSON;
                    IsDisconnect = true;
                    return;
                }
                applicationUser.RemoveAds = x.ScriptData.GetInt("RemoveAds").GetValueOrDefault();
            });
        }
        // Answer: success (int), 1 when the server found the store receipt valid and granted the pack (else nothing is
        // granted); coin, gem, skillCard, skinCard (int), the player's after; tankID (string), the tank the pack gave
        // ("" for none); skillID (int), the skill it gave (-1 for none).
        public void ValidatePurchasePromotionPackageOnStore(string packId, string signature, string signedData, string receipt, int retryTime, string storeId)
        {
            // Uses the same loading-panel and retry pattern as the gem purchase. On success the
            // four balances are replaced by the server's totals before any tank or skill is
            // granted.
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            new LogEventRequest().SetEventKey("VALIDATEPURCHASEPROMOTION")
                .SetEventAttribute("PACKID", packId)
                .SetEventAttribute("SIGNATURE", signature)
                .SetEventAttribute("SIGNEDDATA", signedData)
                .SetEventAttribute("RECEIPT", receipt)
                .SetEventAttribute("STOREID", storeId)
                .Send((x) =>
                {
                    if (x.HasErrors)
                    {
                        if (retryTime < 1)
                        {
                            Debug.Log("Error: " + x.Errors.JSON);
                            reasonDisconnect = x.Errors.JSON;
                            MainMenu.instand.panelLoading.gameObject.SetActive(false);
                            IsDisconnect = true;
                        }
                        else
                        {
                            ValidatePurchasePromotionPackageOnStore(packId, signature, signedData, receipt, retryTime - 1, storeId);
                        }
                    }
                    else
                    {
                        MainMenu.instand.panelLoading.gameObject.SetActive(false);
                        int success = x.ScriptData.GetInt("success").GetValueOrDefault();
                        if (success != 1)
                        {
                            Debug.Log("Purchase not valid: " + x.ScriptData.JSON);
                            return;
                        }
                        applicationUser.coin = x.ScriptData.GetInt("coin").GetValueOrDefault();
                        applicationUser.gem = x.ScriptData.GetInt("gem").GetValueOrDefault();
                        applicationUser.skillCard = x.ScriptData.GetInt("skillCard").GetValueOrDefault();
                        applicationUser.skinCard = x.ScriptData.GetInt("skinCard").GetValueOrDefault();

                        MainTankType.ChildTankType tank = null;
                        // Scans every child tank, and the last one whose tankID matches is kept.
                        // An ID that matches no tank leaves tank null, so no tank is granted.
                        string tankID = x.ScriptData.GetString("tankID");
                        foreach (MainTankType mainTankType in configGame.mainTankTypes)
                        {
                            foreach (MainTankType.ChildTankType childTankType in mainTankType.childTankTypes)
                            {
                                if (childTankType.tankID == tankID)
                                {
                                    tank = childTankType;
                                }
                            }
                        }
                        if (tank != null)
                        {
                            tank.isMine = true;
                            // A granted tank also has its first skin marked as owned.
                            tank.tankSkins[0].isMine = true;
                        }
                        // A missing skillID reads -1, which means no skill. A granted skill is
                        // added to SkillUser at level 1.
                        int skillID = x.ScriptData.GetInt("skillID").GetValueOrDefault(-1);
                        if (skillID >= 0)
                        {
                            applicationUser.SkillUser.Add(new Skill(skillID, 1));
                        }
                        // The menu is refilled before the popups open, so the new skill already
                        // sits in its slot and the counters show the new balances.
                        OnOpenMainMenu();

                        if (tank != null)
                        {
                            PopupController.instance.ShowSuccessBuyTankPopup(tank);
                            PromotionController.instance.ReCheckTankIfPlayerBuyInShop(tankID);
                        }
                        if (skillID >= 0)
                        {
                            PopupController.instance.ShowSuccessUnlockSkill(skillID);
                            PromotionController.instance.ReCheckSkillPackIfPlayerUnlockBuyCard(skillID);
                        }
                    }
                });
        }
        // Answer: success (int), 1 when the server found the store receipt valid and granted the VIP days (else nothing
        // is granted); vip (string), "vipLevel|vipExpired" as CHANGEVIP answers. Also bought during a match.
        public void ValidatePurchaseVIPOnStore(int days, string signature, string signedData, string receipt, int retryTime, string storeId)
        {
            // Shows no loading panel, and every menu call after success checks that a menu exists,
            // since this purchase can complete during a match.
            new LogEventRequest().SetEventKey("VALIDATEPURCHASEVIP")
                .SetEventAttribute("DAYS", days)
                .SetEventAttribute("SIGNATURE", signature)
                .SetEventAttribute("SIGNEDDATA", signedData)
                .SetEventAttribute("RECEIPT", receipt)
                .SetEventAttribute("STOREID", storeId)
                .Send((x) =>
                {
                    if (x.HasErrors)
                    {
                        if (retryTime < 1)
                        {
                            Debug.Log("Error: " + x.Errors.JSON);
                            reasonDisconnect = x.Errors.JSON;
                            IsDisconnect = true;
                        }
                        else
                        {
                            ValidatePurchaseVIPOnStore(days, signature, signedData, receipt, retryTime - 1, storeId);
                        }
                    }
                    else
                    {
                        int success = x.ScriptData.GetInt("success").GetValueOrDefault();
                        if (success != 1)
                        {
                            Debug.Log("Purchase not valid: " + x.ScriptData.JSON);
                            return;
                        }
                        // vip arrives as "level|expired". Example: "3|123456" gives vip 3 and
                        // vipExpired 123456. A missing or malformed string throws in Split or
                        // Parse.
                        string[] tmpVip = x.ScriptData.GetString("vip").Split('|');
                        applicationUser.vip = byte.Parse(tmpVip[0]);
                        applicationUser.vipExpired = double.Parse(tmpVip[1]);
                        if (applicationUser.vip != 0)
                        {
                            applicationUser.nextUpdateEnergy = 0 - 10;
                        }
                        if (MainMenu.instand == null)
                        {
                            return;
                        }
                        MainMenu.instand.LoadInfomationUser2();
                        MainMenu.instand.LoadProfileUser();
                    }
                });
        }
        // Coins for gems (gem < 0). Answer: success (int: 1 bought, -1 not enough gems), coin and gem
        // (int), the player's coins and gems after it.
        public void Purchase(int coin, int gem, int retryTime = 2)
        {
            // The only visible result is the balances. On success both totals are replaced and
            // CheckEarnEffect animates any increase: trading gems for coins animates only the coin
            // gain, since gems fall. Any other success value leaves the balances unchanged. The
            // loading panel is hidden on every answer and on the final failure.
            new LogEventRequest()
            .SetEventKey("PURCHASE")
            .SetEventAttribute("COIN", coin)
            .SetEventAttribute("GEM", gem)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        MainMenu.instand.panelLoading.SetActive(false);
                        IsDisconnect = true;
                    }
                    else
                    {
                        Purchase(coin, gem, retryTime - 1);
                    }
                }
                else
                {
                    MainMenu.instand.panelLoading.SetActive(false);
                    int success = x.ScriptData.GetInt("success").GetValueOrDefault();
                    if (success == 1)
                    {
                        applicationUser.coin = x.ScriptData.GetInt("coin").GetValueOrDefault();
                        applicationUser.gem = x.ScriptData.GetInt("gem").GetValueOrDefault();
                        CheckEarnEffect();
                    }
                    else
                    {
                        Debug.Log("Khong du gem");
                    }
                }
            }
            );
        }
        // Answer: players, the players whose name matches (a list of players, see ReadUserItem).
        public void FindPlayers(string name, int count, int offset)
        {
            // COUNT and OFFSET select a page of the search. The result replaces PlayerFinds
            // completely, with ranks counted from 1 within this page.
            new LogEventRequest()
            .SetEventKey("FINDPLAYERS")
            .SetEventAttribute("NAME", name)
            .SetEventAttribute("COUNT", count)
            .SetEventAttribute("OFFSET", offset)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log("Error: " + x.Errors.JSON);
                    MainMenu.instand.panelLoading.SetActive(false);
                    reasonDisconnect = x.Errors.JSON;
                    IsDisconnect = true;
                }
                else
                {
                    MainMenu.instand.socialManager.PlayerFinds = ReadUserList(x.ScriptData.GetGSData("players"));
                    // After the rows, which show the loading panel when they are filled.
                    MainMenu.instand.panelLoading.SetActive(false);
                }
            }
            );
        }
        // Claims the daily champion reward shown at login.
        // Answer: what the reward changed, each optional (int): coin, gem, skillCard, skinCard, the player's new totals.
        public void CheckAwardDaily(int retryTime = 2)
        {
            // Only keys present in the answer overwrite a balance. A reward of gems alone leaves
            // coins, skill cards and skin cards as they were.
            new LogEventRequest()
            .SetEventKey("CHECKAWARDDAILY")
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        CheckAwardDaily(retryTime - 1);
                    }
                }
                else
                {
                    if (x.ScriptData.ContainsKey("coin"))
                    {
                        applicationUser.coin = x.ScriptData.GetInt("coin").GetValueOrDefault();
                    }
                    if (x.ScriptData.ContainsKey("gem"))
                    {
                        applicationUser.gem = x.ScriptData.GetInt("gem").GetValueOrDefault();
                    }
                    if (x.ScriptData.ContainsKey("skillCard"))
                    {
                        applicationUser.skillCard = x.ScriptData.GetInt("skillCard").GetValueOrDefault();
                    }
                    if (x.ScriptData.ContainsKey("skinCard"))
                    {
                        applicationUser.skinCard = x.ScriptData.GetInt("skinCard").GetValueOrDefault();
                    }
                    CheckEarnEffect();
                    MainMenu.instand.LoadProfileUser();
                    MainMenu.instand.panelLoading.SetActive(false);
                }
            }
            );
        }
        // Opens another player's profile (the profile hides the loading panel).
        private void ShowOtherProfile(GSData user)
        {
            // The UserInfomation is first filled by ReadUserItem, so it carries the common player
            // fields, and then gets the five battle statistics, each 0 when missing. Assigning it
            // to Item hands it to the other-profile controller.
            UserInfomation infomation = new UserInfomation();
            ReadUserItem(user, infomation);
            infomation.battle = user.GetInt("battle").GetValueOrDefault();
            infomation.rankno1 = user.GetInt("rankno1").GetValueOrDefault();
            infomation.galaxystone = user.GetInt("galaxystone").GetValueOrDefault();
            infomation.destroy = user.GetInt("destroy").GetValueOrDefault();
            infomation.beststreak = user.GetInt("beststreak").GetValueOrDefault();
            MainMenu.instand.otherProfileController.Item = infomation;
        }

        // Answer: user, the player (see ReadUserItem) with his battle, rankno1, galaxystone, destroy and beststreak (int).
        public void GetInfomationUser(UserItem item, int retryTime = 2)
        {
            // Looks the player up by UID, and on success opens his profile. The PlayerItem
            // overload asks by name instead.
            new LogEventRequest()
            .SetEventKey("GETUSERINFO")
            .SetEventAttribute("USERID", item.UID)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        GetInfomationUser(item, retryTime - 1);
                    }
                }
                else
                {
                    ShowOtherProfile(x.ScriptData.GetGSData("user"));
                }
            }
            );
        }
        // Answer of removePromotionPackage (RemoveAndReGetNewPromotionPack): packID (string), the pack of that type now
        // on offer ("" when there is none).
        public void ShowNewPromotionWithType(string packType, LogEventResponse response)
        {
            // Sends no request. It reads packID from a response received elsewhere and passes it,
            // together with the pack type, to PromotionController.ShowPack.
            PromotionController.instance.ShowPack(packType, response.ScriptData.GetString("packID"));
        }
        // The players the host can invite: in the lobby of the player's region, as many as the invite popup has rows.
        // Answer: players, those players (a list of players, see ReadUserItem).
        public void GetAllPlayerInLobby()
        {
            // The region is the Photon preferred region as text, the same value SendChatRegion
            // sends. COUNT equals the number of invite rows in the host panel.
            new LogEventRequest()
            .SetEventKey("GETALLPLAYERINLOBBY")
            .SetEventAttribute("REGION", PhotonNetwork.PhotonServerSettings.PreferredRegion.ToString())
            .SetEventAttribute("COUNT", MainMenu.instand.hostGameManager.playerInviteItemList.Count)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log("Error: " + x.Errors.JSON);
                    MainMenu.instand.panelLoading.SetActive(false);
                    reasonDisconnect = x.Errors.JSON;
                    IsDisconnect = true;
                }
                else
                {
                    MainMenu.instand.hostGameManager.PlayerInviteItem = ReadUserList(x.ScriptData.GetGSData("players"));
                    MainMenu.instand.panelLoading.SetActive(false);
                }
            }
            );
        }
        // Invites a player to the host room the player is in (the room "HOST|id" and its map); the server sends him
        // an "INVITE" message. Answer: nothing is read; an error is only logged (the invitation is lost).
        public void InviteGoToRoom(string uid)
        {
            // Must be called while in a Photon room whose name starts with "HOST|" and whose
            // custom properties hold mapID. The first five characters of the name are cut off, so
            // room "HOST|abc" sends ROOMID "abc".
            new LogEventRequest()
            .SetEventKey("INVITEGOTOROOM")
            .SetEventAttribute("ID", uid)
            .SetEventAttribute("MAPID", PhotonNetwork.room.CustomProperties["mapID"].ToString())
            .SetEventAttribute("ROOMID", PhotonNetwork.room.Name.Substring("HOST|".Length))
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log(x.Errors.JSON);
                }
            }
            );
        }
        // Answer: players, today's board from first place, at most 20 (a list of players, Score today's score).
        public void GetLeaderboardToday()
        {
            // No retry: a single error raises the disconnect state. The board replaces
            // LeaderboardsToday, ranked 1, 2, ... in the server's order.
            new LogEventRequest()
            .SetEventKey("GETLEADERBOARDTODAY")
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log("Error: " + x.Errors.JSON);
                    MainMenu.instand.panelLoading.SetActive(false);
                    reasonDisconnect = x.Errors.JSON;
                    IsDisconnect = true;
                }
                else
                {
                    MainMenu.instand.leaderboardManager.LeaderboardsToday = ReadUserList(x.ScriptData.GetGSData("players"));
                    MainMenu.instand.panelLoading.SetActive(false);
                }
            }
            );
        }
        // Answer: players, this week's board from first place, at most 20 (a list of players, Score this week's score);
        // rank (int), the player's place this week, -1 when he has none; score (long), his score this week.
        public void GetLeaderboardWeekly()
        {
            new LogEventRequest()
            .SetEventKey("GETLEADERBOARDWEEKLY")
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log("Error: " + x.Errors.JSON);
                    MainMenu.instand.panelLoading.SetActive(false);
                    reasonDisconnect = x.Errors.JSON;
                    IsDisconnect = true;
                }
                else
                {
                    LeaderboardManager leaderboardManager = MainMenu.instand.leaderboardManager;
                    // A missing rank reads -1, the same value the server uses for having no place
                    // this week.
                    leaderboardManager.IDInRankWeek = x.ScriptData.GetInt("rank").GetValueOrDefault(-1);
                    leaderboardManager.ScoreWeek = x.ScriptData.GetLong("score").GetValueOrDefault();
                    leaderboardManager.LeaderboardsThisWeek = ReadUserList(x.ScriptData.GetGSData("players"));
                    MainMenu.instand.panelLoading.SetActive(false);
                }
            }
            );
        }
        // The level-up reward. Answer: coin, gem, skillCard, skinCard (int), the player's balances
        // after it.
        public void BonusLevelUp(int coin, int gem, int skillCard, int skinCard, int retryTime = 2)
        {
            // Sends the amounts to grant and gets back totals. The four balances are replaced, not
            // added to, so the local values always end as the server's numbers.
            new LogEventRequest()
            .SetEventKey("BONUSLEVELUP")
            .SetEventAttribute("COIN", coin)
            .SetEventAttribute("GEM", gem)
            .SetEventAttribute("SKILLCARD", skillCard)
            .SetEventAttribute("SKINCARD", skinCard)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        BonusLevelUp(coin, gem, skillCard, skinCard, retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.coin = x.ScriptData.GetInt("coin").GetValueOrDefault();
                    applicationUser.gem = x.ScriptData.GetInt("gem").GetValueOrDefault();
                    applicationUser.skillCard = x.ScriptData.GetInt("skillCard").GetValueOrDefault();
                    applicationUser.skinCard = x.ScriptData.GetInt("skinCard").GetValueOrDefault();
                    CheckEarnEffect();
                }
            }
            );
        }
        // Answer: achievements, the five that SendAchieInfo counts, in its order (kills, coins, galaxy stones, first
        // places, minutes alive): {"0": achievement, ...}, each {name (string), level (int), progress (long, the
        // count so far)}. Each shows on a row of the achievement list: its name, level and progress.
        public void LoadAchieInfo(int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("LOADACHIE")
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        LoadAchieInfo(retryTime - 1);
                    }
                }
                else
                {
                    // Writes directly into the rows of the third scroll list: achievement i goes
                    // to child i, whose children 0, 1 and 2 hold name, level and progress. The
                    // content must already have a row for each achievement, or GetChild throws.
                    GSData achievements = x.ScriptData.GetGSData("achievements");
                    for (int i = 0; achievements.ContainsKey(i.ToString()); i++)
                    {
                        GSData achievement = achievements.GetGSData(i.ToString());
                        Transform row = MainMenu.instand.scrollList[2].content.GetChild(i);
                        row.GetChild(0).GetComponent<Text>().text = achievement.GetString("name");
                        // GetInt and GetLong return nullable values, so a missing level or
                        // progress prints as empty text.
                        row.GetChild(1).GetComponent<Text>().text = achievement.GetInt("level").ToString();
                        row.GetChild(2).GetComponent<Text>().text = achievement.GetLong("progress").ToString();
                    }
                }
            }
            );
        }
        // Answer: coin (int), the player's coins after the change.
        public void ChangeCoin(int coin, int retryTime = 2)
        {
            // coin is sent as given, and the answer is the new total, which replaces the local
            // one. An increase plays the coin effect when a menu is open.
            new LogEventRequest()
            .SetEventKey("CHANGECOIN")
            .SetEventAttribute("COIN", coin)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ChangeCoin(coin, retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.coin = x.ScriptData.GetInt("coin").GetValueOrDefault();
                    CheckEarnEffect();
                }
            }
            );
        }
        // Answer: gem (int), the player's gems after the change.
        public void ChangeGem(int gem, int retryTime = 2)
        {
            // Same shape as ChangeCoin: the server's gem total replaces the local value, and an
            // increase is animated when a menu exists.
            new LogEventRequest()
            .SetEventKey("CHANGEGEM")
            .SetEventAttribute("GEM", gem)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ChangeGem(gem, retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.gem = x.ScriptData.GetInt("gem").GetValueOrDefault();
                    CheckEarnEffect();
                }
            }
            );
        }
        // Moves the player one tutorial step on; the step counts at once, as callers may send two in a row.
        // Answer: tutorial (int), the tutorial step the server keeps.
        public void ChangeTutorial()
        {
            applicationUser.tutorial++;
            new LogEventRequest()
            .SetEventKey("CHANGETUTORIAL")
            .SetEventAttribute("TUTORIAL", applicationUser.tutorial)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log("Error: " + x.Errors.JSON);
                    reasonDisconnect = x.Errors.JSON;
                    IsDisconnect = true;
                }
                else
                {
                    // The server's step replaces the local counter, so the server's value wins
                    // whenever the two differ.
                    applicationUser.tutorial = x.ScriptData.GetInt("tutorial").GetValueOrDefault();
                }
            }
            );
        }
        // Answer: success (int: 1 the code is good, else unknown or used), coin, gem, EXP (int), what
        // the code gives; they are added to the player's.
        public void UseGiftCode(string code)
        {
            // Unlike the requests that return totals, this one returns the code's amounts. They
            // are added locally only when success is 1. The popup always receives success and the
            // three amounts.
            new LogEventRequest()
            .SetEventKey("USEGIFTCODE")
            .SetEventAttribute("CODE", code)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log("Error: " + x.Errors.JSON);
                    reasonDisconnect = x.Errors.JSON;
                    MainMenu.instand.panelLoading.SetActive(false);
                    IsDisconnect = true;
                }
                else
                {
                    int success = x.ScriptData.GetInt("success").GetValueOrDefault();
                    int coin = x.ScriptData.GetInt("coin").GetValueOrDefault();
                    int gem = x.ScriptData.GetInt("gem").GetValueOrDefault();
                    int exp = x.ScriptData.GetInt("EXP").GetValueOrDefault();
                    if (success == 1)
                    {
                        applicationUser.coin += coin;
                        applicationUser.gem += gem;
                        applicationUser.EXP += exp;
                        MainMenu.instand.LoadProfileUser();
                    }
                    MainMenu.instand.panelLoading.SetActive(false);
                    MainMenu.instand.PopupAfterSendCode(success, coin, gem, exp);
                }
            }
            );
        }
        // ADDFRIEND, ACCEPTFRIEND and UNFRIEND: USERID, the other player, and MYUSERID, the player.
        // Answer: success (int), read for ADDFRIEND and ACCEPTFRIEND: 1 the request is sent, 2 they are friends now,
        // -2 the other's friend list is full, -3 the player's is full, anything else the request failed.
        // UNFRIEND's answer is not read: they are no longer friends, and no request is left between them.
        private void SendFriendEvent(string eventKey, UserItem user, Action<int> answered, int retryTime)
        {
            // Shared by the six friend actions. answered runs only when an answer arrives without
            // errors, and receives success, or 0 when it is missing. A final failure after the
            // retries raises the disconnect state and never calls answered.
            new LogEventRequest()
            .SetEventKey(eventKey)
            .SetEventAttribute("USERID", user.UID)
            .SetEventAttribute("MYUSERID", applicationUser.userID)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        SendFriendEvent(eventKey, user, answered, retryTime - 1);
                    }
                }
                else
                {
                    answered(x.ScriptData.GetInt("success").GetValueOrDefault());
                    // After the rows, which show the loading panel when they are filled again.
                    MainMenu.instand.panelLoading.SetActive(false);
                }
            }
            );
        }

        /// <summary>
        /// Handles the answers to both ADDFRIEND and ACCEPTFRIEND. Code 1 records an outgoing
        /// request; code 2 makes the player a friend and clears both of his pending entries. -2 and
        /// -3 report whose list is full, and anything else, including 0 from a missing success,
        /// reports a failed request. The panels are refreshed in every case.
        /// </summary>
        private void FriendRequestAnswered(UserItem user, int success)
        {
            if (success == 1)
            {
                // Removing before adding keeps a single entry for the player when a request is
                // sent to him twice.
                RemoveUser(myListFriendsNotok, user.UID);
                myListFriendsNotok.Add(user);
                MainMenu.instand.RequestSentSuccessfully();
            }
            else if (success == 2)
            {
                RemoveUser(myListFriendsNotaccept, user.UID);
                RemoveUser(myListFriendsNotok, user.UID);
                RemoveUser(myListFriends, user.UID);
                myListFriends.Add(user);
                MainMenu.instand.RequestAddFriendSuccessfully();
            }
            else if (success == -2)
            {
                MainMenu.instand.TargetFullFriendList(user.DisplayName);
            }
            else if (success == -3)
            {
                MainMenu.instand.OwnFullFriendList(user.DisplayName);
            }
            else
            {
                MainMenu.instand.RequestSenddingFailed();
            }
            RefreshFriendPanels();
        }

        /// <summary>
        /// Runs for any UNFRIEND answer, since its success is not read, and takes the player out of
        /// all three lists.
        /// </summary>
        private void Unfriended(UserItem user)
        {
            RemoveUser(myListFriends, user.UID);
            RemoveUser(myListFriendsNotaccept, user.UID);
            RemoveUser(myListFriendsNotok, user.UID);
            RefreshFriendPanels();
        }

        // The other player's profile, when it is open, shows the new state of its player.
        private void RefreshOtherProfile()
        {
            // An open profile is given its own Item again, so it redraws with the changed lists. A
            // closed profile is left alone.
            OtherProfileController otherProfile = MainMenu.instand.otherProfileController;
            if (otherProfile.gameObject.activeInHierarchy)
            {
                otherProfile.Item = otherProfile.Item;
            }
        }

        public void UnFriend(UserItem item, int retryTime = 2)
        {
            // The unfriend confirmation popup closes only once the server has answered. On a final
            // failure it stays open.
            SendFriendEvent("UNFRIEND", item, (success) =>
            {
                Unfriended(item);
                MainMenu.instand.otherProfileController.popupUnfriend.gameObject.SetActive(false);
                RefreshOtherProfile();
            }, retryTime);
        }

        public void AcceptFriends(UserItem item, int retryTime = 2)
        {
            // The ACCEPTFRIEND code goes through FriendRequestAnswered like the ADDFRIEND code, so
            // a successful accept, code 2, moves the player into myListFriends.
            SendFriendEvent("ACCEPTFRIEND", item, (success) =>
            {
                FriendRequestAnswered(item, success);
                RefreshOtherProfile();
            }, retryTime);
        }

        public void AddFriend(UserItem item, int retryTime = 2)
        {
            SendFriendEvent("ADDFRIEND", item, (success) =>
            {
                FriendRequestAnswered(item, success);
                RefreshOtherProfile();
            }, retryTime);
        }
        // Bans the player for duration seconds. Answer: nothing the game reads; the menu then shows the ban screen.
        public void BannedPlayer(string reason, int duration)
        {
            // No retry. The ban screen shows the reason and duration passed in, not values read
            // back from the server. With no menu, only the request is sent.
            new LogEventRequest()
            .SetEventKey("BANNEDPLAYER")
            .SetEventAttribute("REASON", reason)
            .SetEventAttribute("DURATION", duration)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log("Error: " + x.Errors.JSON);
                    reasonDisconnect = x.Errors.JSON;
                    IsDisconnect = true;
                }
                else if (MainMenu.instand != null)
                {
                    MainMenu.instand.bannedController.Show(reason, duration);
                }
            }
            );
        }
        // The search row shows the new state of its player.
        public void UnFriend(PlayerFindItem item, int retryTime = 2)
        {
            // The row's player is captured before the request, and the callback changes the lists
            // by that player's UID.
            UserItem user = item.Item;
            SendFriendEvent("UNFRIEND", user, (success) =>
            {
                Unfriended(user);
                item.Item = item.Item;
            }, retryTime);
        }

        public void AcceptFriends(PlayerFindItem item, int retryTime = 2)
        {
            UserItem user = item.Item;
            SendFriendEvent("ACCEPTFRIEND", user, (success) =>
            {
                FriendRequestAnswered(user, success);
                item.Item = item.Item;
            }, retryTime);
        }

        public void AddFriend(PlayerFindItem item, int retryTime = 2)
        {
            UserItem user = item.Item;
            SendFriendEvent("ADDFRIEND", user, (success) =>
            {
                FriendRequestAnswered(user, success);
                item.Item = item.Item;
            }, retryTime);
        }

        // A player of the room roster, known there only by his name (PhotonPlayer.NickName, his display name).
        // Answer: as GetInfomationUser(UserItem).
        public void GetInfomationUser(PlayerItem item, int retryTime = 2)
        {
            // Handles the answer the same way as the UID overload, including the retries and
            // ShowOtherProfile.
            new LogEventRequest()
            .SetEventKey("GETUSERINFO")
            .SetEventAttribute("NAME", item.PhotonPlayer.NickName)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        GetInfomationUser(item, retryTime - 1);
                    }
                }
                else
                {
                    ShowOtherProfile(x.ScriptData.GetGSData("user"));
                }
            }
            );
        }

        // The server sends the line to the players of the region as a "CHAT" message.
        // Answer: nothing is read; an error is only logged (the line is lost, the chat already shows it).
        public void SendChatRegion(string message)
        {
            // Sent once: no retry, and no disconnect state on an error, unlike most requests here.
            new LogEventRequest()
            .SetEventKey("CHATREGION")
            .SetEventAttribute("REGION", PhotonNetwork.PhotonServerSettings.PreferredRegion.ToString())
            .SetEventAttribute("MESSAGE", message)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log(x.Errors.JSON);
                }
            }
            );
        }
        // A skill's stats are read when it is made: a new level is a new Skill, in the player's list,
        // the skill list and the open skill panel.
        private void SetSkillLevel(int idSkill, int level)
        {
            // Replaces every SkillUser entry with that ID by the new Skill. The same object then
            // goes into the menu slot indexed by the ID and to the skill detail panel. A skill
            // missing from SkillUser is not added to it.
            Skill skill = new Skill(idSkill, level);
            for (int i = 0; i < applicationUser.SkillUser.Count; i++)
            {
                if (applicationUser.SkillUser[i].IDSkill == idSkill)
                {
                    applicationUser.SkillUser[i] = skill;
                }
            }
            MainMenu.instand.listSkillItem[idSkill].Item = skill;
            MainMenu.instand.skillDetailPanel.PressUpgradeFromListSkill(skill);
        }

        // Upgrade for skill cards and coins. Answer: success (int: 1 upgraded, -1 not enough cards or
        // coins, -2 already at the top level), level (int), the skill's level, coin and skillCard
        // (int), the player's after it.
        public void UpgradeSkillVer2(Skill skill, int retryTime = 2)
        {
            // The new level comes from the answer, not from the skill passed in, and the coin and
            // skill-card totals are replaced. Any failure code is only logged. The loading panel
            // is hidden on every answer.
            new LogEventRequest()
            .SetEventKey("UPGRADESKILLVER2")
            .SetEventAttribute("ID", skill.IDSkill)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        MainMenu.instand.panelLoading.SetActive(false);
                        IsDisconnect = true;
                    }
                    else
                    {
                        UpgradeSkillVer2(skill, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.ScriptData.JSON);
                    int success = x.ScriptData.GetInt("success").GetValueOrDefault();
                    if (success == 1)
                    {
                        applicationUser.coin = x.ScriptData.GetInt("coin").GetValueOrDefault();
                        applicationUser.skillCard = x.ScriptData.GetInt("skillCard").GetValueOrDefault();
                        SetSkillLevel(skill.IDSkill, x.ScriptData.GetInt("level").GetValueOrDefault());
                        MainMenu.instand.LoadInfomationUser2();
                    }
                    else
                    {
                        Debug.Log("Khong the nang cap skill: " + success);
                    }
                    MainMenu.instand.panelLoading.SetActive(false);
                }
            }
            );
        }

        // The older upgrade, for coins only. Answer: success (int: 1 upgraded, -1 not enough coins,
        // -2 already at the top level), level (int), the skill's level, coin (int), the player's.
        public void UpgradeSkill(int idSkill)
        {
            // No retry, unlike UpgradeSkillVer2. Only coins are replaced, since this upgrade
            // spends no cards.
            new LogEventRequest()
            .SetEventKey("UPGRADESKILL")
            .SetEventAttribute("ID", idSkill)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log("Error: " + x.Errors.JSON);
                    reasonDisconnect = x.Errors.JSON;
                    MainMenu.instand.panelLoading.SetActive(false);
                    IsDisconnect = true;
                }
                else
                {
                    Debug.Log(x.ScriptData.JSON);
                    int success = x.ScriptData.GetInt("success").GetValueOrDefault();
                    if (success == 1)
                    {
                        applicationUser.coin = x.ScriptData.GetInt("coin").GetValueOrDefault();
                        SetSkillLevel(idSkill, x.ScriptData.GetInt("level").GetValueOrDefault());
                        MainMenu.instand.LoadInfomationUser2();
                    }
                    else
                    {
                        Debug.Log("Khong the nang cap skill: " + success);
                    }
                    MainMenu.instand.panelLoading.SetActive(false);
                }
            }
            );
        }
        // type: "COUNTRY" (the player's country) or "WORLD".
        // Answer: players, the board by trophies from first place (a list of players); rank (int), the player's place on it.
        public void GetTotalLeaderboard(string type, int count, int offset)
        {
            // A missing rank reads 0 here, unlike the weekly board's -1. The list is ranked from 1
            // within the page that OFFSET selects.
            new LogEventRequest()
            .SetEventKey("GETTOTALLEADERBOARD")
            .SetEventAttribute("TYPE", type)
            .SetEventAttribute("COUNT", count)
            .SetEventAttribute("OFFSET", offset)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log("Error: " + x.Errors.JSON);
                    MainMenu.instand.panelLoading.SetActive(false);
                    reasonDisconnect = x.Errors.JSON;
                    IsDisconnect = true;
                }
                else
                {
                    MainMenu.instand.totalLeaderboardManager.myRankID = x.ScriptData.GetInt("rank").GetValueOrDefault();
                    MainMenu.instand.totalLeaderboardManager.LeaderboardInfo = ReadUserList(x.ScriptData.GetGSData("players"));
                    MainMenu.instand.panelLoading.SetActive(false);
                }
            }
            );
        }
        // Answer: EXP (int), the player's total EXP after the change.
        public void ChangeEXP(int exp, int retryTime = 2)
        {
            // The answer's EXP replaces the local total, and the level check then compares it
            // against oldApplicationUser.
            new LogEventRequest()
            .SetEventKey("CHANGEEXP")
            .SetEventAttribute("EXP", exp)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ChangeEXP(exp, retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.EXP = x.ScriptData.GetInt("EXP").GetValueOrDefault();
                    // After a battle the menu is gone: it shows the new level when it opens again.
                    CheckEarnEffectEXP();
                    if (MainMenu.instand != null)
                    {
                        MainMenu.instand.LoadProfileUser();
                    }
                }
            }
            );
        }
        // Answer: Score (long), the player's trophies after the change.
        public void ChangeScore(int score, int retryTime = 2)
        {
            // The local trophy count is replaced by the server's total. The info and profile
            // panels redraw when a menu exists.
            new LogEventRequest()
            .SetEventKey("CHANGESCORE")
            .SetEventAttribute("SCORE", score)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ChangeScore(score, retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.Score = x.ScriptData.GetLong("Score").GetValueOrDefault();
                    if (MainMenu.instand != null)
                    {
                        MainMenu.instand.LoadInfomationUser();
                        MainMenu.instand.LoadProfileUser();
                    }
                }
            }
            );
        }
        // Answer: battle, rankno1, galaxystone, destroy (int), the player's totals after this battle.
        public void ChangeBattle(bool isTop1, int galaxyStone, int destroyed, int retryTime = 2)
        {
            // RANKNO1 is sent as 1 or 0. No battle count is sent; the new battle total comes back
            // with the other three, and all four replace the local values.
            new LogEventRequest()
            .SetEventKey("CHANGEBATTLE")
            .SetEventAttribute("RANKNO1", isTop1 ? 1 : 0)
            .SetEventAttribute("GALAXYSTONE", galaxyStone)
            .SetEventAttribute("DESTROY", destroyed)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ChangeBattle(isTop1, galaxyStone, destroyed, retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.battle = x.ScriptData.GetInt("battle").GetValueOrDefault();
                    applicationUser.rankno1 = x.ScriptData.GetInt("rankno1").GetValueOrDefault();
                    applicationUser.galaxystone = x.ScriptData.GetInt("galaxystone").GetValueOrDefault();
                    applicationUser.destroy = x.ScriptData.GetInt("destroy").GetValueOrDefault();
                    if (MainMenu.instand != null)
                    {
                        MainMenu.instand.LoadProfileUser();
                    }
                }
            }
            );
        }
        // Answer: beststreak (int), the player's best streak after the change.
        public void ChangeBestStreak(int streak, int retryTime = 2)
        {
            // The local value is replaced by the server's answer, whatever streak was sent.
            new LogEventRequest()
            .SetEventKey("CHANGEBESTSTREAK")
            .SetEventAttribute("BESTSTREAK", streak)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ChangeBestStreak(streak, retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.beststreak = x.ScriptData.GetInt("beststreak").GetValueOrDefault();
                    if (MainMenu.instand != null)
                    {
                        MainMenu.instand.LoadProfileUser();
                    }
                }
            }
            );
        }
        // A random battle's counts towards the achievements (top1: 1 when first). Answer: not read.
        public void SendAchieInfo(int destroyed, int coin, int galaxyStone, int top1, int aliveMin, int retryTime = 2)
        {
            // Sends this battle's counts for the five achievements LoadAchieInfo shows, in the
            // same order. A successful answer is not read.
            new LogEventRequest()
            .SetEventKey("SENDACHIE")
            .SetEventAttribute("DESTROY", destroyed)
            .SetEventAttribute("COIN", coin)
            .SetEventAttribute("GALAXYSTONE", galaxyStone)
            .SetEventAttribute("TOP1", top1)
            .SetEventAttribute("ALIVEMIN", aliveMin)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        SendAchieInfo(destroyed, coin, galaxyStone, top1, aliveMin, retryTime - 1);
                    }
                }
            }
            );
        }

        #endregion

        /// <summary>
        /// retryTime defaults to 3, so the list is sent at most four times. On success the social
        /// manager's list of Facebook names is cleared, and the answer is only logged.
        /// </summary>
        private void InviteFBFriend(GSRequestData gsRequestData, int retryTime = 3)
        {
            new LogEventRequest()
            .SetEventKey("INVITEFBFRIEND")
            .SetEventAttribute("MYUSERID", applicationUser.userID)
            .SetEventAttribute("FRIENDLISTS", gsRequestData)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        InviteFBFriend(gsRequestData, retryTime - 1);
                    }
                }
                else
                {
                    MainMenu.instand.socialManager.fbNameArray.Clear();
                    Debug.Log(x.JSONString);
                }
            }
            );
        }

        public void InviteFBFriend(List<string> listFriendName)
        {
            // Wraps the names as a string list under "list", which the private overload sends as
            // FRIENDLISTS.
            GSRequestData gsRequestData = new GSRequestData();
            gsRequestData.AddStringList("list",listFriendName);
            InviteFBFriend(gsRequestData);
        }

        /// <summary>
        /// Sends the friends' user IDs under "list", the gift content, and the player's current
        /// SendC as COUNT. No retry, nothing read back, and SendC is not changed locally.
        /// </summary>
        public void SendGift(List<string> friendUserIDs, string content)
        {
            GSRequestData data = new GSRequestData();

            data.AddStringList("list", friendUserIDs);

            new LogEventRequest()
            .SetEventKey("SENDGIFT")
            .SetEventAttribute("LIST", data)
            .SetEventAttribute("CONTENT", content)
            .SetEventAttribute("COUNT", applicationUser.SendC)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log(x.Errors.JSON);
                    reasonDisconnect = x.Errors.JSON;
                    IsDisconnect = true;
                }
            }
            );
        }

        /// <summary>
        /// Claims a gift from userIDSendTo and sends ts as whole milliseconds. Balances present in
        /// the answer replace the local ones; they arrive as strings and are parsed with int.Parse.
        /// When energy is present it sets nextUpdateEnergy. The matching SENDFROM entry moves to
        /// hadReceivedGift.
        /// </summary>
        public void ReceiveSendGift(string userIDSendTo, string content, double ts, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("RECEIVESENDGIFT")
            .SetEventAttribute("USERID", userIDSendTo)
            .SetEventAttribute("CONTENT", content)
            .SetEventAttribute("TS", (long)ts)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);

                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ReceiveSendGift(userIDSendTo, content, ts, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);

                    if (x.ScriptData.ContainsKey("coin"))
                    {
                        applicationUser.coin = int.Parse(x.ScriptData.GetString("coin"));
                    }
                    if (x.ScriptData.ContainsKey("gem"))
                    {
                        applicationUser.gem = int.Parse(x.ScriptData.GetString("gem"));
                    }
                    if (x.ScriptData.ContainsKey("EXP"))
                    {
                        applicationUser.EXP = int.Parse(x.ScriptData.GetString("EXP"));
                    }
                    if (x.ScriptData.ContainsKey("energy"))
                    {
                        applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    }
                    CheckEarnEffect();

                    // Only the first matching entry moves. The break right after Remove is
                    // required, because a List changed during foreach throws on the next step of
                    // the loop.
                    foreach (var item in instance.myReceiveGift)
                    {
                        if (item.UID == userIDSendTo && item.typeGift == GiftItem.TypeGift.SENDFROM)
                        {

                            hadReceivedGift.Add(item);
                            Debug.Log(item.UID);
                            instance.myReceiveGift.Remove(item);
                            break;
                        }
                    }
                    MainMenu.instand.LoadProfileUser();
                    MainMenu.instand.panelLoading.SetActive(false);
                    if (MainMenu.instand.socialManager.giftSocialManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                    }
                }
            }
            );
        }

        /// <summary>
        /// Claims without recording: the first matching SENDFROM entry leaves myReceiveGift but is
        /// not added to hadReceivedGift. Here CheckEarnEffect runs after the panels redraw, not
        /// before.
        /// </summary>
        public void ReceiveSendGiftNotReturn(string userIDSendTo, string content, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("RECEIVESENDGIFTNOTRETURN")
            .SetEventAttribute("USERID", userIDSendTo)
            .SetEventAttribute("CONTENT", content)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ReceiveSendGiftNotReturn(userIDSendTo, content, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);
                    if (x.ScriptData.ContainsKey("coin"))
                    {
                        applicationUser.coin = int.Parse(x.ScriptData.GetString("coin"));
                    }
                    if (x.ScriptData.ContainsKey("gem"))
                    {
                        applicationUser.gem = int.Parse(x.ScriptData.GetString("gem"));
                    }
                    if (x.ScriptData.ContainsKey("EXP"))
                    {
                        applicationUser.EXP = int.Parse(x.ScriptData.GetString("EXP"));
                    }
                    if (x.ScriptData.ContainsKey("energy"))
                    {
                        applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    }

                    foreach (var item in instance.myReceiveGift)
                    {
                        if (item.UID == userIDSendTo && item.typeGift == GiftItem.TypeGift.SENDFROM)
                        {

                            instance.myReceiveGift.Remove(item);
                            break;
                        }
                    }
                    MainMenu.instand.LoadProfileUser();
                    MainMenu.instand.panelLoading.SetActive(false);
                    if (MainMenu.instand.socialManager.giftSocialManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                    }
                    CheckEarnEffect();
                }
            }
            );
        }

        /// <summary>
        /// Claims an INVITE gift from userIDInvite. Balances present in the answer replace the
        /// local ones, and the first matching entry leaves myReceiveGift.
        /// </summary>
        public void ReceiveInviteGiftOK(string userIDInvite, string content, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("RECEIVEINVITEGIFTOK")
            .SetEventAttribute("USERID", userIDInvite)
            .SetEventAttribute("CONTENT", content)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ReceiveInviteGiftOK(userIDInvite, content, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);
                    if (x.ScriptData.ContainsKey("coin"))
                    {
                        applicationUser.coin = int.Parse(x.ScriptData.GetString("coin"));
                    }
                    if (x.ScriptData.ContainsKey("gem"))
                    {
                        applicationUser.gem = int.Parse(x.ScriptData.GetString("gem"));
                    }
                    if (x.ScriptData.ContainsKey("EXP"))
                    {
                        applicationUser.EXP = int.Parse(x.ScriptData.GetString("EXP"));
                    }
                    if (x.ScriptData.ContainsKey("energy"))
                    {
                        applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    }
                    CheckEarnEffect();

                    foreach (var item in instance.myReceiveGift)
                    {
                        if (item.UID == userIDInvite && item.typeGift == GiftItem.TypeGift.INVITE)
                        {

                            instance.myReceiveGift.Remove(item);
                            break;
                        }
                    }
                    MainMenu.instand.LoadProfileUser();
                    MainMenu.instand.panelLoading.SetActive(false);
                    if (MainMenu.instand.socialManager.giftSocialManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                    }
                }
            }
            );
        }

        /// <summary>
        /// Claims a SENDTO gift from userIDSendFrom. As with SENDFROM in ReceiveSendGift, the first
        /// matching entry moves from myReceiveGift to hadReceivedGift.
        /// </summary>
        public void ReceiveSendGiftOK(string userIDSendFrom, string content, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("RECEIVESENDGIFTOK")
            .SetEventAttribute("USERID", userIDSendFrom)
            .SetEventAttribute("CONTENT", content)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ReceiveSendGiftOK(userIDSendFrom, content, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);
                    if (x.ScriptData.ContainsKey("coin"))
                    {
                        applicationUser.coin = int.Parse(x.ScriptData.GetString("coin"));
                    }
                    if (x.ScriptData.ContainsKey("gem"))
                    {
                        applicationUser.gem = int.Parse(x.ScriptData.GetString("gem"));
                    }
                    if (x.ScriptData.ContainsKey("EXP"))
                    {
                        applicationUser.EXP = int.Parse(x.ScriptData.GetString("EXP"));
                    }
                    if (x.ScriptData.ContainsKey("energy"))
                    {
                        applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    }
                    CheckEarnEffect();

                    foreach (var item in instance.myReceiveGift)
                    {
                        if (item.UID == userIDSendFrom && item.typeGift == GiftItem.TypeGift.SENDTO)
                        {

                            instance.hadReceivedGift.Add(item);
                            instance.myReceiveGift.Remove(item);
                            break;
                        }
                    }
                    MainMenu.instand.LoadProfileUser();
                    MainMenu.instand.panelLoading.SetActive(false);
                    if (MainMenu.instand.socialManager.giftSocialManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                    }
                }
            }
            );
        }

        /// <summary>
        /// Only energy is read back, into nextUpdateEnergy. The first REQUESTENERGYTO entry from
        /// that player leaves myReceiveGift, and an open gift panel is rebuilt.
        /// </summary>
        public void ReceiveRequestEnergyOK(string userIDRequestFrom, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("RECEIREQUESTENERGYGIFTOK")
            .SetEventAttribute("USERID", userIDRequestFrom)
            .SetEventAttribute("TS", 1)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ReceiveRequestEnergyOK(userIDRequestFrom, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);
                    if (x.ScriptData.ContainsKey("energy"))
                    {
                        applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    }
                    foreach (var item in instance.myReceiveGift)
                    {
                        if (item.UID == userIDRequestFrom && item.typeGift == GiftItem.TypeGift.REQUESTENERGYTO)
                        {

                            instance.myReceiveGift.Remove(item);
                            break;
                        }
                    }
                    MainMenu.instand.panelLoading.SetActive(false);
                    if (MainMenu.instand.socialManager.giftSocialManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                    }
                }
            }
            );
        }

        /// <summary>
        /// Sends the friends' IDs and the player's EnergyC as COUNT. Nothing but a log line is
        /// taken from the answer, and EnergyC is not changed locally.
        /// </summary>
        public void RequestEnergyGift(List<string> friendUserIDs, int retryTime = 2)
        {
            GSRequestData data = new GSRequestData();

            data.AddStringList("list", friendUserIDs);

            new LogEventRequest()
            .SetEventKey("REQUESTENERGYGIFT")
            .SetEventAttribute("LIST", data)
            .SetEventAttribute("COUNT", applicationUser.EnergyC)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        RequestEnergyGift(friendUserIDs, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);

                    MainMenu.instand.panelLoading.SetActive(false);
                }
            }
            );
        }

        /// <summary>
        /// Handles an energy request of type REQUESTENERGYFROM from that player, sending its time
        /// as whole milliseconds. The entry leaves myReceiveGift, and no balance is read from the
        /// answer.
        /// </summary>
        public void ReceiveRequestEnergyGift(string userIDRequestTo, double ts, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("RECEIVEREQUESTENERGY")
            .SetEventAttribute("USERID", userIDRequestTo)
            .SetEventAttribute("TS", (long)ts)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ReceiveRequestEnergyGift(userIDRequestTo, ts, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);

                    foreach (var item in instance.myReceiveGift)
                    {
                        if (item.UID == userIDRequestTo && item.typeGift == GiftItem.TypeGift.REQUESTENERGYFROM)
                        {

                            instance.myReceiveGift.Remove(item);
                            break;
                        }
                    }
                    MainMenu.instand.panelLoading.gameObject.SetActive(false);
                    if (MainMenu.instand.socialManager.giftSocialManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                    }
                }
            }
            );
        }


        /// <summary>
        /// Waits up to 15 seconds for the answer. gem comes back as a string parsed with int.Parse,
        /// and energy comes back as nextUpdateEnergy. OpenOutOfEnergy is called after both values
        /// have changed.
        /// </summary>
        public void RefillAllEnergy(int GemNeedToReFill, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("REFILLALLENERGY")
            .SetEventAttribute("GEM", GemNeedToReFill)
            .SetMaxResponseTimeInSeconds(15)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        RefillAllEnergy(GemNeedToReFill, retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    applicationUser.gem = int.Parse(x.ScriptData.GetString("gem"));
                    MainMenu.instand.outOfEnergyManager.OpenOutOfEnergy();
                    MainMenu.instand.LoadInfomationUser2();
                    MainMenu.instand.panelLoading.gameObject.SetActive(false);
                }
            }
            );
        }

        /// <summary>
        /// Same 15-second limit as RefillAllEnergy. Only energy is read back; no gem balance
        /// changes here.
        /// </summary>
        public void UnlimitedEnergy(int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("UNLIMITEDENERGY")
            .SetMaxResponseTimeInSeconds(15)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        UnlimitedEnergy(retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();

                    MainMenu.instand.LoadInfomationUser2();
                    MainMenu.instand.panelLoading.gameObject.SetActive(false);
                }
            }
            );
        }

        /// <summary>
        /// Only nextUpdateEnergy is read back and no panel is touched, so this request works with
        /// or without a menu.
        /// </summary>
        public void SubEnergy(int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("SUBENERGY")
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        SubEnergy(retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                }
            }
            );
        }

        /// <summary>
        /// Same shape as SubEnergy, with the ADDENERGY event. The log line is written before each
        /// send, retries included.
        /// </summary>
        public void AddEnergy(int retryTime = 2)
        {
            Debug.Log("AddEnergy thằng nào gọi ra đây!");
            new LogEventRequest()
                .SetEventKey("ADDENERGY")
                .Send((x) =>
                {
                    if (x.HasErrors)
                    {
                        if (retryTime < 1)
                        {
                            Debug.Log("Error: " + x.Errors.JSON);
                            reasonDisconnect = x.Errors.JSON;
                            IsDisconnect = true;
                        }
                        else
                        {
                            AddEnergy(retryTime - 1);
                        }
                    }
                    else
                    {
                        applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    }
                }
            );
        }

        /// <summary>
        /// boxCard comes back as "count|type". Example: "7|2" gives 7 box cards and box type 2;
        /// with the menu open, the treasure text shows 7/N and the bar fills 7/N, where N is
        /// intBoxCardToOpen[2]. The type must be a valid index of that table.
        /// </summary>
        public void ChangeBoxCard(int count, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("CHANGEBOXCARD")
            .SetEventAttribute("COUNT", count)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);

                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ChangeBoxCard(count, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.ScriptData.JSON);
                    string[] boxCardAndType = x.ScriptData.GetString("boxCard").Split('|');
                    applicationUser.boxCard = int.Parse(boxCardAndType[0]);
                    applicationUser.typeBoxCard = byte.Parse(boxCardAndType[1]);
                    if (MainMenu.instand != null)
                    {
                        // The 1.0f makes the division floating point. Integer division would leave
                        // the bar empty until the count reached N.
                        MainMenu.instand.treasureManager.textInScene.text = applicationUser.boxCard + "/" + TreasureManager.intBoxCardToOpen[applicationUser.typeBoxCard];

                        MainMenu.instand.treasureManager.processInScene.fillAmount = applicationUser.boxCard * 1.0f / TreasureManager.intBoxCardToOpen[applicationUser.typeBoxCard];
                        MainMenu.instand.treasureManager.SetID(applicationUser.typeBoxCard);
                    }

                    CheckEarnEffect();

                }
            }
            );
        }

        /// <summary>
        /// The opening animation starts before the request. The default retryTime of 0 means a
        /// single send, and each retry starts the animation again. success -1 closes the treasure
        /// panel, 1 applies the result, and any other value changes nothing.
        /// </summary>
        public void OpenBox(int retryTime = 0)
        {
            MainMenu.instand.treasureManager.OpenBox(applicationUser.typeBoxCard);
            new LogEventRequest()
            .SetEventKey("OPENBOX")
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);

                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        OpenBox(retryTime - 1);
                    }
                }
                else
                {
                    int success = x.ScriptData.GetInt("success").GetValueOrDefault();
                    if (success == -1)
                    {
                        MainMenu.instand.treasureManager.gameObject.SetActive(false);
                    }
                    if (success == 1)
                    {
                        Debug.Log(x.ScriptData.JSON);
                        string result = x.ScriptData.GetString("result");
                        MainMenu.instand.treasureManager.ListGift = result;
                        // result is "rewards&nextType". Example: "0|100-3|2&1" grants 100 coins
                        // and 2 skill cards and makes 1 the next box type. The box-card count
                        // comes from the first part of boxCard; its type part is not read here.
                        string[] listGift = result.Split('&');

                        string[] boxCardAndType = x.ScriptData.GetString("boxCard").Split('|');
                        applicationUser.boxCard = int.Parse(boxCardAndType[0]);
                        MainMenu.instand.myBoxCard_txt.text = instance.applicationUser.boxCard.ToString("#,##0");
                        applicationUser.typeBoxCard = byte.Parse(listGift[1]);

                        MainMenu.instand.treasureManager.textInScene.text = applicationUser.boxCard + "/" + TreasureManager.intBoxCardToOpen[applicationUser.typeBoxCard];
                        MainMenu.instand.treasureManager.processInScene.fillAmount = applicationUser.boxCard * 1.0f / TreasureManager.intBoxCardToOpen[applicationUser.typeBoxCard];
                        MainMenu.instand.treasureManager.SetID(applicationUser.typeBoxCard);


                        // One chest per ten box cards, counting whole chests only. Example: 23
                        // cards show 2; fewer than 10 hide the badge.
                        int count_chest = Instance.applicationUser.boxCard / 10;
                        if (count_chest > 0)
                        {
                            MainMenu.instand.treasureManager.textCountInScene.transform.parent.gameObject.SetActive(true);
                            MainMenu.instand.treasureManager.textCountInScene.text = count_chest.ToString();
                        }
                        else
                        {
                            MainMenu.instand.treasureManager.textCountInScene.transform.parent.gameObject.SetActive(false);
                        }


                        string[] rewards = listGift[0].Split('-');
                        foreach (var reward in rewards)
                        {
                            string[] kindAndAmount = reward.Split('|');
                            // Kinds 0 to 5 add to coin, gem, EXP, skillCard, skinCard and boxCard;
                            // any other kind is skipped. These amounts are added to the local
                            // totals, not used to replace them.
                            if (kindAndAmount[0] == "0")
                            {
                                applicationUser.coin += int.Parse(kindAndAmount[1]);

                            }
                            if (kindAndAmount[0] == "1")
                            {
                                applicationUser.gem += int.Parse(kindAndAmount[1]);

                            }
                            if (kindAndAmount[0] == "2")
                            {
                                applicationUser.EXP += int.Parse(kindAndAmount[1]);

                            }
                            if (kindAndAmount[0] == "3")
                            {
                                applicationUser.skillCard += int.Parse(kindAndAmount[1]);

                            }
                            if (kindAndAmount[0] == "4")
                            {
                                applicationUser.skinCard += int.Parse(kindAndAmount[1]);

                            }
                            if (kindAndAmount[0] == "5")
                            {
                                applicationUser.boxCard += int.Parse(kindAndAmount[1]);
                            }
                        }
                        MainMenu.instand.LoadProfileUser();
                    }
                }
            }
            );
        }

    }
}
