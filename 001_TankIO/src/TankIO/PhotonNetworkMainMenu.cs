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
    public class PhotonNetworkMainMenu : MonoBehaviour
    {
            public static PhotonNetworkMainMenu Instance;
            public void PopupError(string title, string message, string button) { } // TODO(skeleton)
            public void JoinHost(string roomName) { } // TODO(skeleton)
            public void CreateHostRoom(string roomName, string pass, byte mapId, byte maxPlayers) { } // TODO(skeleton)
            public void LeaveRoom() { } // TODO(skeleton)
            public void ChangeCustomPropertiesRoom(string roomName, string pass, byte mapId) { } // TODO(skeleton)
            public void StartGame() { } // TODO(skeleton)
            public HostGameManager hostGameManager;
            public void CreateTutorialRoom() { } // TODO(skeleton)
            public void JoinRandomRoom() { } // TODO(skeleton)
    }
}
