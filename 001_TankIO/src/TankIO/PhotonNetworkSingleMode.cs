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
    public class PhotonNetworkSingleMode : MonoBehaviour
    {
            public static int FindUserIDNull(Player p) { return default(int); } // TODO(skeleton)
            public static PhotonNetworkSingleMode Instance;
            public bool isCreatedPlayer;
    }
}
