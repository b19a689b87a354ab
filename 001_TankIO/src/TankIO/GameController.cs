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
    public class GameController : Photon.MonoBehaviour
    {
            public static GameController GetInstance() { return default(GameController); } // TODO(skeleton)
            public void FrozenPlayer(SmartBot b) { } // TODO(skeleton)
            public void SlowPlayer(SmartBot b) { } // TODO(skeleton)
            public void SlowPlayer(Player p) { } // TODO(skeleton)
            public void LevelUp(SmartBot b, float delay) { } // TODO(skeleton)
            public void onPlayerGetlv5(GameObject go) { } // TODO(skeleton)
            public GameObject LV5Target;
            public bool haveStoneRobot;
            public void HidePower() { } // TODO(skeleton)
            public List<SmartBot> listSmartBot;
            public float[] runSpeedOfPlayerTime;
            public List<Transform> spawnManager;
            public Team[] teams;
            public ScoreManager ScoreMG;
            public void OnChangeScore() { } // TODO(skeleton)
            public Dictionary<PhotonPlayer, Player> usersInRoom;
            public Transform playerManager;
            public List<Bullet> listBullet;
            public void TakeGifActiveSuperSpeed(SmartBot b) { } // TODO(skeleton)
            public void TakeGifActiveReloadBullet(SmartBot b) { } // TODO(skeleton)
            public float[] reloadBulletTimes;
            public Cadaver cadaver;
            public Player localPlayer;
            public UIGame ui;
            public Vector3 GetSpawnPosition() { return default(Vector3); } // TODO(skeleton)
            public void DisplayDeath2(SmartBot b) { } // TODO(skeleton)
            public List<Transform> fleeManager;
            public void CallShock(Transform t, float time) { } // TODO(skeleton)
            public static bool isPressBtn;
            public void Invisible(SmartBot b, byte level) { } // TODO(skeleton)
            public void MirrorShield(SmartBot b, byte level) { } // TODO(skeleton)
            public bool isTutorial;
            public List<Cadaver> listCadaver;
            public Transform[] spawPos;
            public void CallLazeFireUI(float time, int skillId) { } // TODO(skeleton)
            public bool isHostRoom;
            public List<FrogChildControl> frogChildArr;
            public int countRespawnFrog;
            public FrogControl frogMother;
            public void resPawnMonster(GameObject go) { } // TODO(skeleton)
            public GiftInSceneController giftInSceneController;
            public void LevelUp(Player p, float delay) { } // TODO(skeleton)
            public Text RLbullet_txt;
            public Text cur_dame;
            public static int aliveMin;
            public void InfomationNotifyTutorial() { } // TODO(skeleton)
            public void playRedEff() { } // TODO(skeleton)
            public void TakeGifActiveSuperSpeed(Player p) { } // TODO(skeleton)
            public void TakeGifActiveReloadBullet(Player p) { } // TODO(skeleton)
            public void TakeGifActiveSuperInterVal() { } // TODO(skeleton)
            public void ResetBulletNum() { } // TODO(skeleton)
            public GameObject[] Selected_Skill_eff;
            public int shieldIndex;
            public void OnEndTouchRightBTNShield() { } // TODO(skeleton)
            public void InfomationNotifyUseSkill(bool b) { } // TODO(skeleton)
            public Transform firstButtonNotify;
            public void DisplayDeath(bool b) { } // TODO(skeleton)
            public void FrozenPlayer(Player p) { } // TODO(skeleton)
            public void CallAddexpEff() { } // TODO(skeleton)
            public void OnEndSkill3() { } // TODO(skeleton)
            public void OnEndSkill1() { } // TODO(skeleton)
            public void OnEndSkill2() { } // TODO(skeleton)
            public int btnskill1ID;
            public int btnskill3ID;
            public void InfomationNotifyReloadBullet() { } // TODO(skeleton)
            public void Invisible(Player p, byte level) { } // TODO(skeleton)
            public void MirrorShield(Player p, byte level) { } // TODO(skeleton)
            public int btnskill2ID;
            public void RestartGame() { } // TODO(skeleton)
            public bool IsGameOver;
            public GameObject ShowProceesBot;
            public GameObject mid_obj;
            public int totalGemObtained;
            public int totalEnegyObtained;
            public void ShieldAlertMSG(bool b) { } // TODO(skeleton)
            public GameObject[] mirSkillbtn_obj;
            public float[] timerMirrorShield;
            public bool isGetBonus;
            public int totalCoinObtained;
        [PunRPC]
        public void RespawnPowerObj() { } // TODO(skeleton)
        [PunRPC]
        public void GiftMsg(byte index, byte type) { } // TODO(skeleton)
        [PunRPC]
        public void cmdchangetime() { } // TODO(skeleton)
        [PunRPC]
        public void TakeBonus() { } // TODO(skeleton)
    }
}
