/*
 * Client side of box opening, the battle-box queue, skill unlocking, skin unlocking and tank
 * buying. Each public method sends one GameSparks LogEventRequest per attempt, keyed by an event
 * name. Its callback copies the server's ScriptData into applicationUser and refreshes
 * MainMenu.instand panels. On an error response every method calls itself again with retryTime one
 * lower; after the last failed try it stores the error JSON in reasonDisconnect and sets
 * IsDisconnect. The five box openers store the server's "result" string on
 * treasureManager.ListGift, parse it to add coins, gems, EXP and cards locally, then call
 * LoadProfileUser to redraw the profile.
 */
using Facebook.Unity;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace TankIO
{
    public partial class GameSparksManager : MonoBehaviour
    {
        #region GameSparksManager

        #region Gacha
        
        /// <summary>
        /// Shows the box through treasureManager.OpenBox before the request, so the opening appears
        /// at once; a later refusal (success -1) closes treasureManager again. With the default
        /// retryTime of 2, errors lead to calls with 1 and then 0, so at most three requests are
        /// sent. Each retry calls OpenBox again, because it re-enters this method.
        /// </summary>
        public void OpenBoxFree(int retryTime = 2)
        {
            MainMenu.instand.treasureManager.OpenBox(6);
            new LogEventRequest().SetEventKey("OPENBOXFREE").Send((response) =>
            {
                if (response.HasErrors)
                {
                    // Stops retrying here. The error JSON is kept in reasonDisconnect and
                    // IsDisconnect is raised, while treasureManager stays as OpenBox left it.
                    if (retryTime < 1)
                    { 
                        Debug.Log("Error: " + response.Errors.JSON);
                        reasonDisconnect =  response.Errors.JSON;
                        IsDisconnect = true;
                        return;
                    }
                    // Retries by recursion with one fewer try left; the return keeps this failed
                    // response from being parsed below.
                    OpenBoxFree(retryTime - 1);
                    return;
                }
                Debug.Log(response.ScriptData.JSON);
                // A missing "success" key reads as 0 through GetValueOrDefault, which this method
                // treats as success; only -1 is a refusal.
                int success = response.ScriptData.GetInt("success").GetValueOrDefault();
                if (success == -1)
                {
                    Debug.Log("Mở hộp thất bại vì không đủ tiền");
                    // On a refusal the box view opened before the request is closed and no user
                    // values change.
                    MainMenu.instand.treasureManager.gameObject.SetActive(false);
                    return;
                }
                Debug.Log("Mở hộp thành công và hiển thị hộp quà cho người chơi nhìn thấy");
                // The result string holds reward groups split by '&'. Only the first group is
                // applied to the local user, while the whole string goes to ListGift for
                // treasureManager.
                string gift = response.ScriptData.GetString("result");
                MainMenu.instand.treasureManager.ListGift = gift;
                string[] listGift = gift.Split('&');
                // The first group is made of "kind|amount" pairs split by '-'. For example,
                // "0|150-3|2" adds 150 to coin and 2 to skillCard.
                string[] rewards = listGift[0].Split('-');
                // boxFreeTime takes the server's "box" value, or 0 if that key is absent.
                applicationUser.boxFreeTime = response.ScriptData.GetLong("box").GetValueOrDefault();
                foreach (string reward in rewards)
                {
                    // Kinds 0 to 5 add to coin, gem, EXP, skillCard, skinCard and boxCard in that
                    // order, and any other kind is skipped. int.Parse throws if the amount is not
                    // an integer, which ends the callback before LoadProfileUser.
                    string[] kindAndAmount = reward.Split('|');
                    if (kindAndAmount[0] == "0")
                    {
                        applicationUser.coin += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "1")
                    {
                        applicationUser.gem += int.Parse(kindAndAmount[1]);

                    }
                    else if (kindAndAmount[0] == "2")
                    {
                        applicationUser.EXP += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "3")
                    {
                        applicationUser.skillCard += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "4")
                    {
                        applicationUser.skinCard += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "5")
                    {
                        applicationUser.boxCard += int.Parse(kindAndAmount[1]);
                    }
                }
                // The profile is redrawn once, after every reward in the group has been added.
                MainMenu.instand.LoadProfileUser();

            });

        }

        /// <summary>
        /// Same flow as OpenBoxFree, with the box id and the gem price sent to the server as IDBOX
        /// and GEM.
        /// </summary>
        public void OpenBoxGem(int IDBox, int Gem, int retryTime = 2)
        {
            MainMenu.instand.treasureManager.OpenBox(IDBox);
            new LogEventRequest().SetEventKey("OPENBOXGEM")
                .SetEventAttribute("IDBOX", IDBox)
                .SetEventAttribute("GEM", Gem).Send((response) =>
            {
                if (response.HasErrors)
                {
                    if (retryTime < 1)
                    { 
                        Debug.Log("Error: " + response.Errors.JSON);
                        reasonDisconnect =  response.Errors.JSON;
                        IsDisconnect = true;
                        return;
                    }
                    OpenBoxGem(IDBox, Gem, retryTime - 1);
                    return;
                }
                Debug.Log(response.ScriptData.JSON);
                int success = response.ScriptData.GetInt("success").GetValueOrDefault();
                if (success == -1)//chưa đủ thời gian để mở
                {
                    Debug.Log("Mở hộp thất bại vì chưa đủ thời gian để mở");
                    MainMenu.instand.treasureManager.gameObject.SetActive(false);
                    return;
                }
                Debug.Log("Mở hộp thành công và hiển thị hộp quà cho người chơi nhìn thấy");
                string gift = response.ScriptData.GetString("result");
                MainMenu.instand.treasureManager.ListGift = gift;
                string[] listGift = gift.Split('&');
                // The gem balance is overwritten with the server's value before the loop, so any
                // kind-1 reward below is added on top of it. The server sends gem as a string, and
                // int.Parse throws if it is missing or not numeric.
                applicationUser.gem = int.Parse(response.ScriptData.GetString("gem"));
                string[] rewards = listGift[0].Split('-');
                foreach (string reward in rewards)
                {
                    string[] kindAndAmount = reward.Split('|');
                    if (kindAndAmount[0] == "0")
                    {
                        applicationUser.coin += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "1")
                    {
                        applicationUser.gem += int.Parse(kindAndAmount[1]);

                    }
                    else if (kindAndAmount[0] == "2")
                    {
                        applicationUser.EXP += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "3")
                    {
                        applicationUser.skillCard += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "4")
                    {
                        applicationUser.skinCard += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "5")
                    {
                        applicationUser.boxCard += int.Parse(kindAndAmount[1]);
                    }
                }
                MainMenu.instand.LoadProfileUser();
            });
        }

        /// <summary>
        /// Unlike the other openers, no success code is read: every non-error response is handled
        /// as an opened box.
        /// </summary>
        public void OpenBoxDaily(int IDBox, int retryTime = 2)
        {
            MainMenu.instand.treasureManager.OpenBox(IDBox);
            new LogEventRequest().SetEventKey("OPENBOXDAILY")
                .SetEventAttribute("ID", IDBox).Send((response) =>
            {
                if (response.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + response.Errors.JSON);
                        reasonDisconnect =  response.Errors.JSON;
                        IsDisconnect = true;
                        return;
                    }
                    OpenBoxDaily(IDBox, retryTime - 1);
                    return;
                }
                Debug.Log(response.ScriptData.JSON);
                Debug.Log("Mở hộp thành công và hiển thị hộp quà cho người chơi nhìn thấy");
                string gift = response.ScriptData.GetString("result");
                MainMenu.instand.treasureManager.ListGift = gift;
                string[] listGift = gift.Split('&');
                // LoadInfomationUser2 runs before the rewards are added to applicationUser;
                // LoadProfileUser runs again after the loop.
                MainMenu.instand.LoadInfomationUser2();
                string[] rewards = listGift[0].Split('-');
                foreach (string reward in rewards)
                {
                    string[] kindAndAmount = reward.Split('|');
                    if (kindAndAmount[0] == "0")
                    {
                        applicationUser.coin += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "1")
                    {
                        applicationUser.gem += int.Parse(kindAndAmount[1]);

                    }
                    else if (kindAndAmount[0] == "2")
                    {
                        applicationUser.EXP += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "3")
                    {
                        applicationUser.skillCard += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "4")
                    {
                        applicationUser.skinCard += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "5")
                    {
                        applicationUser.boxCard += int.Parse(kindAndAmount[1]);
                    }
                }
                MainMenu.instand.LoadProfileUser();
            });
        }

        /// <summary>
        /// Opens the box earned with box cards. The box shown is the typeBoxCard held before the
        /// request, and the response then replaces the card count and the type.
        /// </summary>
        public void OpenBoxGemNotBuy(int retryTime = 2)
        {
            MainMenu.instand.treasureManager.OpenBox(applicationUser.typeBoxCard);
            new LogEventRequest().SetEventKey("OPENBOXGEMNOTBUY").Send((response) =>
            {
                if (response.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + response.Errors.JSON);
                        reasonDisconnect =  response.Errors.JSON;
                        IsDisconnect = true;
                        return;
                    }
                    OpenBoxGemNotBuy(retryTime - 1);
                    return;
                }
                Debug.Log(response.ScriptData.JSON);
                int success = response.ScriptData.GetInt("success").GetValueOrDefault();
                if (success == -1)
                {
                    Debug.Log("Mở hộp thất bại vì không đủ tiền");
                    MainMenu.instand.treasureManager.gameObject.SetActive(false);
                    return;
                }
                Debug.Log("Mở hộp thành công và hiển thị hộp quà cho người chơi nhìn thấy");
                string gift = response.ScriptData.GetString("result");
                MainMenu.instand.treasureManager.ListGift = gift;
                string[] listGift = gift.Split('&');
                // applicationUser and oldApplicationUser both take the server's gem count, so the
                // two agree right after this call.
                applicationUser.gem = int.Parse(response.ScriptData.GetString("gem"));
                oldApplicationUser.gem = applicationUser.gem;
                // "boxCard" is "count|type"; for example, "3|1" gives boxCard 3 and typeBoxCard 1.
                string[] boxCardAndType = response.ScriptData.GetString("boxCard").Split('|');
                MainMenu.instand.myGem_txt.text = applicationUser.gem.ToString();
                applicationUser.boxCard = int.Parse(boxCardAndType[0]);
                applicationUser.typeBoxCard = byte.Parse(boxCardAndType[1]);
                // Progress is count over TreasureManager.intBoxCardToOpen for the new type, which
                // must be a valid index. With 3 cards and 10 needed the text is "3/10" and
                // fillAmount is 0.3; the 1f factor keeps the division from being integer division,
                // which would give 0. These values are set before the reward loop, so kind-5
                // rewards added below are not part of them.
                MainMenu.instand.treasureManager.textInScene.text = applicationUser.boxCard + "/" + TreasureManager.intBoxCardToOpen[applicationUser.typeBoxCard];
                MainMenu.instand.treasureManager.processInScene.fillAmount = (applicationUser.boxCard * 1f) / TreasureManager.intBoxCardToOpen[applicationUser.typeBoxCard];
                MainMenu.instand.myBoxCard_txt.text = instance.applicationUser.boxCard.ToString("#,##0");
                MainMenu.instand.treasureManager.SetID(applicationUser.typeBoxCard);
                MainMenu.instand.treasureManager.boxController.gameObject.SetActive(false);
                string[] rewards = listGift[0].Split('-');
                foreach (string reward in rewards)
                {
                    string[] kindAndAmount = reward.Split('|');
                    if (kindAndAmount[0] == "0")
                    {
                        applicationUser.coin += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "1")
                    {
                        applicationUser.gem += int.Parse(kindAndAmount[1]);

                    }
                    else if (kindAndAmount[0] == "2")
                    {
                        applicationUser.EXP += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "3")
                    {
                        applicationUser.skillCard += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "4")
                    {
                        applicationUser.skinCard += int.Parse(kindAndAmount[1]);
                    }
                    else if (kindAndAmount[0] == "5")
                    {
                        applicationUser.boxCard += int.Parse(kindAndAmount[1]);
                    }
                }
                MainMenu.instand.LoadProfileUser();
            });
        }

        /// <summary>
        /// Battle boxes sit in the slots of applicationUser.boxBattle; IDPosBox names the slot and
        /// gemLost the gems sent. A loading panel is shown instead of a box animation, and it is
        /// hidden both after the final error and on any response.
        /// </summary>
        public void OpenBoxBattle(int IDPosBox, int gemLost, int retryTime = 2)
        {
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            new LogEventRequest().SetEventKey("OPENBOXBATTLE")
                .SetEventAttribute("IDPOSBOX", IDPosBox)
                .SetEventAttribute("GEM", gemLost).Send((response) =>
            {
                if (response.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + response.Errors.JSON);
                        reasonDisconnect =  response.Errors.JSON;
                        MainMenu.instand.panelLoading.gameObject.SetActive(false);
                        IsDisconnect = true;
                        return;
                    }
                    OpenBoxBattle(IDPosBox, gemLost, retryTime - 1);
                    return;
                }
                Debug.Log(response.ScriptData.JSON);
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
                // -1 and -2 close treasureManager, 1 applies the result, and any other value
                // changes nothing.
                int success = response.ScriptData.GetInt("success").GetValueOrDefault();
                if (success == -1)//không đủ gem
                {
                    MainMenu.instand.treasureManager.gameObject.SetActive(false);
                    Debug.Log("Không đủ gem mà đòi mở hộp");
                }
                else
                if (success == -2)//Không có hộp mà đòi mở
                {
                    MainMenu.instand.treasureManager.gameObject.SetActive(false);
                    Debug.Log("Hộp này chả có gì mà đòi mở");
                }
                else if (success == 1)
                {
                    // The gem count takes the server's balance before the rewards below are added
                    // on top.
                    applicationUser.gem = response.ScriptData.GetInt("gem").GetValueOrDefault();
                    GSData boxBattle = response.ScriptData.GetGSData("boxBattle");
                    // Refreshes slots box0 to box2 from the server, and a slot whose key is
                    // missing keeps its old values. applicationUser.boxBattle must hold at least
                    // three entries.
                    for (int i = 0; i < 3; i++)
                    {
                        if (boxBattle.ContainsKey("box" + i))
                        {
                            GSData box = boxBattle.GetGSData("box" + i);
                            applicationUser.boxBattle[i].IDBox = box.GetInt("ID").GetValueOrDefault();
                            applicationUser.boxBattle[i].timeNextOpen = box.GetLong("Time").GetValueOrDefault();
                        }
                    }
                    string gift = response.ScriptData.GetString("result");
                    MainMenu.instand.treasureManager.ListGift = gift;
                    string[] listGift = gift.Split('&');
                    string[] rewards = listGift[0].Split('-');
                    foreach (string reward in rewards)
                    {
                        string[] kindAndAmount = reward.Split('|');
                        if (kindAndAmount[0] == "0")
                        {
                            applicationUser.coin += int.Parse(kindAndAmount[1]);
                        }
                        else if (kindAndAmount[0] == "1")
                        {
                            applicationUser.gem += int.Parse(kindAndAmount[1]);

                        }
                        else if (kindAndAmount[0] == "2")
                        {
                            applicationUser.EXP += int.Parse(kindAndAmount[1]);
                        }
                        else if (kindAndAmount[0] == "3")
                        {
                            applicationUser.skillCard += int.Parse(kindAndAmount[1]);
                        }
                        else if (kindAndAmount[0] == "4")
                        {
                            applicationUser.skinCard += int.Parse(kindAndAmount[1]);
                        }
                        else if (kindAndAmount[0] == "5")
                        {
                            applicationUser.boxCard += int.Parse(kindAndAmount[1]);
                        }
                    }
                    MainMenu.instand.LoadProfileUser();
                }
            });
        }

        /// <summary>
        /// Queues a battle box on the server, which picks the slot. No loading panel is shown and
        /// no local check is made before sending.
        /// </summary>
        public void AddBoxBattle(int IDBox, int retryTime = 2)
        {
            new LogEventRequest().SetEventKey("ADDBOXBATTLE").SetEventAttribute("IDBOX", IDBox).Send((response) =>
            {
                if (response.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + response.Errors.JSON);
                        reasonDisconnect =  response.Errors.JSON;
                        IsDisconnect = true;
                        return;
                    }
                    AddBoxBattle(IDBox, retryTime - 1);
                    return;
                }
                int success = response.ScriptData.GetInt("success").GetValueOrDefault();
                // A full queue only logs, and the local slots stay unchanged.
                if (success == -1)//hàng đợi full
                {
                    Debug.Log("Thêm hộp thất bại vì full chỗ!");
                }
                else if (success == 1)
                {
                    GSData boxBattle = response.ScriptData.GetGSData("boxBattleChild");
                    // The server's "ID" is used as the index into applicationUser.boxBattle, so it
                    // must fall inside that array; a missing ID defaults to slot 0.
                    int slot = response.ScriptData.GetInt("ID").GetValueOrDefault();
                    applicationUser.boxBattle[slot].IDBox = boxBattle.GetInt("ID").GetValueOrDefault();
                    applicationUser.boxBattle[slot].timeNextOpen = boxBattle.GetLong("Time").GetValueOrDefault();
                    Debug.Log("Hộp này được thêm vào vị trí thứ " + slot);
                }
            });
        }

        /// <summary>
        /// Sends the seconds to take off slot IDPosBox. On success that slot's box id and next-open
        /// time are overwritten with the server's.
        /// </summary>
        public void ReduceTimeOpenBoxBattle(int IDPosBox, int second, int retryTime = 2)
        {
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            new LogEventRequest().SetEventKey("REDUCETIMEOPENBOXBATTLE").SetEventAttribute("IDPOSBOX", IDPosBox).SetEventAttribute("SECOND", second).Send((response) =>
            {
                if (response.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + response.Errors.JSON);
                        reasonDisconnect =  response.Errors.JSON;
                        MainMenu.instand.panelLoading.gameObject.SetActive(false);
                        IsDisconnect = true;
                        return;
                    }
                    ReduceTimeOpenBoxBattle(IDPosBox, second, retryTime - 1);
                    return;
                }
                Debug.Log(response.ScriptData.JSON);
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
                int success = response.ScriptData.GetInt("success").GetValueOrDefault();
                if (success == -1)//Không có hộp mà đòi giảm thời gian
                {
                    Debug.Log("Làm gì có hộp này mà đòi giảm thời gian!");

                }
                else if (success == 1)
                {
                    GSData boxBattle = response.ScriptData.GetGSData("boxBattleChild");
                    applicationUser.boxBattle[IDPosBox].IDBox = boxBattle.GetInt("ID").GetValueOrDefault();
                    applicationUser.boxBattle[IDPosBox].timeNextOpen = boxBattle.GetLong("Time").GetValueOrDefault();
                }
            });
        }

        /// <summary>
        /// Asks the server to start the countdown for slot IDPosBox. On 1 the slot takes the
        /// server's box id and time, while -2 and -1 only log.
        /// </summary>
        public void StartReduceTimeBoxBattle(int IDPosBox, int retryTime = 2)
        {
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            new LogEventRequest().SetEventKey("STARTREDUCETIMEBOXBATTLE").SetEventAttribute("IDPOSBOX", IDPosBox).Send((response) =>
            {
                if (response.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + response.Errors.JSON);
                        reasonDisconnect =  response.Errors.JSON;
                        MainMenu.instand.panelLoading.gameObject.SetActive(false);
                        IsDisconnect = true;
                        return;
                    }
                    StartReduceTimeBoxBattle(IDPosBox, retryTime - 1);
                    return;
                }
                Debug.Log(response.ScriptData.JSON);
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
                int success = response.ScriptData.GetInt("success").GetValueOrDefault();
                if (success == -2)//Đã bắt đầu giảm thời gian rồi
                {
                    Debug.Log("Đang có hộp được đang được unlock!");
                }
                else if (success == -1)//Không có hộp mà đòi giảm thời gian
                {
                    Debug.Log("Hộp này không có gì cả ");

                }
                else if (success == 1)
                {
                    GSData boxBattle = response.ScriptData.GetGSData("boxBattleChild");
                    applicationUser.boxBattle[IDPosBox].IDBox = boxBattle.GetInt("ID").GetValueOrDefault();
                    applicationUser.boxBattle[IDPosBox].timeNextOpen = boxBattle.GetLong("Time").GetValueOrDefault();
                }
            });
        }
        #endregion
        #region Open card
        /// <summary>
        /// Unlocks skill ID by spending countCardToOpenSkill skill cards. The server decides the
        /// outcome and returns the level and the new card balance.
        /// </summary>
        public void OpenSkill(int ID, int countCardToOpenSkill, int retryTime = 2)
        {
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            new LogEventRequest().SetEventKey("OPENSKILL").SetEventAttribute("ID", ID).SetEventAttribute("COUNT", countCardToOpenSkill).Send((response) =>
            {
                if (response.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + response.Errors.JSON);
                        reasonDisconnect =  response.Errors.JSON;
                        MainMenu.instand.panelLoading.gameObject.SetActive(false);
                        IsDisconnect = true;
                        return;
                    }
                    OpenSkill(ID, countCardToOpenSkill, retryTime - 1);
                    return;
                }
                Debug.Log(response.ScriptData.JSON);
                int success = response.ScriptData.GetInt("success").GetValueOrDefault();
                // 0 is handled like -1, so here a missing success key counts as a refusal, unlike
                // in the box openers.
                if (success == -1 || success == 0)// không mở được do thiếu thẻ
                {
                    Debug.Log("Không thể mở skill vì không đủ thẻ");
                }
                else if (success == 1)
                {
                    Debug.Log("Mở skill thành công!");
                    // "Skill" is '|'-separated, and only its first field, the level, is read.
                    string[] detailSkill = response.ScriptData.GetString("Skill").Split('|');

                    int level = int.Parse(detailSkill[0]);
                    Skill skill = new Skill(ID, level);
                    applicationUser.SkillUser.Add(skill);

                    // The card balance is replaced by the server's count, not reduced locally.
                    applicationUser.skillCard = response.ScriptData.GetInt("skillCard").GetValueOrDefault();
                    MainMenu.instand.mySkillCard_txt.text = applicationUser.skillCard.ToString("#,##0");
                    if (MainMenu.instand != null)
                    {
                        // listSkillItem is indexed by skill id, so it needs an entry for every id
                        // the server can unlock.
                        MainMenu.instand.listSkillItem[skill.IDSkill].Item = skill;
                        // Moves every item that holds a skill to the front, keeping list order. If
                        // only items 0 and 3 hold skills they become siblings 0 and 1, and the
                        // empty items follow.
                        int j = 0;
                        for (int i = 0; i < MainMenu.instand.listSkillItem.Count; i++)
                        {
                            if (MainMenu.instand.listSkillItem[i].Item != null)
                            {
                                MainMenu.instand.listSkillItem[i].transform.SetSiblingIndex(j);
                                j++;
                            }
                        }
                        MainMenu.instand.skillDetailPanel.unlockSkinController.gameObject.SetActive(false);
                        MainMenu.instand.skillDetailPanel.PressUpgradeFromListSkill(skill);
                        MainMenu.instand.LoadProfileUser();
                    }
                    PopupController.instance.ShowSuccessUnlockSkill(ID);
                    PromotionController.instance.ReCheckSkillPackIfPlayerUnlockBuyCard(ID);
                }
                // Runs for every non-error response, so the loading panel and the unlock panel
                // close whether or not the unlock succeeded.
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
                MainMenu.instand.skillDetailPanel.unlockSkinController.gameObject.SetActive(false);
                MainMenu.instand.LoadInfomationUser2();
            });
        }

        /// <summary>
        /// skinID is read as two characters of tank id followed by one or two digits of skin id.
        /// </summary>
        public void OpenSkinByCard(MainTankType.ChildTankType.TankSkin tankSkin, int retryTime = 2)
        {
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            int IDSkin = 0;
            // For example, "012" sends IDTANK "01" and IDSKIN 2, and "0115" sends "01" and 15. Any
            // other length leaves IDSkin at 0, and int.Parse throws if those characters are not
            // digits.
            if (tankSkin.skinID.Length == 3)
            {
                IDSkin = int.Parse(tankSkin.skinID[2].ToString());
            }
            else
            if (tankSkin.skinID.Length == 4)
            {
                IDSkin = int.Parse(tankSkin.skinID[2].ToString() + tankSkin.skinID[3].ToString());
            }
            new LogEventRequest().SetEventKey("OPENSKINBYCARD")
                .SetEventAttribute("IDTANK", tankSkin.skinID[0].ToString() + tankSkin.skinID[1].ToString())
                .SetEventAttribute("IDSKIN", IDSkin)
                .SetEventAttribute("COUNT", tankSkin.skinCardCount).Send((response) =>
            {
                if (response.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + response.Errors.JSON);
                        reasonDisconnect =  response.Errors.JSON;
                        MainMenu.instand.panelLoading.gameObject.SetActive(false);
                        IsDisconnect = true;
                        return;
                    }
                    OpenSkinByCard(tankSkin, retryTime - 1);
                    return;
                }
                Debug.Log(response.ScriptData.JSON);
                int success = response.ScriptData.GetInt("success").GetValueOrDefault();
                if (success == -1) //skinCard không đủ
                {
                    Debug.Log("không có card mà đòi mở skin");
                }
                else if (success == -2) //không có tank trong danh sách
                {
                    Debug.Log("Không thể mở skin vì chưa sở hữu Tank này!");
                }
                else if (success == 0) // đã sở hữu skin rồi
                {
                    Debug.Log("Đã sở hữu skin này nên không cần phải mở nữa!");
                }
                else if (success == 1) // mở được skin
                {
                    Debug.Log("Mở skin thành công!");
                    // On success the card balance comes from the server, the skin is marked owned
                    // locally, and it is saved in PlayerPrefs under IDSKINUSE.
                    instance.applicationUser.skinCard = response.ScriptData.GetInt("skinCard").GetValueOrDefault();
                    tankSkin.isMine = true;
                    MainMenu.instand.tankInfoManager.TankSkin = tankSkin;
                    MainMenu.instand.mySkinCard_txt.text = applicationUser.skinCard.ToString("#,##0");
                    PopupController.instance.ShowSuccessUnlockSkin(tankSkin);
                    PlayerPrefs.SetString("IDSKINUSE", tankSkin.skinID);
                }
                // From here the code runs for every non-error outcome: the tank panel is given its
                // ChildTankType again, and the skin is reselected.
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
                MainMenu.instand.tankInfoManager.ChildTankType = MainMenu.instand.tankInfoManager.ChildTankType;
                
                // IndexOf returns -1 when the skin is not in the list of the tank type now shown,
                // and then no skin is selected.
                int indexSkin = MainMenu.instand.tankInfoManager.ChildTankType.tankSkins.IndexOf(tankSkin);
                if (indexSkin != -1)
                {
                    MainMenu.instand.tankInfoManager.PressSelectSkin(indexSkin);
                }
            });
        }

        /// <summary>
        /// Buys childTankType at its buyPricing, and TYPE is always sent as 1 from this method.
        /// </summary>
        public void BuyTank(MainTankType.ChildTankType childTankType, int retryTime = 2)
        {
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            new LogEventRequest().SetEventKey("BUYTANK")
                .SetEventAttribute("ID", childTankType.tankID)
                .SetEventAttribute("PRICING", childTankType.buyPricing)
                .SetEventAttribute("TYPE", 1).Send((response) =>
            {
                if (response.HasErrors)
                {
                    if (retryTime < 1)
                    {
                        Debug.Log("Error: " + response.Errors.JSON);
                        reasonDisconnect =  response.Errors.JSON;
                        MainMenu.instand.panelLoading.gameObject.SetActive(false);
                        IsDisconnect = true;
                        return;
                    }
                    BuyTank(childTankType, retryTime - 1);
                    return;
                }
                // The buy panel closes on any non-error response, before success is read.
                MainMenu.instand.tankInfoManager.buyOrPurchaseTankPanel.gameObject.SetActive(false);
                Debug.Log(response.ScriptData.JSON);
                int success = response.ScriptData.GetInt("success").GetValueOrDefault();
                if (success == 1) //mua thành công
                {
                    // The tank and its first skin are marked owned locally, and coin takes the
                    // server's balance.
                    childTankType.isMine = true;
                    childTankType.tankSkins[0].isMine = true;
                    applicationUser.coin = response.ScriptData.GetInt("coin").GetValueOrDefault();
                    // The selected skin is read before ChildTankType is assigned and written back
                    // after, so it stays selected even if that assignment changes TankSkin.
                    MainTankType.ChildTankType.TankSkin tankSkin = MainMenu.instand.tankInfoManager.TankSkin;
                    MainMenu.instand.tankInfoManager.ChildTankType = childTankType;
                    MainMenu.instand.tankInfoManager.TankSkin = tankSkin;
                    MainMenu.instand.LoadInfomationUser2();
                    PopupController.instance.ShowSuccessBuyTankPopup(childTankType);
                    // The new tank's first skin is saved as the skin in use.
                    PlayerPrefs.SetString("IDSKINUSE", childTankType.tankSkins[0].skinID);
                    PromotionController.instance.ReCheckTankIfPlayerBuyInShop(childTankType.tankID);
                    CheckEarnEffect();
                }
                else
                {
                    Debug.Log("Can kiem tra!");
                }
                // The loading panel closes on any non-error response, including the failures
                // logged above.
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
            });
        }
        #endregion
        #endregion
    }

}
