using System.Collections;
using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// The battle scene's side of Photon. The room was joined in the menu before this scene
    /// loaded, so no OnJoinedRoom comes here: once the scene has started and the client is in the
    /// room, this spawns the local player's tank and starts the round timer and the bots as their
    /// OnJoinedRoom would. It also finds free player slots (IDUser 0..7).
    /// </summary>
    public class PhotonNetworkSingleMode : MonoBehaviour
    {
        public static PhotonNetworkSingleMode Instance;

        public bool isCreatedPlayer;

        public TimeManager timeManager;
        public BotController botController;

        const int slotCount = 8;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            StartCoroutine(IEStartInRoom());
        }

        IEnumerator IEStartInRoom()
        {
            // Every object of the scene starts first.
            yield return null;
            while (!PhotonNetwork.inRoom)
            {
                yield return null;
            }
            CreatePlayer();
            timeManager.OnJoinedRoom1();
            botController.Invoke("OnJoinedRoom", 0f);
        }

        // The connection, and the room with it, was lost during the battle: the reconnect panel,
        // then the menu if the room is not back in time.
        void OnDisconnectedFromPhoton()
        {
            GameController.GetInstance().ui.Loading();
        }

        // The tank as Player.OnPhotonInstantiate reads it: the data and the owner's properties.
        private void CreatePlayer()
        {
            GameSparksManager gsm = GameSparksManager.Instance;
            ApplicationUser user = gsm.applicationUser;
            string skinID = gsm.skinUsing.skinID;
            MainTankType.ChildTankType tank = gsm.configGame.mainTankTypes[int.Parse(skinID[0].ToString())].childTankTypes[skinID[1] - 'a'];

            PhotonNetwork.playerName = user.displayName;
            ExitGames.Client.Photon.Hashtable properties = new ExitGames.Client.Photon.Hashtable();
            properties["IDUser"] = (byte)FindFreeID(PhotonNetwork.player);
            properties["lv"] = (byte)0;
            properties["kill"] = (short)0;
            properties["dead"] = (short)0;
            PhotonNetwork.player.SetCustomProperties(properties);

            object[] data = new object[6];
            data[0] = (byte)user.Level;
            data[1] = GetAvatar();
            data[2] = skinID;
            data[3] = PlayerPrefs.GetString("chatTextInGame", gsm.configGame.promotionStr);
            data[4] = user.vip;
            // The tank's level with the levels boosted for this battle; the coins the booster
            // reserved for the boosts are paid now.
            data[5] = (byte)(tank.Level + gsm.boostLVTankNum);
            if (GameSparksManager.totalCoinCos > 0)
            {
                gsm.ChangeCoin(-GameSparksManager.totalCoinCos);
                GameSparksManager.totalCoinCos = 0;
            }

            PhotonNetwork.Instantiate("Player", GameController.GetInstance().GetSpawnPosition(), Quaternion.identity, 0, data);
            isCreatedPlayer = true;
        }

        // "1|n" for built-in icon n, "2|<Facebook id>" for the Facebook picture.
        private string GetAvatar()
        {
            ApplicationUser user = GameSparksManager.Instance.applicationUser;
            int icon = System.Array.IndexOf(GameSparksManager.Instance.avatarIcon, user.avatarSpr);
            if (icon >= 0)
            {
                return "1|" + icon;
            }
            if (!string.IsNullOrEmpty(user.FBID))
            {
                return "2|" + user.FBID;
            }
            return "1|0";
        }

        // A slot no other player and no bot holds for the tank p, -1 when all are taken.
        public static int FindUserIDNull(Player p)
        {
            return FindFreeID(p.photonView.owner);
        }

        private static int FindFreeID(PhotonPlayer owner)
        {
            bool[] used = new bool[slotCount];
            object id;
            foreach (PhotonPlayer player in PhotonNetwork.playerList)
            {
                if (player != owner && player.CustomProperties.TryGetValue("IDUser", out id))
                {
                    used[(byte)id] = true;
                }
            }
            foreach (Player player in GameController.GetInstance().usersInRoom.Values)
            {
                if (player.photonView.owner != owner)
                {
                    used[player.playerId] = true;
                }
            }
            foreach (SmartBot bot in GameController.GetInstance().listSmartBot)
            {
                used[bot.playerId] = true;
            }
            for (int i = 0; i < used.Length; i++)
            {
                if (!used[i])
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
