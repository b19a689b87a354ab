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
    public class CheckAniTreasu : MonoBehaviour
    {
            public bool isconFirm;
            public static CheckAniTreasu instance;
            public void DisableImg() { } // TODO(skeleton)
    }
}
