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
    public class ScoreItem
    {
            public int GalaxyStone;
            public short Destroyed;
            public ScoreItem(byte idUser, string playerName, byte level, Sprite avatar, GameObject owner) { } // TODO(skeleton)
            public string Playername;
            public short Bedestroyed;
            public Sprite AvatarSprite;
            public byte Level;
            public byte IDUser;
            public ScoreItem() { } // TODO(skeleton)
            public byte Strike;
            public int Botsdestroyed;
    }
}
