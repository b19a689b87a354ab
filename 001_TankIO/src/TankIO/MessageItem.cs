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
    public class MessageItem : MonoBehaviour
    {
            public UserItem Item;
            public void CreateMessage(string message, double ts, bool isMine) { } // TODO(skeleton)
    }
}
