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
    public class CoinEffectManager : MonoBehaviour
    {
            public enum TypeOfCoin
            {
                Coin,
                Gem
            }

            public static CoinEffectManager Instance;
            public void PlaySound(CoinEffectManager.TypeOfCoin type) { } // TODO(skeleton)
    }
}
