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
    public class Bullet : MonoBehaviour
    {
            public bool Equals2(int id) { return default(bool); } // TODO(skeleton)
            public GameObject owner;
            public void OnSpawn() { } // TODO(skeleton)
            public float speed;
            public SphereCollider sphereCol;
            public int id;
            public bool bomtype;
            public short damage;
            public void OnCreated(byte type, byte bulletLevel, Player player, SmartBot bot) { } // TODO(skeleton)
    }
}
