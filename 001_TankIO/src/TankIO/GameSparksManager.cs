using Facebook.Unity;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace TankIO
{
    public partial class GameSparksManager : MonoBehaviour
    {
        public static GameSparksManager Instance;
        public ApplicationUser applicationUser;
        public ConfigGame configGame;
        public static int totalCoinCos;
        public int[] boostSkillNum;
        public int boostLVTankNum;
        public List<GameObject> curPopup_obj;
        public long currentMilitime;
        public MainTankType.ChildTankType.TankSkin skinUsing;
        public void ValidatePurchaseGemOnStore(string itemIndex, string signature, string signedData, string receipt, int retryTime, int gem) { } // TODO(skeleton)
        public void RemoveADs() { } // TODO(skeleton)
        public void ValidatePurchasePromotionPackageOnStore(string packId, string signature, string signedData, string receipt, int retryTime, string storeId) { } // TODO(skeleton)
        public void ValidatePurchaseVIPOnStore(int vipId, string signature, string signedData, string receipt, int retryTime, string storeId) { } // TODO(skeleton)
        public void Purchase(int coin, int gem, int retryTime = 2) { } // TODO(skeleton)
        public Sprite[] avatarIcon;
        public Sprite defaultIcon;
        public void FindPlayers(string name, int count, int offset) { } // TODO(skeleton)
        public int maxPlayerAndBot;
        public static int totalTop1;
        public void CheckAwardDaily(int retryTime = 2) { } // TODO(skeleton)
        public void GetInfomationUser(UserItem item, int retryTime = 2) { } // TODO(skeleton)
        public List<UserItem> myListFriends;
        public string reasonDisconnect;
        public bool IsDisconnect;
        public ApplicationUser oldApplicationUser;
        public static GameSparksManager instance;
        public void CheckEarnEffect() { } // TODO(skeleton)
        public void CheckEarnEffectEXP() { } // TODO(skeleton)
        public void OnOpenMainMenu() { } // TODO(skeleton)
        public long lastRating;
        public int countRating;
        public void ShowNewPromotionWithType(string packType, LogEventResponse response) { } // TODO(skeleton)
        public List<GiftItem> myReceiveGift;
        public List<GiftItem> hadReceivedGift;
        public int giftSceneCount;
        public void GetAvatar(GiftItem item, string avatar) { } // TODO(skeleton)
        public List<GiftItem> sendNotacceptGift;
        public int maxSendC;
        public int GetArenaIDByScore(long score) { return default(int); } // TODO(skeleton)
        public void GetAllPlayerInLobby() { } // TODO(skeleton)
        public void InviteGoToRoom(string uid) { } // TODO(skeleton)
        public void GetLeaderboardToday() { } // TODO(skeleton)
        public void GetLeaderboardWeekly() { } // TODO(skeleton)
        public long HSDTodayMilitime;
        public long HSDWeekMilitime;
        public void BonusLevelUp(int coin, int gem, int skillCard, int skinCard, int retryTime = 2) { } // TODO(skeleton)
        public string appVersion;
        public string copyRight;
        public bool connected;
        public static bool isLoginByFacebook;
        public void PressLoginByFacebook() { } // TODO(skeleton)
        public IEnumerator IELoginByFacebook() { yield break; } // TODO(skeleton)
        public IEnumerator IELoginByDevice(float delay, bool b = false) { yield break; } // TODO(skeleton)
        public string error;
        public bool isDeveloper;
        public static float getVersion(string version) { return default(float); } // TODO(skeleton)
        public void LoadAchieInfo(int retryTime = 2) { } // TODO(skeleton)
        public int tutorialCount;
        public List<UserItem> myListFriendsNotaccept;
        public void ChangeCoin(int coin, int retryTime = 2) { } // TODO(skeleton)
        public int gemBonus;
        public void ChangeGem(int gem, int retryTime = 2) { } // TODO(skeleton)
        public int coinBonus;
        public void ChangeDisplayName(string name) { } // TODO(skeleton)
        public string virtualName;
        public void ChangeAvatar(string avatar) { } // TODO(skeleton)
        public int maxEnergy;
        public long timerReloadOneEnergy;
        public void ChangeTutorial() { } // TODO(skeleton)
        public void UseGiftCode(string code) { } // TODO(skeleton)
        public void UnFriend(UserItem item, int retryTime = 2) { } // TODO(skeleton)
        public List<UserItem> myListFriendsNotok;
        public int friendCount;
        public void AcceptFriends(UserItem item, int retryTime = 2) { } // TODO(skeleton)
        public void AddFriend(UserItem item, int retryTime = 2) { } // TODO(skeleton)
        public int maxEnergyC;
        public void GetAvatar(Player item, string avatar) { } // TODO(skeleton)
        public void BannedPlayer(string reason, int duration) { } // TODO(skeleton)
        public void UnFriend(PlayerFindItem item, int retryTime = 2) { } // TODO(skeleton)
        public void AcceptFriends(PlayerFindItem item, int retryTime = 2) { } // TODO(skeleton)
        public void AddFriend(PlayerFindItem item, int retryTime = 2) { } // TODO(skeleton)
        public void GetInfomationUser(PlayerItem item, int retryTime = 2) { } // TODO(skeleton)
        public void GetAvatar(PlayerItem item, string avatar) { } // TODO(skeleton)
        public List<ScriptMessage> listDelayChat;
        public void SendChatRegion(string message) { } // TODO(skeleton)
        public void UpgradeSkillVer2(Skill skill, int retryTime = 2) { } // TODO(skeleton)
        public void UpgradeSkill(int idSkill) { } // TODO(skeleton)
        public double timeOneMatch;
        public void GetTotalLeaderboard(string type, int count, int offset) { } // TODO(skeleton)
        public byte lastBattlePosition;
        public void ChangeEXP(int exp, int retryTime = 2) { } // TODO(skeleton)
        public void ChangeScore(int score, int retryTime = 2) { } // TODO(skeleton)
        public int lastScore;
        public void ChangeBattle(bool isTop1, int galaxyStone, int destroyed, int retryTime = 2) { } // TODO(skeleton)
        public void ChangeBestStreak(int streak, int retryTime = 2) { } // TODO(skeleton)
        public void SendAchieInfo(int destroyed, int coin, int galaxyStone, int top1, int aliveMin, int retryTime = 2) { } // TODO(skeleton)
        public void GetAvatar(UserItem item) { } // TODO(skeleton)

        private void InviteFBFriend(GSRequestData gsRequestData, int retryTime = 3)
        {
            new LogEventRequest()
            .SetEventKey("INVITEFBFRIEND")
            .SetEventAttribute("MYUSERID", applicationUser.userID)
            .SetEventAttribute("FRIENDLISTS", gsRequestData)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        InviteFBFriend(gsRequestData, retryTime - 1);
                    }
                }
                else
                {
                    MainMenu.instand.socialManager.fbNameArray.Clear();
                    Debug.Log(x.JSONString);
                }
            }
            );
        }

        public void InviteFBFriend(List<string> listFriendName)
        {
            GSRequestData gsRequestData = new GSRequestData();
            gsRequestData.AddStringList("list",listFriendName);
            InviteFBFriend(gsRequestData);
        }

        public void SendGift(List<string> friendUserIDs, string content)
        {
            GSRequestData data = new GSRequestData();

            data.AddStringList("list", friendUserIDs);

            new LogEventRequest()
            .SetEventKey("SENDGIFT")
            .SetEventAttribute("LIST", data)
            .SetEventAttribute("CONTENT", content)
            .SetEventAttribute("COUNT", applicationUser.SendC)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    Debug.Log(x.Errors.JSON);
                }
            }
            );
        }

        public void ReceiveSendGift(string userIDSendTo, string content, double ts, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("RECEIVESENDGIFT")
            .SetEventAttribute("USERID", userIDSendTo)
            .SetEventAttribute("CONTENT", content)
            .SetEventAttribute("TS", (long)ts)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);

                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ReceiveSendGift(userIDSendTo, content, ts, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);

                    if (x.ScriptData.ContainsKey("coin"))
                    {
                        applicationUser.coin = int.Parse(x.ScriptData.GetString("coin"));
                    }
                    if (x.ScriptData.ContainsKey("gem"))
                    {
                        applicationUser.gem = int.Parse(x.ScriptData.GetString("gem"));
                    }
                    if (x.ScriptData.ContainsKey("EXP"))
                    {
                        applicationUser.EXP = int.Parse(x.ScriptData.GetString("EXP"));
                    }
                    if (x.ScriptData.ContainsKey("energy"))
                    {
                        applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    }
                    CheckEarnEffect();

                    foreach (var item in instance.myReceiveGift)
                    {
                        if (item.UID == userIDSendTo && item.typeGift == GiftItem.TypeGift.SENDFROM)
                        {

                            hadReceivedGift.Add(item);
                            Debug.Log(item.UID);
                            instance.myReceiveGift.Remove(item);
                            break;
                        }
                    }
                    MainMenu.instand.LoadProfileUser();
                    MainMenu.instand.panelLoading.SetActive(false);
                    if (MainMenu.instand.socialManager.giftSocialManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                    }
                }
            }
            );
        }

        public void ReceiveSendGiftNotReturn(string userIDSendTo, string content, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("RECEIVESENDGIFTNOTRETURN")
            .SetEventAttribute("USERID", userIDSendTo)
            .SetEventAttribute("CONTENT", content)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ReceiveSendGiftNotReturn(userIDSendTo, content, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);
                    if (x.ScriptData.ContainsKey("coin"))
                    {
                        applicationUser.coin = int.Parse(x.ScriptData.GetString("coin"));
                    }
                    if (x.ScriptData.ContainsKey("gem"))
                    {
                        applicationUser.gem = int.Parse(x.ScriptData.GetString("gem"));
                    }
                    if (x.ScriptData.ContainsKey("EXP"))
                    {
                        applicationUser.EXP = int.Parse(x.ScriptData.GetString("EXP"));
                    }
                    if (x.ScriptData.ContainsKey("energy"))
                    {
                        applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    }

                    foreach (var item in instance.myReceiveGift)
                    {
                        if (item.UID == userIDSendTo)
                        {

                            instance.myReceiveGift.Remove(item);
                            break;
                        }
                    }
                    MainMenu.instand.LoadProfileUser();
                    MainMenu.instand.panelLoading.SetActive(false);
                    if (MainMenu.instand.socialManager.giftSocialManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                    }
                    CheckEarnEffect();
                }
            }
            );
        }

        public void ReceiveInviteGiftOK(string userIDInvite, string content, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("RECEIVEINVITEGIFTOK")
            .SetEventAttribute("USERID", userIDInvite)
            .SetEventAttribute("CONTENT", content)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ReceiveInviteGiftOK(userIDInvite, content, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);
                    if (x.ScriptData.ContainsKey("coin"))
                    {
                        applicationUser.coin = int.Parse(x.ScriptData.GetString("coin"));
                    }
                    if (x.ScriptData.ContainsKey("gem"))
                    {
                        applicationUser.gem = int.Parse(x.ScriptData.GetString("gem"));
                    }
                    if (x.ScriptData.ContainsKey("EXP"))
                    {
                        applicationUser.EXP = int.Parse(x.ScriptData.GetString("EXP"));
                    }
                    if (x.ScriptData.ContainsKey("energy"))
                    {
                        applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    }
                    CheckEarnEffect();

                    foreach (var item in instance.myReceiveGift)
                    {
                        if (item.UID == userIDInvite && item.typeGift == GiftItem.TypeGift.INVITE)
                        {

                            instance.myReceiveGift.Remove(item);
                            break;
                        }
                    }
                    MainMenu.instand.LoadProfileUser();
                    MainMenu.instand.panelLoading.SetActive(false);
                    if (MainMenu.instand.socialManager.giftSocialManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                    }
                }
            }
            );
        }

        public void ReceiveSendGiftOK(string userIDSendFrom, string content, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("RECEIVESENDGIFTOK")
            .SetEventAttribute("USERID", userIDSendFrom)
            .SetEventAttribute("CONTENT", content)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ReceiveSendGiftOK(userIDSendFrom, content, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);
                    if (x.ScriptData.ContainsKey("coin"))
                    {
                        applicationUser.coin = int.Parse(x.ScriptData.GetString("coin"));
                    }
                    if (x.ScriptData.ContainsKey("gem"))
                    {
                        applicationUser.gem = int.Parse(x.ScriptData.GetString("gem"));
                    }
                    if (x.ScriptData.ContainsKey("EXP"))
                    {
                        applicationUser.EXP = int.Parse(x.ScriptData.GetString("EXP"));
                    }
                    if (x.ScriptData.ContainsKey("energy"))
                    {
                        applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    }
                    CheckEarnEffect();

                    foreach (var item in instance.myReceiveGift)
                    {
                        if (item.UID == userIDSendFrom && item.typeGift == GiftItem.TypeGift.SENDTO)
                        {

                            instance.hadReceivedGift.Add(item);
                            instance.myReceiveGift.Remove(item);
                            break;
                        }
                    }
                    MainMenu.instand.LoadProfileUser();
                    MainMenu.instand.panelLoading.SetActive(false);
                    if (MainMenu.instand.socialManager.giftSocialManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                    }
                }
            }
            );
        }

        public void ReceiveRequestEnergyOK(string userIDRequestFrom, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("RECEIREQUESTENERGYGIFTOK")
            .SetEventAttribute("USERID", userIDRequestFrom)
            .SetEventAttribute("TS", 1)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ReceiveRequestEnergyOK(userIDRequestFrom, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);
                    if (x.ScriptData.ContainsKey("energy"))
                    {
                        applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    }
                    foreach (var item in instance.myReceiveGift)
                    {
                        if (item.UID == userIDRequestFrom && item.typeGift == GiftItem.TypeGift.REQUESTENERGYTO)
                        {

                            instance.myReceiveGift.Remove(item);
                            break;
                        }
                    }
                    MainMenu.instand.panelLoading.SetActive(false);
                    if (MainMenu.instand.socialManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                    }
                }
            }
            );
        }

        public void RequestEnergyGift(List<string> friendUserIDs, int retryTime = 2)
        {
            GSRequestData data = new GSRequestData();

            data.AddStringList("list", friendUserIDs);

            new LogEventRequest()
            .SetEventKey("REQUESTENERGYGIFT")
            .SetEventAttribute("LIST", data)
            .SetEventAttribute("COUNT", applicationUser.EnergyC)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        RequestEnergyGift(friendUserIDs, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);

                    MainMenu.instand.panelLoading.SetActive(false);
                }
            }
            );
        }

        public void ReceiveRequestEnergyGift(string userIDRequestTo, double ts, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("RECEIVEREQUESTENERGY")
            .SetEventAttribute("USERID", userIDRequestTo)
            .SetEventAttribute("TS", (long)ts)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ReceiveRequestEnergyGift(userIDRequestTo, ts, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.JSONString);

                    foreach (var item in instance.myReceiveGift)
                    {
                        if (item.UID == userIDRequestTo && item.typeGift == GiftItem.TypeGift.REQUESTENERGYFROM)
                        {

                            instance.myReceiveGift.Remove(item);
                            break;
                        }
                    }
                    MainMenu.instand.panelLoading.gameObject.SetActive(false);
                    if (MainMenu.instand.socialManager.giftSocialManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.socialManager.giftSocialManager.OnEnable();
                    }
                }
            }
            );
        }


        public void RefillAllEnergy(int GemNeedToReFill, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("REFILLALLENERGY")
            .SetEventAttribute("GEM", GemNeedToReFill)
            .SetMaxResponseTimeInSeconds(15)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        RefillAllEnergy(GemNeedToReFill, retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    applicationUser.gem = int.Parse(x.ScriptData.GetString("gem"));
                    MainMenu.instand.outOfEnergyManager.OpenOutOfMemory();
                    MainMenu.instand.LoadInfomationUser2();
                    MainMenu.instand.panelLoading.gameObject.SetActive(false);
                }
            }
            );
        }

        public void UnlimitedEnergy(int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("UNLIMITEDENERGY")
            .SetMaxResponseTimeInSeconds(15)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        MainMenu.instand.panelLoading.SetActive(false);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        UnlimitedEnergy(retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();

                    MainMenu.instand.LoadInfomationUser2();
                    MainMenu.instand.panelLoading.gameObject.SetActive(false);
                }
            }
            );
        }

        public void SubEnergy(int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("SUBENERGY")
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);
                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        SubEnergy(retryTime - 1);
                    }
                }
                else
                {
                    applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                }
            }
            );
        }

        public void AddEnergy(int retryTime = 2)
        {
            Debug.Log("AddEnergy thằng nào gọi ra đây!");
            new LogEventRequest()
                .SetEventKey("ADDENERGY")
                .Send((x) =>
                {
                    if (x.HasErrors)
                    {
                        if (retryTime < 1)
                        {
                            Debug.Log("Error: " + x.Errors.JSON);
                            reasonDisconnect = x.Errors.JSON;
                            IsDisconnect = true;
                        }
                        else
                        {
                            AddEnergy(retryTime - 1);
                        }
                    }
                    else
                    {
                        applicationUser.nextUpdateEnergy = x.ScriptData.GetLong("energy").GetValueOrDefault();
                    }
                }
            );
        }

        public void ChangeBoxCard(int count, int retryTime = 2)
        {
            new LogEventRequest()
            .SetEventKey("CHANGEBOXCARD")
            .SetEventAttribute("COUNT", count)
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);

                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        ChangeBoxCard(count, retryTime - 1);
                    }
                }
                else
                {
                    Debug.Log(x.ScriptData.JSON);
                    string[] boxcard = x.ScriptData.GetString("boxCard").Split('|');
                    applicationUser.boxCard = int.Parse(boxcard[0]);
                    applicationUser.typeBoxCard = byte.Parse(boxcard[1]);
                    if (MainMenu.instand != null)
                    {
                        MainMenu.instand.treasureManager.textInScene.text = applicationUser.boxCard + "/" + TreasureManager.intBoxCardToOpen[applicationUser.typeBoxCard];

                        MainMenu.instand.treasureManager.processInScene.fillAmount = applicationUser.boxCard * 1.0f / TreasureManager.intBoxCardToOpen[applicationUser.typeBoxCard];
                        MainMenu.instand.treasureManager.SetID(applicationUser.typeBoxCard);
                    }

                    CheckEarnEffect();

                }
            }
            );
        }

        public void OpenBox(int retryTime = 0)
        {
            MainMenu.instand.treasureManager.OpenBox(applicationUser.typeBoxCard);
            new LogEventRequest()
            .SetEventKey("OPENBOX")
            .Send((x) =>
            {
                if (x.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + x.Errors.JSON);

                        reasonDisconnect = x.Errors.JSON;
                        IsDisconnect = true;
                    }
                    else
                    {
                        OpenBox(retryTime - 1);
                    }
                }
                else
                {
                    int value = x.ScriptData.GetInt("success").GetValueOrDefault();
                    if (value == -1)
                    {
                        MainMenu.instand.treasureManager.gameObject.SetActive(false);
                    }
                    if (value == 1)
                    {
                        Debug.Log(x.ScriptData.JSON);
                        string result = x.ScriptData.GetString("result");
                        MainMenu.instand.treasureManager.ListGift = result;
                        string[] boxCard_result = result.Split('&');

                        string boxCard = x.ScriptData.GetString("boxCard");
                        string[] boxcard = boxCard.Split('|');
                        applicationUser.boxCard = int.Parse(boxcard[0]);
                        MainMenu.instand.myBoxCard_txt.text = instance.applicationUser.boxCard.ToString("#,##0");
                        applicationUser.typeBoxCard = byte.Parse(boxCard_result[1]);

                        MainMenu.instand.treasureManager.textInScene.text = applicationUser.boxCard + "/" + TreasureManager.intBoxCardToOpen[applicationUser.typeBoxCard];
                        MainMenu.instand.treasureManager.processInScene.fillAmount = applicationUser.boxCard * 1.0f / TreasureManager.intBoxCardToOpen[applicationUser.typeBoxCard];
                        MainMenu.instand.treasureManager.SetID(applicationUser.typeBoxCard);


                        int count_chest = Instance.applicationUser.boxCard / 10;
                        if (count_chest > 0)
                        {
                            MainMenu.instand.treasureManager.textCountInScene.transform.parent.gameObject.SetActive(true);
                            MainMenu.instand.treasureManager.textCountInScene.text = count_chest.ToString();
                        }
                        else
                        {
                            MainMenu.instand.treasureManager.textCountInScene.transform.parent.gameObject.SetActive(false);
                        }


                        string[] reward = boxCard_result[0].Split('-');
                        foreach (var item in reward)
                        {
                            string[] re = item.Split('|');
                            if (re[0] == "0")
                            {
                                applicationUser.coin += int.Parse(re[1]);

                            }
                            if (re[0] == "1")
                            {
                                applicationUser.gem += int.Parse(re[1]);

                            }
                            if (re[0] == "2")
                            {
                                applicationUser.EXP += int.Parse(re[1]);

                            }
                            if (re[0] == "3")
                            {
                                applicationUser.skillCard += int.Parse(re[1]);

                            }
                            if (re[0] == "4")
                            {
                                applicationUser.skinCard += int.Parse(re[1]);

                            }
                            if (re[0] == "5")
                            {
                                applicationUser.boxCard += int.Parse(re[1]);
                            }
                        }
                        MainMenu.instand.LoadProfileUser();
                    }
                }
            }
            );
        }

    }
}
