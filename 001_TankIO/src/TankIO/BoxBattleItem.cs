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
    [Serializable]
    public class BoxBattleItem : MonoBehaviour
    {
            public int IDBox;
            public long timeNextOpen;
    }
}
