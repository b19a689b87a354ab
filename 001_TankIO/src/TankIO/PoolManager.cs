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
    public static class PoolManager
    {
            public static void Despawn(GameObject obj, float delay) { } // TODO(skeleton)
            public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation) { return default(GameObject); } // TODO(skeleton)
            public static void DestroyAllInactive(bool b) { } // TODO(skeleton)
            public static void DestroyAllPools() { } // TODO(skeleton)
    }
}
