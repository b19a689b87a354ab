using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    // The early unlock panel: the next skill the player has not unlocked (in config order), for
    // gems instead of skill cards. earlyUnlockBtn, in the skill list, opens it; MainMenu disables
    // the button once every skill is owned.
    public class EarlyUnlockManager : MonoBehaviour
    {
        public Button earlyUnlockBtn;
        public Image skillImg;
        public Text skillNameTxt;
        public Text gemPriceTxt;

        private SkillInfomation skill;

        // earlyUnlockBtn.
        public void OpenEarlyUnlock()
        {
            skill = NextLockedSkill();
            skillImg.sprite = skill.skillImageActive;
            skillNameTxt.text = skill.skillName.ToUpper();
            gemPriceTxt.text = skill.earlyUnlockGemPrice.ToString("#,##0");
            gameObject.SetActive(true);
        }

        public void PressUnlock()
        {
            gameObject.SetActive(false);
            if (GameSparksManager.Instance.applicationUser.gem < skill.earlyUnlockGemPrice)
            {
                PopupController.instance.ShowPopupNotEnoughGem();
                return;
            }
            // The answer closes the loading panel.
            MainMenu.instand.panelLoading.SetActive(true);
            GameSparksManager.Instance.EarlyUnlockSkill(skill, 2);
        }

        public void ClosePanel()
        {
            gameObject.SetActive(false);
        }

        SkillInfomation NextLockedSkill()
        {
            for (int i = 0; i < GameSparksManager.Instance.configGame.skillInfomations.Count; i++)
            {
                if (GameSparksManager.Instance.applicationUser.SkillUser.Find(s => s.IDSkill == i) == null)
                {
                    return GameSparksManager.Instance.configGame.skillInfomations[i];
                }
            }
            return null;
        }
    }
}
