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
    public class TreasureBoxBattleController : MonoBehaviour
    {
            public static TreasureBoxBattleController instance;
            public void ShowBoxBattleInfoWithDelay() { } // TODO(skeleton)
            public void SetTimeRunningTimeForBattleBox(int index) { } // TODO(skeleton)
            public void CreateBoxBattleInfo() { } // TODO(skeleton)
            public bool isRunOutTime;
            public string timeLeftStr;
            public int GetGemNeedForUpgrade(string timeLeft) { return default(int); } // TODO(skeleton)
            public List<GameObject> GetListBattleBox() { return default(List<GameObject>); } // TODO(skeleton)
            public string[] timeUpgradeBattleBox;
            public BoxBattleController boxBattleController;
    }
}
