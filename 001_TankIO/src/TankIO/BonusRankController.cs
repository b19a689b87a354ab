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
    public class BonusRankController : MonoBehaviour
    {
            public void SetReward(int position, string reward) { } // TODO(skeleton)
    }
}
