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
    public class MapMarker : MonoBehaviour
    {
            public void setColor(int colorIndex) { } // TODO(skeleton)
            public Image MarkerImage;
            public void hide() { } // TODO(skeleton)
            public void show() { } // TODO(skeleton)
            public bool isActive;
    }
}
