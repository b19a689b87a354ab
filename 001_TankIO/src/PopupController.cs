using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;

using TankIO;

public class PopupController : MonoBehaviour
{
        public static PopupController instance;
        public void ShowPopupNotEnoughGem() { } // TODO(skeleton)
        public void ShowPopupNotHaveEnoughValue(string value) { } // TODO(skeleton)
        public void ShowSuccessBuySimplePopup(int value, int type) { } // TODO(skeleton)
        public void ShowConfirmNotHaveEnoughTreasureCard() { } // TODO(skeleton)
        public void ShowSuccessUnlockSkill(int skillId) { } // TODO(skeleton)
        public void ShowSuccessUnlockSkin(MainTankType.ChildTankType.TankSkin skin) { } // TODO(skeleton)
        public void ShowSuccessBuyTankPopup(MainTankType.ChildTankType tank) { } // TODO(skeleton)
        public GameObject popupEnterGiftCodeError;
        public GameObject popupEnterGiftCode;
        public void ShowConfirmNotEnoughCoinWhenUpgradeSkillPopup(Skill skill, int coin) { } // TODO(skeleton)
        public void ShowConfirmBuyVipPopup(int vipId) { } // TODO(skeleton)
        public GameObject popupSuccessBuyTank;
}
