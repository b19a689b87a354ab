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
    public class GameOver : MonoBehaviour
    {
            public Text fightrank;
            public void SetRankSpr(byte rank) { } // TODO(skeleton)
            public Text curElo;
            public Text exp;
            public Text coin;
            public Text score;
            public Text stone_txt;
            public Text destroyed_txt;
            public Text beDestroy_txt;
            public Text strike_txt;
            public Text bot_destroyed_txt;
            public Text treasurecard_txt;
    }
}
