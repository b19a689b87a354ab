using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;

using TankIO;

public class PromotionController : MonoBehaviour
{
        public static PromotionController instance;
        public GameObject ReGetLastRandomPanel(string panelTag) { return default(GameObject); } // TODO(skeleton)
        public List<string> GetListProductStoreId() { return default(List<string>); } // TODO(skeleton)
        public List<string> GetPromotionStoreIdLst() { return default(List<string>); } // TODO(skeleton)
        public string GetPromotionIdWithType(string type) { return default(string); } // TODO(skeleton)
        public List<string> GetSkillComboStoreIdLst() { return default(List<string>); } // TODO(skeleton)
        public List<string> GetCardComboStoreIdLst() { return default(List<string>); } // TODO(skeleton)
        public string GetCardPackIdWithType(string type) { return default(string); } // TODO(skeleton)
        public List<string> GetTankComboStoreIdLst() { return default(List<string>); } // TODO(skeleton)
        public List<GameObject> popupHaveToShowLst;
        public void ShowNextPopupWhenStartGame(string s) { } // TODO(skeleton)
        public void ReCheckSkillPackIfPlayerUnlockBuyCard(int skillId) { } // TODO(skeleton)
        public void ReCheckTankIfPlayerBuyInShop(string tankId) { } // TODO(skeleton)
        public void ListenDataLoaded() { } // TODO(skeleton)
}
