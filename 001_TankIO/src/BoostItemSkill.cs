/*
 * Drives one skill row of a boost screen. LoadInfo finds the player's owned level for a skill in
 * the user's skill list and shows that level's stats from the config tables. The up and down
 * buttons then let the player preview extra levels paid with coins. Each step up adds that level's
 * price to the shared GameSparksManager.totalCoinCos, and each step down takes it back, so all
 * rows draw on one coin pool. The chosen step count is written to boostSkillNum at this row's
 * skillIndex, and each press ends by calling BoosterController.instant.OnChangeboost. LoadInfo has
 * to run before the buttons are used, because they index the tables by idtype and CurSkillLV.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TankIO;

public class BoostItemSkill : MonoBehaviour
{

    public Image icon_img;
    public Text name_txt;
    public Text reloadtime_txt;
    public Text activetime_txt;
    public Text dame_txt;
    public Text speed_txt;
    public Text radius_txt;
    public Text costUp_txt;
    public Text cosDown_txt;
    public Text curLV_txt;
    /// <summary>
    /// Price of the next step up: a tenth of the next level's skillCoin entry, using integer
    /// division, so 1234 gives 123.
    /// </summary>
    public int cosup_num;
    /// <summary>
    /// Amount shown on the down side. After a step up it holds the price just paid, and it is 0
    /// when nothing is previewed.
    /// </summary>
    public int cosdown_num;
    /// <summary>
    /// Level the player owns, set in LoadInfo. Every stat gain shown is measured against the tables
    /// at this index.
    /// </summary>
    public int CurSkillLV = 0;
    /// <summary>
    /// Slot in GameSparksManager.Instance.boostSkillNum that receives curUpdateRange.
    /// </summary>
    public int skillIndex = 0;
    /// <summary>
    /// Skill id: matched against Skill.IDSkill and used as the index into
    /// configGame.skillInfomations.
    /// </summary>
    public int idtype;
    /// <summary>
    /// Index 0 is the step-up button and index 1 the step-down button. Each cost text needs a child
    /// object, which is hidden whenever that text shows the max label.
    /// </summary>
    public Button[] UPDOWN_btn;

    /// <summary>
    /// Previewed extra levels plus one, so 1 means none. The previewed level is CurSkillLV +
    /// curUpdateRange - 1, and the next price sits at skillCoin[CurSkillLV + curUpdateRange].
    /// </summary>
    [SerializeField]
    int curUpdateRange = 1;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // Showing or hiding the row drops any levels this row had previewed.
        curUpdateRange = 1;
    }
    void OnDisable()
    {
        curUpdateRange = 1;
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows the owned level's stats for skill idtype, and indexSkill is the row's slot in
    /// boostSkillNum. If no entry in the user's skill list has this id, only the name changes and
    /// CurSkillLV keeps its earlier value.
    /// </summary>
    public void LoadInfo(int idtype, int indexSkill)
    {
        // Stat labels are localized and upper-cased. The max label keeps its localized casing.
        string reload = LocalizationText.GetText("reloadTime").ToUpper();
        string radius = LocalizationText.GetText("radius").ToUpper();
        string active = LocalizationText.GetText("activationTime").ToUpper();
        string dame = LocalizationText.GetText("damage").ToUpper();
        string speed = LocalizationText.GetText("speed").ToUpper();
        string max = LocalizationText.GetText("max");

        // Re-enables the stat texts, because an earlier call or a button press may have hidden
        // them.
        activetime_txt.gameObject.SetActive(true);
        dame_txt.gameObject.SetActive(true);
        speed_txt.gameObject.SetActive(true);
        radius_txt.gameObject.SetActive(true);

        this.idtype = idtype;
        skillIndex = indexSkill;

        foreach (TankIO.Skill s in TankIO.GameSparksManager.Instance.applicationUser.SkillUser)
        {
            if (s.IDSkill == idtype)
            {
                // LevelSkill is narrowed to byte before it is stored, so only values 0 to 255 pass
                // through unchanged.
                CurSkillLV = (byte)s.LevelSkill;
                reloadtime_txt.text = reload + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillReloadtime[CurSkillLV].ToString() + "s";
                // A stat whose value at this level is 0 or less is hidden. The reload time is
                // always shown.
                if (TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillRadius[CurSkillLV] > 0)
                {
                    radius_txt.text = radius + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillRadius[CurSkillLV].ToString();
                }
                else
                {
                    radius_txt.gameObject.SetActive(false);
                }

                if (TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV] > 0)
                {
                    activetime_txt.text = active + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV].ToString() + "s";

                }
                else
                {
                    activetime_txt.gameObject.SetActive(false);
                }
                if (TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillDamage[CurSkillLV] > 0)
                {
                    dame_txt.text = dame + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillDamage[CurSkillLV].ToString();
                }
                else
                {
                    dame_txt.gameObject.SetActive(false);
                }

                if (TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillSpeed[CurSkillLV] > 0)
                {
                    speed_txt.text = speed + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillSpeed[CurSkillLV].ToString();
                }
                else
                {
                    speed_txt.gameObject.SetActive(false);
                }
                // skillCoin has one entry per level, so there is no next level to price once
                // CurSkillLV + 1 reaches its length. For example, with 6 entries, level 5 shows
                // the max label.
                if (CurSkillLV + 1 >= TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillCoin.Length)
                {
                    UPDOWN_btn[1].interactable = false;
                    curLV_txt.text = max;
                    // Leading spaces pad the max label inside the field that normally shows a
                    // price.
                    costUp_txt.text = "       " + max;
                    cosDown_txt.text = string.Empty;
                    costUp_txt.transform.GetChild(0).gameObject.SetActive(false);
                    
                }
                else
                {
                    costUp_txt.transform.GetChild(0).gameObject.SetActive(true);
                    cosDown_txt.transform.GetChild(0).gameObject.SetActive(true);
                    curLV_txt.transform.parent.gameObject.SetActive(true);
                    curLV_txt.text = CurSkillLV.ToString();
                    UPDOWN_btn[0].interactable = true;
                    // The down button starts disabled because no level is previewed yet.
                    UPDOWN_btn[1].interactable = false;
                    // First step price: at level 2 with skillCoin[3] = 500 this is 50, shown as
                    // -50.
                    cosup_num = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillCoin[CurSkillLV + 1];
                    cosup_num = cosup_num/10;
                    costUp_txt.text = "-"+cosup_num.ToString("N0");
                }
                // Nothing is previewed yet, so the down side shows 0.
                cosdown_num = 0;
                cosDown_txt.text = cosdown_num.ToString("N0");
                // Colors the price and sets the up button from the coins available.
                onChangeBoost();
            }

        }

        // Set after the loop, so the name shows even when the user has no entry for this skill.
        name_txt.text = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillName.ToUpper();
    }
    /// <summary>
    /// Adds one previewed level if the coins not yet committed cover cosup_num, and redraws each
    /// stat as its owned value plus a green gain for the previewed level. It then re-checks both
    /// caps. Setting lockPass blocks the automatic fight press in onChangeBoost.
    /// </summary>
    public void PressUpBTN()
    {
        BoosterController.lockPass = true;

        string reload = LocalizationText.GetText("reloadTime").ToUpper();
        string radius = LocalizationText.GetText("radius").ToUpper();
        string active = LocalizationText.GetText("activationTime").ToUpper();
        string dame = LocalizationText.GetText("damage").ToUpper();
        string speed = LocalizationText.GetText("speed").ToUpper();
        string max = LocalizationText.GetText("max");

        // Available coins are the balance minus totalCoinCos, the amount already committed across
        // all rows. With 300 coins, 250 committed and a price of 60, the step is refused and only
        // the cap checks below run.
        if (TankIO.GameSparksManager.Instance.applicationUser.coin - TankIO.GameSparksManager.totalCoinCos >= cosup_num)
        {
            // Example: CurSkillLV 2 with range 1 moves to range 2. Then checkIndex is 4, the next
            // price is skillCoin[4]/10, and the previewed stats come from index 3.
            curUpdateRange++;
            cosdown_num = cosup_num;

            TankIO.GameSparksManager.totalCoinCos += cosup_num;

            cosDown_txt.text = cosup_num.ToString("N0");

            int checkIndex = this.CurSkillLV + curUpdateRange;
            // At the end of the table there is no next price, so cosup_num keeps the value just
            // paid.
            if (checkIndex < TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillCoin.Length)
            {
                cosup_num = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillCoin[checkIndex];
                cosup_num = cosup_num / 10;
                costUp_txt.text = "-"+cosup_num.ToString("N0");
            }
            // The reload difference is printed without a plus sign, so its own sign shows. The
            // other stats add "+" only when the gain is positive.
            float effect = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillReloadtime[checkIndex - 1] - TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillReloadtime[CurSkillLV];
            reloadtime_txt.text = reload + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillReloadtime[CurSkillLV].ToString() + "s" +
                               "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> " + effect.ToString("F1") + "</color>";
            effect = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillRadius[checkIndex - 1] - TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillRadius[CurSkillLV];
            // Each stat uses the same three cases. A positive gain is shown in green, no gain
            // shows the owned value, and a value of 0 or less at the owned level hides the text.
            if (effect > 0)
            {
                radius_txt.text = radius + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillRadius[CurSkillLV].ToString() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> +" + effect.ToString("F1") + "</color>";
            }
            else if (TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillRadius[CurSkillLV] > 0)
            {
                radius_txt.text = radius + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillRadius[CurSkillLV].ToString();
            }
            else
            {
                radius_txt.gameObject.SetActive(false);
            }


            effect = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[checkIndex - 1] - TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV];
            if (effect > 0)
            {
                activetime_txt.text = active + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV].ToString() + "s" +
                                 "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> +" + effect.ToString("F1") + "</color>";
            }
            else if (TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV] > 0)
            {
                activetime_txt.text = active + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV].ToString() + "s";
            }
            else
            {
                activetime_txt.gameObject.SetActive(false);
            }
            // Damage tables hold whole numbers, so the gain is computed as an int and formatted
            // with F0.
            int damageGain = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillDamage[checkIndex - 1] - TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillDamage[CurSkillLV];
            if (damageGain > 0)
            {
                dame_txt.text = dame + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillDamage[CurSkillLV].ToString() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> +" + damageGain.ToString("F0") + "</color>";
            }
            else if (TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillDamage[CurSkillLV] > 0)
            {
                dame_txt.text = dame + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillDamage[CurSkillLV].ToString();
            }
            else
            {
                dame_txt.gameObject.SetActive(false);
            }

            effect = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillSpeed[checkIndex - 1] - TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillSpeed[CurSkillLV];
            if (effect > 0)
            {
                speed_txt.text = speed + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillSpeed[CurSkillLV].ToString() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> +" + effect.ToString("F1") + "</color>";
            }
            else if (TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillSpeed[CurSkillLV] > 0)
            {
                speed_txt.text = speed + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillSpeed[CurSkillLV].ToString();
            }
            else
            {
                speed_txt.gameObject.SetActive(false);
            }

            // checkIndex equal to the table length means the previewed level is the last one, so
            // the price field shows max. Otherwise the level label shows the previewed level.
            if (checkIndex == TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillCoin.Length)
            {
                costUp_txt.text = "       " + max;
                costUp_txt.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
                curLV_txt.text = ((curUpdateRange - 1) + CurSkillLV).ToString();

            // At least one level is now previewed, so stepping down is allowed.
            UPDOWN_btn[1].interactable = true;
            // Publishes this row's step count in the shared array, whether or not more steps
            // remain.
            TankIO.GameSparksManager.Instance.boostSkillNum[skillIndex] = this.curUpdateRange;
        }


        // Runs whether or not the step was bought. The first cap is the end of the level table.
        // The second allows at most MaximumBoostLV extra levels; with MaximumBoostLV 3, it stops
        // at curUpdateRange 4.
        if (CurSkillLV + curUpdateRange >= TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillCoin.Length)
        {
            Debug.Log("check:" + (CurSkillLV + curUpdateRange + 1) + "vs" + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillCoin.Length);
            UPDOWN_btn[0].interactable = false;
            UPDOWN_btn[1].interactable = true;
            curLV_txt.text = max;
            Debug.Log("Maximum");

        }
        else if (curUpdateRange >= TankIO.GameSparksManager.Instance.configGame.MaximumBoostLV + 1)
        {
            costUp_txt.text = "       " + max;
            costUp_txt.transform.GetChild(0).gameObject.SetActive(false);
            UPDOWN_btn[0].interactable = false;
            UPDOWN_btn[1].interactable = true;
            Debug.Log("Maximum");
        }

        // Refreshes the shared coin label with the balance left after every row's commitments.
        MainMenu.instand.boostCoin_txt.text = (TankIO.GameSparksManager.Instance.applicationUser.coin - TankIO.GameSparksManager.totalCoinCos).ToString("N0");
        BoosterController.instant.OnChangeboost();
    }

    /// <summary>
    /// Sets the step-up button and the price color from both caps and from the coins still
    /// available. The cap test matches the one at the end of PressUpBTN.
    /// </summary>
    public void onChangeBoost()
    {
        // At either cap, stepping up is disabled and the price is drawn in white.
        if (CurSkillLV + curUpdateRange >= TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillCoin.Length || curUpdateRange >= TankIO.GameSparksManager.Instance.configGame.MaximumBoostLV + 1)
        {
            UPDOWN_btn[0].interactable = false;
            costUp_txt.color = Color.white;
        }
        else if (cosup_num > TankIO.GameSparksManager.Instance.applicationUser.coin - TankIO.GameSparksManager.totalCoinCos)
        {
            BoosterController.lockCount++;
            costUp_txt.color = Color.red;
            // After at least three unaffordable checks, with isLockTank set, no coins committed
            // and no boost button pressed yet, the fight button is pressed automatically.
            if (BoosterController.lockCount >= 3 && BoosterController.isLockTank && TankIO.GameSparksManager.totalCoinCos == 0 && !BoosterController.lockPass)
            {
                MainMenu.instand.gearUpController.PressFightBtn();
            }
        }
        else
        {
            // Affordable: re-enables stepping up and shows the cost text's child, which an earlier
            // max state may have hidden.
            UPDOWN_btn[0].interactable = true;
            costUp_txt.transform.GetChild(0).gameObject.SetActive(true);
            costUp_txt.color = Color.white;
        }

    }


    /// <summary>
    /// Removes the last previewed level. Before decrementing, it redraws the stats for the level
    /// that will remain previewed, then refunds that level's price to the pool. Like PressUpBTN, it
    /// sets lockPass.
    /// </summary>
    public void PressDownBTN()
    {
        BoosterController.lockPass = true;
        if (curUpdateRange > 1)
        {
            string reload = LocalizationText.GetText("reloadTime").ToUpper();
            string radius = LocalizationText.GetText("radius").ToUpper();
            string active = LocalizationText.GetText("activationTime").ToUpper();
            string dame = LocalizationText.GetText("damage").ToUpper();
            string speed = LocalizationText.GetText("speed").ToUpper();
            string max = LocalizationText.GetText("max");

            Debug.Log("add" + cosdown_num);
            // From range 2, stepping down leaves nothing previewed, so there is no further refund
            // to show.
            if (curUpdateRange == 2)
            {
                cosdown_num = 0;
                cosDown_txt.text = "0";
            }
            else
            {
                // Otherwise the down side shows the price of the level that would be removed next.
                // With CurSkillLV 2 and range 3, that is skillCoin[3]/10.
                cosdown_num = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillCoin[CurSkillLV + curUpdateRange - 2];
                cosdown_num = cosdown_num / 10;
                cosDown_txt.text = cosdown_num.ToString("N0");
            }
            // Gains use index CurSkillLV + curUpdateRange - 2, the level previewed after this
            // step. From range 2 that is CurSkillLV itself, so every gain is 0 and plain values
            // show. The reload difference is shown only when negative.
            float effect = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillReloadtime[CurSkillLV + curUpdateRange - 2] - TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillReloadtime[CurSkillLV];
            if (effect < 0)
            {
                reloadtime_txt.text = reload + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillReloadtime[CurSkillLV].ToString() + "s" +
                                     "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> " + effect.ToString("F1") + "</color>";
            }
            else
            {
                reloadtime_txt.text = reload + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillReloadtime[CurSkillLV].ToString() + "s";
            }

            Debug.Log(TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV + curUpdateRange - 2] + "Vs" + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV]);
            effect = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillRadius[CurSkillLV + curUpdateRange - 2] - TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillRadius[CurSkillLV];
            // Same three cases as in PressUpBTN, against the level that remains after this step.
            if (effect > 0)
            {
                radius_txt.text = radius + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillRadius[CurSkillLV].ToString() +
                    "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> +" + effect.ToString("F1") + "</color>";
            }
            else if (TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillRadius[CurSkillLV] > 0)
            {
                radius_txt.text = radius + ":  " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillRadius[CurSkillLV].ToString();
            }
            else
            {
                radius_txt.gameObject.SetActive(false);
            }


            effect = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV + curUpdateRange - 2] - TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV];
            if (effect > 0)
            {
                activetime_txt.text = active + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV].ToString() + "s" +
                       "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> +" + effect.ToString("F1") + "</color>";

            }
            else if (TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV] > 0)
            {
                activetime_txt.text = active + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillActivationtime[CurSkillLV].ToString() + "s";
            }
            else
            {
                activetime_txt.gameObject.SetActive(false);
            }
            // Integer damage gain, formatted with F0 as in PressUpBTN.
            int damageGain = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillDamage[CurSkillLV + curUpdateRange - 2] - TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillDamage[CurSkillLV];
            if (damageGain > 0)
            {
                dame_txt.text = dame + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillDamage[CurSkillLV].ToString() + "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> +" + damageGain.ToString("F0") + "</color>";
            }
            else if(TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillDamage[CurSkillLV] > 0)
            {
                dame_txt.text = dame + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillDamage[CurSkillLV].ToString();
            }
            else
            {
                dame_txt.gameObject.SetActive(false);
            }

            effect = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillSpeed[CurSkillLV + curUpdateRange - 2] - TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillSpeed[CurSkillLV];
            if (effect > 0)
            {
                speed_txt.text = speed + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillSpeed[CurSkillLV].ToString() + "s" +
                                 "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + "> +" + effect.ToString("F0") + "</color>";
            }
            else if (TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillSpeed[CurSkillLV] > 0)
            {
                speed_txt.text = speed + ": " + TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillSpeed[CurSkillLV].ToString() + "s";
            }
            else
            {
                speed_txt.gameObject.SetActive(false);
            }


            // Decrementing first makes checkIndex the index of the level being dropped. Its price
            // equals what the matching step up added, so the refund balances it. At level 2, going
            // from range 3 to 2 refunds skillCoin[4]/10, and cosup_num becomes that price again.
            curUpdateRange--;
            int checkIndex = CurSkillLV + curUpdateRange;
            Debug.Log(checkIndex);
            cosup_num = TankIO.GameSparksManager.Instance.configGame.skillInfomations[idtype].skillCoin[checkIndex];
            cosup_num = cosup_num / 10;
            costUp_txt.text = "-"+cosup_num.ToString("N0");
            TankIO.GameSparksManager.totalCoinCos -= cosup_num;
            // Keeps the shared step count in line with the refund.
            TankIO.GameSparksManager.Instance.boostSkillNum[skillIndex] = this.curUpdateRange;
            curLV_txt.text = ((curUpdateRange - 1) + CurSkillLV).ToString();

            // A step was just removed, so stepping up is possible again. onChangeBoost may disable
            // it again if the price is now above the coins available.
            UPDOWN_btn[0].interactable = true;
            // Back to no preview, so the down button is disabled.
            if (curUpdateRange <= 1)
            {
                UPDOWN_btn[1].interactable = false;
            }

            // Shows the restored uncommitted balance and lets the booster controller react to the
            // change.
            TankIO.MainMenu.instand.boostCoin_txt.text = (TankIO.GameSparksManager.Instance.applicationUser.coin - TankIO.GameSparksManager.totalCoinCos).ToString("N0");
            BoosterController.instant.OnChangeboost();
        }
    }
}
