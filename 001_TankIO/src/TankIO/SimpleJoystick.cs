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
    public class SimpleJoystick : MonoBehaviour
    {
            public GameObject JoystickBase;
            public event Action<Vector2> onDrag;
            public event Action onDragEnd;
            public event Action<Vector2> onPointDown;
            public bool isDragging;
            public Vector2 position;
            public bool SnapsToFinger;
            public event Action Shoot;
    }
}
