/*
 * Drives the pre-match loadout panel. On enable it rebuilds the tank-type, variant and skin slots
 * from the game config and the player's GameSparks data, then shows the variant that owns the
 * equipped skin. Picking a main type calls LoadMainTank, which packs owned variants into slots and
 * either presses the first one or starts a coroutine that fills the skin slots and applies the
 * equipped skin to the preview. SetRoomType opens the panel only when energy allows, and the room
 * type it stores later decides whether the fight button hosts a game or starts single mode.
 * OpenBooster and CloseBooster swap the preview and menu layers with the booster panel and share
 * BoosterController's static counters.
 */
using GameSparks.Api.Requests;
using System;
using System.Collections;
using System.Collections.Generic;
using TankIO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GearUpController : MonoBehaviour
{
    public GameObject[] tankType_obj;
    public GameObject[] tankChild_obj;
    public GameObject[] skillList_obj;
    public Text txt_name;
    public Text txt_top;
    public skinItem[] skinItemUI;
    public BoostItemTank boostitemtank_cs;
    /// <summary>
    /// Set by SetRoomType; 1 sends the fight button to the hosted-game path, and any other value
    /// goes to single mode.
    /// </summary>
    private int roomtype;
    public GameObject Booster_obj;
    public Image currentSelectParent_img;
    public Image curSkin_Select_img;
    public Image child_select_img;
    public Image[] skill_icon;
    public Image[] skill_img;
    public SetTankController settankcontroller;
    public SetTankController setTankconroller2;
    public Image[] Booster_Skill_List_spr;

    /// <summary>
    /// Every slot is hidden before LoadSkinInfo2 shows only the owned tank types again, so types
    /// from an earlier enable don't linger; the preview controller is switched on last.
    /// </summary>
    void OnEnable()
    {
        LoadActiveSkill();
        for(int i = 0; i < tankChild_obj.Length; i++)
        {
            tankChild_obj[i].GetComponent<Image>().enabled = false;
            tankChild_obj[i].SetActive(false);
        }
        for (int i = 0; i < tankType_obj.Length; i++)
        {
            tankType_obj[i].GetComponent<Image>().enabled = false;
            tankType_obj[i].SetActive(false);
        }
        
        OnChangeSkill();
        OnChangeSkin();
      
        LoadSkinInfo2();
        settankcontroller.gameObject.SetActive(true);
    }
    /// <summary>
    /// Clearing the skin slots and closing the booster here means the next enable starts with the
    /// preview visible and BoosterController.lockCount at zero.
    /// </summary>
    private void OnDisable()
    {
        OnChangeSkin();
        CloseBooster();

    }

    /// <summary>
    /// Each skill's IDSkill is used directly as an index into skillList_obj, so IDs must stay below
    /// its length; this method only switches skills on, never off.
    /// </summary>
    void LoadActiveSkill()
    {
        List<Skill> skilllist = GameSparksManager.Instance.applicationUser.SkillUser;
        foreach (var skill in skilllist)
        {
            skillList_obj[skill.IDSkill].SetActive(true);
        }
    }

    void OnChangeSkin()
    {
        foreach (var x in skinItemUI)
        {
            x.ClearItem();
        }
    }
    /// <summary>
    /// Starts the Photon connection before the energy check, so it runs even when the panel stays
    /// closed. Players with vip 0 need energy above zero, or the out-of-energy panel opens instead;
    /// any nonzero vip skips the check.
    /// </summary>
    public void SetRoomType(int type)
    {
        PhotonNetworkManager.ConnectPhoton();
        roomtype = type;

        if (GameSparksManager.Instance.applicationUser.vip == 0)
        {

            if (GameSparksManager.Instance.applicationUser.energy > 0)
            {
                this.gameObject.SetActive(true);
            }
            else
            {
                MainMenu.instand.outOfEnergyManager.OpenOutOfEnergy();
            }

        }
        else
        {
            this.gameObject.SetActive(true);
        }
    }
    public void OpenBooster()
    {
        // A value of -2 in any of the three MainMenu skill slots sends the player to pick skills
        // instead of opening the booster.
        if (MainMenu.skill1 == -2 || MainMenu.skill2 == -2 || MainMenu.skill3 == -2)
        {
            settankcontroller.gameObject.SetActive(false);
            MainMenu.instand.onPickSkillNull();
        }
        else
        {
            setTankconroller2.InitTankObj();
            Booster_obj.SetActive(true);
            settankcontroller.gameObject.SetActive(false);
            // Main menu layers 0 and 2 stay hidden while the booster is open, and CloseBooster
            // restores them.
            MainMenu.instand.layer_objList[0].SetActive(false);
            MainMenu.instand.layer_objList[2].SetActive(false);
        }

    }

    public void CloseBooster()
    {
        // The coin label is refreshed only when GameSparksManager.totalCoinCos is above zero.
        if (GameSparksManager.totalCoinCos > 0)
        {
            MainMenu.instand.myCoin_txt.text = GameSparksManager.Instance.applicationUser.coin.ToString("N0");
        }
        BoosterController.lockCount = 0;
        settankcontroller.gameObject.SetActive(true);
        Booster_obj.SetActive(false);
        MainMenu.instand.layer_objList[0].SetActive(true);
        MainMenu.instand.layer_objList[2].SetActive(true);
    }


    public void PressFightBtn()
    {
        GoToChosenMode();

    }

    /// <summary>
    /// The branch depends on roomtype. With 1 it hides this panel, sets lobby
    /// state 1 and opens the host screen; with anything else it hides the boost item panel and
    /// starts single mode.
    /// </summary>
    void GoToChosenMode()
    {
        BoosterController.lockCount = 0;
        settankcontroller.gameObject.SetActive(true);
        Booster_obj.SetActive(false);
        if (roomtype == 1)
        {
            this.gameObject.SetActive(false);
            GameSparksManager.Instance.ChangeStateInLobby(1);
            MainMenu.instand.OpenHostGame();
        }
        else
        {
            boostitemtank_cs.gameObject.SetActive(false);
            MainMenu.instand.PressSingleMode();
        }

    }

    /// <summary>
    /// tankType_obj mirrors the config order, so main type i always uses slot i, and the array must
    /// be at least as long as mainTankTypes. A type's slot is shown once any of its child variants
    /// is owned. The child holding the equipped skin (skinUsing) is loaded with its config index j
    /// as indexskin.
    /// </summary>
    void LoadSkinInfo2()
    {
        for (int i = 0; i < GameSparksManager.Instance.configGame.mainTankTypes.Count; i++)
        {
            MainTankType tankdata = GameSparksManager.Instance.configGame.mainTankTypes[i];

            for (int j = 0; j < tankdata.childTankTypes.Count; j++)
            {

                if (tankdata.childTankTypes[j].isMine)
                {

                    tankType_obj[i].SetActive(true);
                    tankType_obj[i].name = tankdata.mainTankName;
                    tankType_obj[i].GetComponent<TankParentItem>().TankType = tankdata;

                    foreach (var skin in tankdata.childTankTypes[j].tankSkins)
                    {

                        if (skin.skinID == GameSparksManager.Instance.skinUsing.skinID)
                        {

                            txt_top.text = tankdata.childTankTypes[j].tankName.ToUpper();
                            LoadMainTank(tankdata, false, j);
                            // This is assigned after LoadMainTank, which disables whatever
                            // highlight was stored before, so the newly selected type keeps its
                            // highlight.
                            currentSelectParent_img = tankType_obj[i].GetComponent<Image>();
                            currentSelectParent_img.enabled = true;
                        }
                    }

                    // Adds one for each owned child variant, not for each main type, on every
                    // call, and this method never resets it. Example: two types with two and one
                    // owned variants add 3.
                    BoosterController.tankUnlockCount++;

                }

            }


        }
    }

    public void LoadMainTank(MainTankType mainTank, bool autoSet = false, int indexskin = -1)
    {
        // Cancels any skin-filling coroutine for an earlier variant, so it can't write into the
        // slots that are cleared next.
        StopAllCoroutines();
        OnChangeSkin();
        for (int i = 0; i < tankChild_obj.Length; i++)
        {

            tankChild_obj[i].GetComponent<Image>().enabled = false;
            tankChild_obj[i].SetActive(false);

        }
        // slot packs owned variants into consecutive slots. Example: children [not owned,
        // owned, owned] fill slots 0 and 1.
        int slot = 0;
        bool autofind = false;
        for (int i = 0; i < mainTank.childTankTypes.Count; i++)
        {
            if (mainTank.childTankTypes[i].isMine)
            {

                tankChild_obj[slot].GetComponent<ChildTankTypeItem>().ChildTankType = mainTank.childTankTypes[i];
                if (mainTank.childTankTypes[i].gearIcon_spr != null)
                {
                    tankChild_obj[slot].GetComponent<ChildTankTypeItem>().childtank_img.sprite = mainTank.childTankTypes[i].gearIcon_spr;
                }
                // With autoSet only the first owned variant is pressed, which gives a tank-type
                // click its default. Without autoSet, only the child whose config index equals
                // indexskin starts the skin coroutine, and the default of -1 matches none.
                if (autoSet == true && autofind == false)
                {
                    autofind = true;
                    txt_top.text = mainTank.childTankTypes[i].tankName.ToUpper();
                    tankChild_obj[slot].GetComponent<ChildTankTypeItem>().PressChangeChildTank();
                }
                else if (autoSet == false && i == indexskin)
                {
                    StartCoroutine(addSkinDelay(mainTank, indexskin, slot));

                }
                tankChild_obj[slot].SetActive(true);

                slot++;

            }

        }

        // Clears the previously stored type highlight; a caller that wants a new highlight must
        // set it afterwards.
        if (currentSelectParent_img != null)
        {
            currentSelectParent_img.enabled = false;
        }

    }

    /// <summary>
    /// Fills owned skins into consecutive skin slots, waiting 0.1 s before each skin in the list,
    /// owned or not. The skin matching skinUsing is highlighted and applied to the preview, and it
    /// sets both labels. The variant highlight uses tankChild_obj[slot], the variant's packed slot.
    /// </summary>
    IEnumerator addSkinDelay(MainTankType mainTank, int indexskin, int slot)
    {

        int skinSlot = 0;
        bool isFoundskin = false;
        int skinsSeen = 0;
        foreach (var skin in mainTank.childTankTypes[indexskin].tankSkins)
        {
            yield return new WaitForSeconds(0.1f);
            if (skin.isMine && skinSlot < skinItemUI.Length)
            {

                if (skin.skinID == GameSparksManager.Instance.skinUsing.skinID)
                {
                    curSkin_Select_img = skinItemUI[skinSlot].GetComponent<skinItem>().Select_img;
                    curSkin_Select_img.enabled = true;
                    child_select_img = tankChild_obj[slot].GetComponent<Image>();
                    child_select_img.enabled = true;
                    SetSkin(skin);

                    boostitemtank_cs.LoadTankInfo(mainTank.childTankTypes[indexskin]);

                    txt_name.text = LanguagesController.GetSkinNameLocalziation(skin.skinName).ToUpper();
                    txt_top.text = mainTank.childTankTypes[indexskin].tankName.ToUpper();
                    isFoundskin = true;
                }

                skinItemUI[skinSlot].gameObject.SetActive(true);
                skinItemUI[skinSlot].GetComponent<skinItem>().Icon_img.sprite = skin.skinAvatar;
                skinItemUI[skinSlot].GetComponent<skinItem>().tankSkinsItem = skin;
                skinItemUI[skinSlot].GetComponent<skinItem>().Icon_img.enabled = true;
                skinSlot++;

            }
            // skinsSeen counts every skin, so the block below runs at the last skin when no match
            // was found and applies that last skin. Example: with three skins and none equipped, at
            // skinsSeen == 3 the third skin is selected using the last filled slot.
            skinsSeen++;
            if (skinsSeen == mainTank.childTankTypes[indexskin].tankSkins.Count && isFoundskin == false)
            {
                curSkin_Select_img = skinItemUI[skinSlot - 1].GetComponent<skinItem>().Select_img;
                curSkin_Select_img.enabled = true;
                child_select_img = tankChild_obj[slot].GetComponent<Image>();
                child_select_img.enabled = true;
                SetSkin(skin);

                boostitemtank_cs.LoadTankInfo(mainTank.childTankTypes[indexskin]);

                txt_name.text = LanguagesController.GetSkinNameLocalziation(skin.skinName).ToUpper();
                txt_top.text = mainTank.childTankTypes[indexskin].tankName.ToUpper();

            }
        }

    }

    /// <summary>
    /// Used when the player picks a variant. Skins up to the first owned one wait zero seconds and
    /// later ones wait 0.1 s each. Filling stops once all skinItemUI slots are used. With autoSet
    /// the first filled slot is pressed, so the variant gets a default skin.
    /// </summary>
    IEnumerator addSkinDelay2(List<MainTankType.ChildTankType.TankSkin> tankSkins, bool autoSet = false)
    {

        int skinSlot = 0;
        foreach (var skin in tankSkins)
        {
            if (skinSlot == 0)
            {
                yield return new WaitForSeconds(0.0f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (skin.isMine)
            {
                if (skinSlot == skinItemUI.Length)
                {
                    Debug.Log("WTF SKIN MAXIMUM IS 12 ?????????????????????????????????????????" + tankSkins.Count);
                    yield break;
                }
                skinItemUI[skinSlot].gameObject.SetActive(true);
                skinItemUI[skinSlot].GetComponent<Image>().enabled = false;
                skinItemUI[skinSlot].tankSkinsItem = skin;
                skinItemUI[skinSlot].LoadSkin(skin);

                if (skinSlot == 0 && autoSet)
                {
                    skinItemUI[skinSlot].PressBtn();
                }
                skinSlot++;
            }


        }
    }


    public void OnPressChangeSkin(List<MainTankType.ChildTankType.TankSkin> tankSkins)
    {
        // Clears every slot before refilling, so skins of the previous variant don't stay in slots
        // the new list doesn't reach.
        OnChangeSkin();
        LoadUsingSKinInfo(tankSkins, true);
    }
    public void LoadUsingSKinInfo(List<MainTankType.ChildTankType.TankSkin> tankSkins, bool autoSet = false)
    {
        StartCoroutine(addSkinDelay2(tankSkins, autoSet));
    }
    /// <summary>
    /// Copies the three sprites currently selected in MainMenu into both the loadout and booster
    /// skill rows; all three arrays need at least three entries.
    /// </summary>
    public void OnChangeSkill()
    {
        skill_icon = MainMenu.instand.selected_Img;
        skill_img[0].sprite = skill_icon[0].sprite;
        skill_img[1].sprite = skill_icon[1].sprite;
        skill_img[2].sprite = skill_icon[2].sprite;

        Booster_Skill_List_spr[0].sprite = skill_icon[0].sprite;
        Booster_Skill_List_spr[1].sprite = skill_icon[1].sprite;
        Booster_Skill_List_spr[2].sprite = skill_icon[2].sprite;
    }

    /// <summary>
    /// Applies the skin to the main preview controller.
    /// </summary>
    public void SetSkin(MainTankType.ChildTankType.TankSkin skin, MainTankType.ChildTankType childtanktype = null)
    {

        settankcontroller.SetTank(skin);
    }

    public void ReLoadSkin()
    {
        foreach (var x in skinItemUI)
        {
            x.ReLoad();
        }
    }


}
