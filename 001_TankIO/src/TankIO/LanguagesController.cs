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
    public class LanguagesController : MonoBehaviour
    {
            public static string GetSkinNameLocalziation(string skinId) { return default(string); } // TODO(skeleton)
            public static LanguagesController instance;
            public void ShowChooseLangPanelAtStart() { } // TODO(skeleton)
    }
}
