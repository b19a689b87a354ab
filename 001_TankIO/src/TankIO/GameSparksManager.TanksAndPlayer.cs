/*
 * Sends player actions on tanks, skills, VIP, cards, ratings and promotion packs to the GameSparks
 * backend as LogEventRequest events, each with an event key and named attributes. It then applies
 * the server's ScriptData reply to the shared applicationUser, the selected tank and skin state,
 * and the main menu UI. Most methods retry on an error reply by calling themselves again with
 * retryTime reduced by one. Once retries run out, they store the error JSON in reasonDisconnect
 * and set IsDisconnect. On a reply without errors, an integer 'success' value decides whether
 * local state is updated or only a log line is written. Each Send takes a callback, and local
 * state changes only inside it, after the reply arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine.Events;
using UnityEngine.UI;
using FanKitLegacy;
using USingleton;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine.SceneManagement;
namespace TankIO
{
  public partial class GameSparksManager : MonoBehaviour
  {
    /// <summary>
    /// Buys a tank by paying a coin and gem amount, sent as TYPE 1 on the BUYTANKBYEXCHANGE event
    /// (TryTankByExchange sends TYPE 0 on the same event). With the default retryTime of 2, a
    /// failing request is sent at most three times: the value goes 2, then 1, then 0, and at 0 the
    /// check retryTime &lt; 1 stops retrying and marks the disconnect.
    /// </summary>
    public void BuyTankByExchange (MainTankType.ChildTankType childTankType, int coin, int gem, int retryTime = 2)
    {
      // Shown before sending and hidden in each callback branch that ends the call. A retry leaves
      // it visible while the next attempt runs.
      MainMenu.instand.panelLoading.gameObject.SetActive(true);
      new LogEventRequest().SetEventKey("BUYTANKBYEXCHANGE")
      .SetEventAttribute("ID", childTankType.tankID)
      .SetEventAttribute("COIN", coin)
      .SetEventAttribute("GEM", gem)
      .SetEventAttribute("TYPE", 1)
            .Send((x) =>
            {
              if (x.HasErrors)
              {
                // A caller passing 0 or less gets no retry, so the first error reply goes straight
                // to the disconnect path.
                if (retryTime < 1)
                {
                  Debug.Log("Error: " + x.Errors.JSON);
                  reasonDisconnect = x.Errors.JSON;
                  MainMenu.instand.panelLoading.gameObject.SetActive(false);
                  IsDisconnect = true;
                }
                else
                {
                  BuyTankByExchange(childTankType, coin, gem, retryTime - 1);
                }

              }
              else
              {
                Debug.Log(x.ScriptData.JSON);
                // A missing 'success' key reads as 0. That value, like any value other than 1,
                // only logs and leaves local state untouched.
                int status = x.ScriptData.GetInt("success").GetValueOrDefault();
                if (status == 1)
                {
                  // Owning the tank also marks its first skin as owned. The per-tank 'tankSkin'
                  // entry that TryTank and TryTankByExchange maintain is deleted, so any later
                  // read of it starts again from the default '2|0'.
                  childTankType.isMine = true;
                  childTankType.tankSkins[0].isMine = true;
                  PlayerPrefs.DeleteKey("tankSkin" + childTankType.tankID);
                  // Gems come from the server reply, but coins are set to the coin argument the
                  // caller passed; they are not read back from the reply.
                  applicationUser.gem = x.ScriptData.GetInt("gem").GetValueOrDefault();
                  applicationUser.coin = coin;
                  // The selected skin is read before ChildTankType is assigned and written back
                  // afterwards. This way the panel keeps the skin that was selected before the
                  // purchase, whatever assigning ChildTankType does to it.
                  MainTankType.ChildTankType.TankSkin tmpSkin = MainMenu.instand.tankInfoManager.TankSkin;
                  MainMenu.instand.tankInfoManager.ChildTankType = childTankType;
                  MainMenu.instand.tankInfoManager.TankSkin = tmpSkin;
                  MainMenu.instand.LoadInfomationUser2();
                  // The bought tank's first skin becomes the skin in use, and its skinID is then
                  // saved under IDSKINUSE in PlayerPrefs.
                  skinUsing = childTankType.tankSkins[0];
                  PromotionController.instance.ReCheckTankIfPlayerBuyInShop(childTankType.tankID);
                  PopupController.instance.ShowSuccessBuyTankPopup(childTankType);
                  PlayerPrefs.SetString("IDSKINUSE", skinUsing.skinID);

                  CheckEarnEffect();
                }
                else
                {
                  Debug.Log("Khong du gem");
                }
                // Runs for both status 1 and any other status, so the loading panel closes
                // whatever the server decided.
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
              }
            });
    }
    /// <summary>
    /// Pays the tank's tryPricing for a trial, using the BUYTANK event with TYPE 0. On success, the
    /// coin balance from the reply replaces the local one.
    /// </summary>
    public void TryTank (MainTankType.ChildTankType childTankType, int retryTime = 2)
    {
      MainMenu.instand.panelLoading.gameObject.SetActive(true);
      new LogEventRequest().SetEventKey("BUYTANK")
      .SetEventAttribute("ID", childTankType.tankID)
      .SetEventAttribute("PRICING", childTankType.tryPricing)
      .SetEventAttribute("TYPE", 0)
            .Send((x) =>
            {
              if (x.HasErrors)
              {
                if (retryTime < 1)
                {
                  Debug.Log("Error: " + x.Errors.JSON);
                  reasonDisconnect = x.Errors.JSON;
                  MainMenu.instand.panelLoading.gameObject.SetActive(false);
                  IsDisconnect = true;
                }
                else
                {
                  TryTank(childTankType, retryTime - 1);
                }
              }
              else
              {
                int status = x.ScriptData.GetInt("success").GetValueOrDefault();
                if (status == 1)
                {
                  childTankType.isMine = true;
                  childTankType.tankSkins[0].isMine = true;
                  // The per-tank PlayerPrefs entry holds two '|'-separated integers and defaults
                  // to '2|0' when absent. Here the first is lowered by one and the second raised
                  // by one: '2|0' becomes '1|1', then '0|2' on the next trial. int.Parse throws if
                  // the stored text is not two integers.
                  string[] tmpTrySkin = (PlayerPrefs.GetString("tankSkin" + childTankType.tankID, "2|0")).Split('|');
                  Debug.Log("GS: " + "tankSkin" + childTankType.tankID);
                  string tryString = (int.Parse(tmpTrySkin[0]) - 1).ToString() + "|" + (int.Parse(tmpTrySkin[1]) + 1).ToString();
                  PlayerPrefs.SetString("tankSkin" + childTankType.tankID, tryString);
                  applicationUser.coin = x.ScriptData.GetInt("coin").GetValueOrDefault();
                  childTankType.tryCount++;
                  // Unlike the exchange methods, this switches the displayed skin to the tank's
                  // first skin instead of keeping the previously selected one.
                  MainMenu.instand.tankInfoManager.ChildTankType = childTankType;
                  MainMenu.instand.tankInfoManager.TankSkin = childTankType.tankSkins[0];
                  skinUsing = childTankType.tankSkins[0];
                  PlayerPrefs.SetString("IDSKINUSE", skinUsing.skinID);
                  MainMenu.instand.LoadInfomationUser2();
                }
                // The buy panel closes on any reply without errors, whether or not status is 1.
                MainMenu.instand.tankInfoManager.buyOrPurchaseTankPanel.gameObject.SetActive(false);
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
              }
            });
    }

    /// <summary>
    /// Uses the same event as BuyTankByExchange but with TYPE 0. On success it also updates the
    /// per-tank trial entry and increments tryCount.
    /// </summary>
    public void TryTankByExchange (MainTankType.ChildTankType childTankType,int coin,int gem, int retryTime = 2)
    {
      MainMenu.instand.panelLoading.gameObject.SetActive(true);
      new LogEventRequest().SetEventKey("BUYTANKBYEXCHANGE")
      .SetEventAttribute("ID", childTankType.tankID)
      .SetEventAttribute("COIN", coin)
      .SetEventAttribute("GEM", gem)
      .SetEventAttribute("TYPE", 0)
            .Send((x) =>
            {
              if (x.HasErrors)
              {
                if (retryTime < 1)
                {
                  Debug.Log("Error: " + x.Errors.JSON);
                  reasonDisconnect = x.Errors.JSON;
                  MainMenu.instand.panelLoading.gameObject.SetActive(false);
                  IsDisconnect = true;
                }
                else
                {
                  TryTankByExchange(childTankType, coin, gem, retryTime - 1);
                }
              }
              else
              {
                Debug.Log(x.ScriptData.JSON);
                int status = x.ScriptData.GetInt("success").GetValueOrDefault();
                if (status == 1)
                {
                  childTankType.isMine = true;
                  childTankType.tankSkins[0].isMine = true;
                  string[] tmpTrySkin = (PlayerPrefs.GetString("tankSkin" + childTankType.tankID, "2|0")).Split('|');
                  // Only the second number is raised here and the first is kept: '2|0' becomes
                  // '2|1', where TryTank would give '1|1'.
                  string tryString = int.Parse(tmpTrySkin[0]).ToString() + "|" + (int.Parse(tmpTrySkin[1]) + 1).ToString();
                  PlayerPrefs.SetString("tankSkin" + childTankType.tankID, tryString);
                  applicationUser.gem = x.ScriptData.GetInt("gem").GetValueOrDefault();
                  // As in BuyTankByExchange, coins take the caller's coin argument while gems come
                  // from the reply.
                  applicationUser.coin = coin;
                  childTankType.tryCount++;

                  MainTankType.ChildTankType.TankSkin tmpSkin = MainMenu.instand.tankInfoManager.TankSkin;
                  MainMenu.instand.tankInfoManager.ChildTankType = childTankType;
                  MainMenu.instand.tankInfoManager.TankSkin = tmpSkin;
                  MainMenu.instand.LoadInfomationUser2();
                  skinUsing = childTankType.tankSkins[0];
                  PlayerPrefs.SetString("IDSKINUSE", skinUsing.skinID);
                  CheckEarnEffect();
                }
                else
                {
                  Debug.Log("Khong du gem");
                }
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
              }
            });
    }

    /// <summary>
    /// Asks the server to raise the tank's level. On success, the reply supplies the new level and
    /// the coin, EXP and skinCard totals, which overwrite the local values.
    /// </summary>
    public void UpgradeTank (MainTankType.ChildTankType childTankType, int retryTime = 2)
    {
      MainMenu.instand.panelLoading.gameObject.SetActive(true);
      new LogEventRequest().SetEventKey("UPGRADETANK")
      .SetEventAttribute("ID", childTankType.tankID)
            .Send((x) =>
            {
              if (x.HasErrors)
              {
                if (retryTime < 1)
                {
                  Debug.Log("Error: " + x.Errors.JSON);
                  reasonDisconnect = x.Errors.JSON;
                  MainMenu.instand.panelLoading.gameObject.SetActive(false);
                  IsDisconnect = true;
                }
                else
                {
                  UpgradeTank(childTankType, retryTime - 1);
                }
              }
              else
              {
                // The buy panel closes before status is checked, so it closes on every reply
                // without errors.
                MainMenu.instand.tankInfoManager.buyOrPurchaseTankPanel.gameObject.SetActive(false);
                Debug.Log(x.ScriptData.JSON);
                int status = x.ScriptData.GetInt("success").GetValueOrDefault();
                if (status == 1)
                {
                  // The reply's lv is cast to byte, which keeps only the low 8 bits of the
                  // integer; a missing lv reads as 0.
                  childTankType.Level = (byte)x.ScriptData.GetInt("lv").GetValueOrDefault();
                  applicationUser.coin = x.ScriptData.GetInt("coin").GetValueOrDefault();
                  applicationUser.EXP = x.ScriptData.GetInt("EXP").GetValueOrDefault();
                  applicationUser.skinCard = x.ScriptData.GetInt("skinCard").GetValueOrDefault();
                  MainTankType.ChildTankType.TankSkin tmpSkin = MainMenu.instand.tankInfoManager.TankSkin;
                  MainMenu.instand.tankInfoManager.ChildTankType = childTankType;
                  MainMenu.instand.tankInfoManager.TankSkin = tmpSkin;
                  // The format gives thousands separators and no decimals, so 12345 shows as
                  // 12,345, with the separator taken from the current culture.
                  MainMenu.instand.mySkinCard_txt.text = applicationUser.skinCard.ToString("#,##0");
                  MainMenu.instand.LoadInfomationUser2();
                  CheckEarnEffectEXP();
                  MainMenu.instand.LoadProfileUser();
                }
                else
                {
                  Debug.Log("Can kiem tra!");
                }
                // Both the upgrade confirmation and the loading panel close once a reply without
                // errors arrives, whatever its status.
                MainMenu.instand.tankInfoManager.popupConfirmUpgradeTank.gameObject.SetActive(false);
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
              }
            });
    }

    /// <summary>
    /// Upgrades the tank by paying a coin and gem amount. Unlike UpgradeTank it leaves skinCard
    /// unchanged, and coins come from the coin argument rather than from the reply.
    /// </summary>
    public void UpgradeTankByExchange (MainTankType.ChildTankType childTankType, int coin, int gem, int retryTime = 2)
    {
      MainMenu.instand.panelLoading.gameObject.SetActive(true);
      new LogEventRequest().SetEventKey("UPGRADETANKBYEXCHANGE")
      .SetEventAttribute("ID", childTankType.tankID)
      .SetEventAttribute("COIN", coin)
      .SetEventAttribute("GEM", gem)
            .Send((x) =>
            {
              if (x.HasErrors)
              {
                if (retryTime < 1)
                {
                  Debug.Log("Error: " + x.Errors.JSON);
                  reasonDisconnect = x.Errors.JSON;
                  MainMenu.instand.panelLoading.gameObject.SetActive(false);
                  IsDisconnect = true;
                }
                else
                {
                  UpgradeTankByExchange(childTankType, coin, gem, retryTime - 1);
                }
              }
              else
              {
                Debug.Log(x.ScriptData.JSON);
                int status = x.ScriptData.GetInt("success").GetValueOrDefault();
                if (status == 1)
                {
                  childTankType.Level = (byte)x.ScriptData.GetInt("lv").GetValueOrDefault();
                  applicationUser.coin = coin;
                  applicationUser.gem = x.ScriptData.GetInt("gem").GetValueOrDefault();
                  applicationUser.EXP = x.ScriptData.GetInt("EXP").GetValueOrDefault();

                  MainTankType.ChildTankType.TankSkin tmpSkin = MainMenu.instand.tankInfoManager.TankSkin;
                  MainMenu.instand.tankInfoManager.ChildTankType = childTankType;
                  MainMenu.instand.tankInfoManager.TankSkin = tmpSkin;
                  MainMenu.instand.LoadInfomationUser2();
                  MainMenu.instand.LoadProfileUser();
                  CheckEarnEffectEXP();
                }
                else
                {
                  Debug.Log("Can kiem tra!");
                }
                MainMenu.instand.tankInfoManager.popupConfirmUpgradeTank.gameObject.SetActive(false);
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
              }
            });
    }

    /// <summary>
    /// Requests an upgrade straight to level LV, paid with gems. Status 1 applies lv, EXP and gem
    /// from the reply. Statuses -1, -2 and -3 are separate refusals that only log. Any other value,
    /// including 0 for a missing key, does nothing beyond closing the panels.
    /// </summary>
    public void UpgradeTankToLV (MainTankType.ChildTankType childTankType, byte LV, int gem, int retryTime = 2)
    {
      MainMenu.instand.panelLoading.gameObject.SetActive(true);
      new LogEventRequest().SetEventKey("UPGRADETANKTOLV")
      .SetEventAttribute("ID", childTankType.tankID)
      .SetEventAttribute("LV", LV)
      .SetEventAttribute("GEM", gem)
            .Send((x) =>
            {
              if (x.HasErrors)
              {
                if (retryTime < 1)
                {
                  Debug.Log("Error: " + x.Errors.JSON);
                  reasonDisconnect = x.Errors.JSON;
                  IsDisconnect = true;
                  MainMenu.instand.panelLoading.gameObject.SetActive(false);
                }
                else
                {
                  UpgradeTankToLV(childTankType, LV, gem, retryTime - 1);
                }
              }
              else
              {
                Debug.Log(x.ScriptData.JSON);
                int status = x.ScriptData.GetInt("success").GetValueOrDefault();
                if (status == 1)
                {
                  Debug.Log("Nang cap thanh cong!");
                  childTankType.Level = (byte)x.ScriptData.GetInt("lv").GetValueOrDefault();
                  applicationUser.EXP = x.ScriptData.GetInt("EXP").GetValueOrDefault();
                  applicationUser.gem = x.ScriptData.GetInt("gem").GetValueOrDefault();
                  MainTankType.ChildTankType.TankSkin tmpSkin = MainMenu.instand.tankInfoManager.TankSkin;
                  MainMenu.instand.tankInfoManager.ChildTankType = childTankType;
                  MainMenu.instand.tankInfoManager.TankSkin = tmpSkin;
                  MainMenu.instand.LoadInfomationUser2();
                  CheckEarnEffectEXP();
                }
                else if (status == -1)
                {
                  Debug.Log("Khong du tien thi k duoc nang cap ");
                }
                else if (status == -2)
                {
                  Debug.Log("Khong ton tai tank nay trong danh sách vật phẩm!");
                }
                else if (status == -3)
                {
                  Debug.Log("Cha nội nâng cấp hơn cả max lv ai dám chơi");
                }
                MainMenu.instand.tankInfoManager.popupConfirmUpgradeTank.gameObject.SetActive(false);
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
                // LoadProfileUser runs here for every reply without errors, not only on success;
                // UpgradeTank calls it only for status 1.
                MainMenu.instand.LoadProfileUser();
              }
            });
    }

    /// <summary>
    /// Reports region, state and name without acting on the outcome. The callback is empty, so
    /// errors are neither retried nor recorded.
    /// </summary>
    public void ChangeState (string region, string state, string name)
    {
      new LogEventRequest().SetEventKey("CHANGESTATE")
      .SetEventAttribute("REGION", region)
      .SetEventAttribute("STATE", state)
      .SetEventAttribute("NAME", name)
            .Send((x) => { });
    }

    /// <summary>
    /// Uses the same pattern with no handling of the reply, sending the current
    /// applicationUser.userID together with stt.
    /// </summary>
    public void ChangeStateInLobby (int stt)
    {
      new LogEventRequest().SetEventKey("CHANGESTATEINLOBBY")
      .SetEventAttribute("ID", applicationUser.userID)
      .SetEventAttribute("STT", stt)
            .Send((x) => { });
    }

    /// <summary>
    /// Sets VIP level VipID for Days on the server. This method does not show the loading panel,
    /// though its final error branch hides it.
    /// </summary>
    public void ChangeVip (int VipID, int Days, int retryTime = 2)
    {
      new LogEventRequest().SetEventKey("CHANGEVIP")
      .SetEventAttribute("VIPID", VipID)
      .SetEventAttribute("DAYS", Days)
            .Send((x) =>
            {
              if (x.HasErrors)
              {
                if (retryTime < 1)
                {
                  Debug.Log("Error: " + x.Errors.JSON);
                  reasonDisconnect = x.Errors.JSON;
                  MainMenu.instand.panelLoading.gameObject.SetActive(false);
                  IsDisconnect = true;
                }
                else
                {
                  ChangeVip(VipID, Days, retryTime - 1);
                }
              }
              else
              {
                // The reply's 'vip' string has the form 'level|expiry', so '2|1500' gives vip 2
                // and vipExpired 1500. byte.Parse throws for a level outside 0 to 255.
                string vipDetail = x.ScriptData.GetString("vip");
                string[] tmpVip = vipDetail.Split('|');
                applicationUser.vip = byte.Parse(tmpVip[0]);
                applicationUser.vipExpired = double.Parse(tmpVip[1]);
                if (applicationUser.vip != 0)
                {
                  // Any non-zero VIP level sets nextUpdateEnergy to -10; a level of 0 leaves it as
                  // it was.
                  applicationUser.nextUpdateEnergy = 0 - 10;
                }
                // The user data above is stored even when no main menu instance exists; only the
                // UI refresh and PressOptions(2) are skipped.
                if (MainMenu.instand == null)
                {
                  return;
                }
                MainMenu.instand.LoadInfomationUser2();
                MainMenu.instand.LoadProfileUser();
                MainMenu.instand.PressOptions(2);
              }
            });
    }

    /// <summary>
    /// Buys countBoxCard box cards for the given gem amount. Only a status of -1 is treated as a
    /// refusal; every other status, including 0 from a missing key, is handled as success.
    /// </summary>
    public void BuyBoxCard (int countBoxCard, int gem, int retryTime = 2)
    {
      new LogEventRequest().SetEventKey("BUYBOXCARD")
      .SetEventAttribute("BOXCARDCOUNT", countBoxCard)
      .SetEventAttribute("GEM", gem)
            .Send((x) =>
            {
              if (x.HasErrors)
              {
                if (retryTime < 1)
                {
                  Debug.Log("Error: " + x.Errors.JSON);
                  reasonDisconnect = x.Errors.JSON;
                  MainMenu.instand.panelLoading.gameObject.SetActive(false);
                  IsDisconnect = true;
                }
                else
                {
                  BuyBoxCard(countBoxCard, gem, retryTime - 1);
                }
              }
              else
              {
                int check = x.ScriptData.GetInt("success").GetValueOrDefault();
                if (check == -1)
                {
                  Debug.Log("Không đủ tiền mà đòi mua");
                }
                else
                {
                  // 'boxCard' has the form 'count|type', so '3|1' sets boxCard to 3 and
                  // typeBoxCard to 1.
                  string boxCard = x.ScriptData.GetString("boxCard");
                  string[] tmpbox = boxCard.Split('|');
                  applicationUser.boxCard = int.Parse(tmpbox[0]);
                  applicationUser.typeBoxCard = byte.Parse(tmpbox[1]);
                  applicationUser.gem = x.ScriptData.GetInt("gem").GetValueOrDefault();

                  MainMenu.instand.panelLoading.gameObject.SetActive(false);
                }
              }
            });
    }

    /// <summary>
    /// Unlocks a skill early for its earlyUnlockGemPrice. The skill is identified to the server, to
    /// the new Skill object and to the popups by its position in configGame.skillInfomations.
    /// Reordering that collection therefore changes which skill each call refers to.
    /// </summary>
    public void EarlyUnlockSkill (SkillInfomation skill, int retryTime = 2)
    {
      new LogEventRequest().SetEventKey("EARLYUNLOCKSKILL")
      .SetEventAttribute("ID", configGame.skillInfomations.IndexOf(skill))
      .SetEventAttribute("GEM", skill.earlyUnlockGemPrice)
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
                  EarlyUnlockSkill(skill, retryTime - 1);
                }
              }
              else
              {
                int success = x.ScriptData.GetInt("success").GetValueOrDefault();
                // The loading panel closes for every reply without errors before the status is
                // examined, so refusals -1, -2 and -3 close it as well.
                MainMenu.instand.panelLoading.gameObject.SetActive(false);

                if (success == -1)
                {
                  Debug.Log("Không đủ tiền làm sao unlock");
                }
                else if (success == -2)
                {
                  Debug.Log("Có rồi thì cần gì unlock");
                }
                else if (success == -3)
                {
                  Debug.Log("Skill nay khong ton tại");
                }
                else if (success == 1)
                {

                  applicationUser.gem = x.ScriptData.GetInt("gem").GetValueOrDefault();
                  // A new Skill is built from the skill's index and 1 and added to the user's list
                  // before the UI refresh, so the skill panel and the popups that follow can see
                  // it.
                  Skill tmpSkill = new Skill(configGame.skillInfomations.IndexOf(skill), 1);

                  applicationUser.SkillUser.Add(tmpSkill);

                  MainMenu.instand.skillDetailPanel.PressUpgradeFromListSkill(tmpSkill);
                  MainMenu.instand.LoadInfomationUser2();
                  OnOpenMainMenu();
                  PopupController.instance.ShowSuccessUnlockSkill(configGame.skillInfomations.IndexOf(skill));

                  PromotionController.instance.ReCheckSkillPackIfPlayerUnlockBuyCard(configGame.skillInfomations.IndexOf(skill));
                }
              }
            });
    }

    /// <summary>
    /// Sends the feedback message and clears the feedback input field once any reply arrives, with
    /// or without errors; there is no retry.
    /// </summary>
    public void SendFeedback (string msg)
    {
      new LogEventRequest().SetEventKey("SENDFEEDBACK")
      .SetEventAttribute("MSG", msg)
            .Send((x) =>
            {
              // Reaches the InputField as the first child of the first child of feedBackRating, so
              // the hierarchy under it must keep that shape.
              MainMenu.instand.feedBackRating.GetChild(0).GetChild(0).GetComponent<InputField>().text = string.Empty;
            });
    }

    /// <summary>
    /// Sends a rating count. An error reply is ignored and no retry is made.
    /// </summary>
    public void SetRating (int count)
    {
      new LogEventRequest().SetEventKey("SETRATING")
      .SetEventAttribute("COUNT", count)
            .Send((x) =>
            {
              if (x.HasErrors)
              {
              }
              else
              {
                // Reads 'last' as a long and 'count' as an int from the nested 'rating' object
                // into lastRating and countRating; missing values become 0.
                GSData rating = x.ScriptData.GetGSData("rating");
                lastRating = rating.GetLong("last").GetValueOrDefault();
                countRating = rating.GetInt("count").GetValueOrDefault();
              }
            });
    }

    /// <summary>
    /// Sends a skill card count. The skillCard total from the reply replaces the local value rather
    /// than count being added locally.
    /// </summary>
    public void ChangeSkillCard (int count, int retryTime = 2)
    {
      new LogEventRequest().SetEventKey("CHANGESKILLCARD")
      .SetEventAttribute("COUNT", count)
            .Send((x) =>
            {
              if (x.HasErrors)
              {
                if (retryTime < 1)
                {
                  Debug.Log("Error: " + x.Errors.JSON);
                  reasonDisconnect = x.Errors.JSON;
                  MainMenu.instand.panelLoading.gameObject.SetActive(false);
                  IsDisconnect = true;
                }
                else
                {
                  ChangeSkillCard(count, retryTime - 1);
                }
              }
              else
              {
                applicationUser.skillCard = x.ScriptData.GetInt("skillCard").GetValueOrDefault();
                CheckEarnEffect();
              }

            });
    }

    /// <summary>
    /// The skin card counterpart of ChangeSkillCard, storing the skinCard total from the reply.
    /// </summary>
    public void ChangeSkinCard (int count, int retryTime = 2)
    {
      new LogEventRequest().SetEventKey("CHANGESKINCARD")
      .SetEventAttribute("COUNT", count)
            .Send((x) =>
            {
              if (x.HasErrors)
              {
                if (retryTime < 1)
                {
                  Debug.Log("Error: " + x.Errors.JSON);
                  reasonDisconnect = x.Errors.JSON;
                  MainMenu.instand.panelLoading.gameObject.SetActive(false);
                  IsDisconnect = true;
                }
                else
                {
                  ChangeSkinCard(count, retryTime - 1);
                }
              }
              else
              {
                applicationUser.skinCard = x.ScriptData.GetInt("skinCard").GetValueOrDefault();
                CheckEarnEffect();
              }

            });
    }

    /// <summary>
    /// Asks the server to remove promotion pack oldPackId of type packType, then hands the full
    /// reply to ShowNewPromotionWithType with the same packType. tankId defaults to an empty string
    /// and is sent as is.
    /// </summary>
    public void RemoveAndReGetNewPromotionPack (string oldPackId, string packType, string tankId = "", int retryTime = 2)
    {
      Debug.Log("get new tank promotion");
      new LogEventRequest().SetEventKey("removePromotionPackage")
          .SetEventAttribute("packID", oldPackId)
          .SetEventAttribute("packType", packType)
          .SetEventAttribute("tankID", tankId)
          .Send((response) =>
          {
            if (response.HasErrors)
            {
              if (retryTime < 1)
              {
                Debug.Log("Error: " + response.Errors.JSON);
                reasonDisconnect = response.Errors.JSON;
                MainMenu.instand.panelLoading.gameObject.SetActive(false);
                IsDisconnect = true;
              }
              else
              {
                // Each retry sends the same pack, type and tank IDs again, so with the default
                // retryTime the removal is attempted at most three times.
                Debug.Log("<color=orange>Re Get Promotion By Error</color>");
                RemoveAndReGetNewPromotionPack(oldPackId, packType, tankId, retryTime - 1);
              }
            }
            else
            {
              ShowNewPromotionWithType(packType, response);
            }
          });
    }
  }
}
