using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;

using TankIO;

public static class LocalizationText
{
        public static string GetText(string key) { return default(string); } // TODO(skeleton)
        public static void SetLanguage(string lang) { } // TODO(skeleton)
}
