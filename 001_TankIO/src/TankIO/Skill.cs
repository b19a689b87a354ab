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
    public class Skill
    {
            public int IDSkill;
            public int LevelSkill;
            public Skill(int idSkill, int levelSkill) { } // TODO(skeleton)
            public float nextReloadtime;
            public float currentReloadtime;
            public float nextActivationtime;
            public float currentActivationtime;
            public int nextDamage;
            public int currentDamage;
            public float nextSpeed;
            public float currentSpeed;
            public float nextRadius;
            public float currentRadius;
            public int coinUpgrade;
            public int skillCardUpgrade;
    }
}
