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
    public class NotificationManager : MonoBehaviour
    {
            public static string pushName;
            public static NotificationManager instant;
            public void Check24h() { } // TODO(skeleton)
    }
}
