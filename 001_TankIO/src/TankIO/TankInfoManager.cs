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
    public class TankInfoManager : MonoBehaviour
    {
            public MainTankType.ChildTankType ChildTankType { get; set; } // TODO(skeleton)
            public void DelayTimeAddEffect() { } // TODO(skeleton)
            public MainTankType.ChildTankType.TankSkin TankSkin { get; set; } // TODO(skeleton)
            public void PressSelectSkin(int index) { } // TODO(skeleton)
            public BuyOrPurchaseTankPanel buyOrPurchaseTankPanel;
            public GameObject popupConfirmUpgradeTank;
    }
}
