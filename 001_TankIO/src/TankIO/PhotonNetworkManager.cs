using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;

namespace TankIO
{
    public class PhotonNetworkManager : MonoBehaviour
    {
            public enum TypeOfRoom
            {
                HOST,
                RANDOM,
                TUTORIAL
            }

            public static void ConnectPhoton() { } // TODO(skeleton)
            public static PhotonNetworkManager Instance;
            public PhotonNetworkManager.TypeOfRoom typeOfRoom;
            public static void CustomAuthentication() { } // TODO(skeleton)
            public static string oldRoom;
            public static string myRoomCreate;
    }
}
