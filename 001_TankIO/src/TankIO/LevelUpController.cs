/*
 * Fills the level-up popup for a given level from ApplicationUser's static bonus tables and wires
 * its two buttons. The OK button closes the popup and sends the four reward amounts to
 * GameSparksManager.BonusLevelUp. The share button logs a share event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TankIO
{
    public class LevelUpController : MonoBehaviour
    {
        public Text lv_txt;
        public Text HPBonus_txt;
        public Text speedBonus_txt;
        public List<Text> rewardBonus_txt_list;
        public Button ok_btn, share_btn;
        static UnityAction agn;

        /// <summary>
        /// Level must be at least 1 and a valid index into every table, because the damage gain
        /// reads both Level and Level - 1.
        /// </summary>
        public void SetLV(int Level)
        {
            this.gameObject.SetActive(true);
            lv_txt.text = Level.ToString();
            // The HP gained at this level, shown times ten; a gain of 5 shows "+50 HP". A zero
            // hides both the text and its background image.
            int hp = ApplicationUser.BonusHPForOneLevel[Level] - ApplicationUser.BonusHPForOneLevel[Level - 1];
            if (hp != 0)
            {
                HPBonus_txt.transform.parent.GetComponent<Image>().enabled = true;
                HPBonus_txt.gameObject.SetActive(true);
                HPBonus_txt.text = "+" + (hp * 10) + "  <color=#fff> HP</color>";
            }
            else
            {
                HPBonus_txt.transform.parent.GetComponent<Image>().enabled = false;
                HPBonus_txt.gameObject.SetActive(false);
            }
            // The damage table appears to hold running totals, so the gain is the difference: 12
            // at this level minus 10 at the previous one shows "+2 DAMAGE".
            int damage = ApplicationUser.BonusDamageForOneLevel[Level] - ApplicationUser.BonusDamageForOneLevel[Level - 1];
            if (damage != 0)
            {
                speedBonus_txt.transform.parent.GetComponent<Image>().enabled = true;
                speedBonus_txt.gameObject.SetActive(true);
                speedBonus_txt.text = "+" + damage + "  <color=#fff> DAMAGE</color>";
            }
            else
            {
                speedBonus_txt.transform.parent.GetComponent<Image>().enabled = false;
                speedBonus_txt.gameObject.SetActive(false);
            }


            var CoinBonus = ApplicationUser.GainCoinsBonusForLevel[Level];
            // "#,##0" adds group separators and no decimals, so 12500 shows as "12,500".
            rewardBonus_txt_list[0].text = CoinBonus.ToString("#,##0");

            var GemBonus = ApplicationUser.GainGemsBonusForLevel[Level];
            rewardBonus_txt_list[1].text = GemBonus.ToString("#,##0");

            var skillCardBonus = ApplicationUser.GainSkillCardsForLevel[Level];
            rewardBonus_txt_list[2].text = skillCardBonus.ToString("#,##0");

            var skinCardBonus = ApplicationUser.GainSkinCardsForLevel[Level];
            rewardBonus_txt_list[3].text = skinCardBonus.ToString("#,##0");

            // Old listeners are removed first, because each SetLV call would otherwise add another
            // handler and grant the rewards once more per click.
            ok_btn.onClick.RemoveAllListeners();
            ok_btn.onClick.AddListener(() =>
            {
                this.gameObject.SetActive(false);
                GameSparksManager.Instance.BonusLevelUp(CoinBonus, GemBonus, skillCardBonus, skinCardBonus, 2);
            });

            share_btn.onClick.RemoveAllListeners();
            share_btn.onClick.AddListener(() =>
            {
                FabricTrackEvent.SendLogEventShare("Share level up", string.Empty);
            });
        }
    }
}
