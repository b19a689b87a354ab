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
    public class BattleRewardWithVip : MonoBehaviour
    {
            public static BattleRewardWithVip instance;
            public bool IsPlayerInTop(byte rank, int top) { return default(bool); } // TODO(skeleton)
            public int GetRandomBoxReward(int a, int b) { return default(int); } // TODO(skeleton)
            public void GetPayerRankSymbol() { } // TODO(skeleton)
            public void ShowRewardPanel(int a, int b, int c, int d) { } // TODO(skeleton)
    }
}
