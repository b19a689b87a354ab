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
    public static class ProjectileHelper
    {
            public static void UpdateProjectile(ref Vector3 a, ref Vector3 b, float gravity, float t) { } // TODO(skeleton)
    }
}
