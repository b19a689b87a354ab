/*
 * Holds one team color; [Serializable] lets Unity save it inside other components.
 */
using System;
using UnityEngine;

namespace TankIO
{
    [Serializable]
    public class Team
    {
        public Color color;
    }
}
