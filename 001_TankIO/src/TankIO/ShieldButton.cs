/*
 * Drives the shield skill button's cooldown. CallReload starts the countdown, Update drains the
 * radial overlay and updates the remaining-seconds text until the reload time passes, and
 * ActiveBtn ends the cooldown early. Availability is a static flag, so every instance and any
 * caller share it. The reload time comes from the user's shield skill level in the game config.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class ShieldButton : MonoBehaviour
    {
        public Image radialProgress;
        public Sprite unactive_Spr, normal_Spr;
        public static bool isAvaialbe;
        public Image completebar;
        public static ShieldButton instance;
        int lv;
        public Text curDelay_txt;
        public float delayTime = 45, timeLeft;
        /// <summary>
        /// Level 0 falls back to a 22-second reload. Above that, the level indexes skillReloadtime
        /// directly, so the array needs an entry for every level.
        /// </summary>
        void Start()
        {
            instance = this;
            lv = GameSparksManager.Instance.applicationUser.SkillUser[0].LevelSkill;
            if (lv > 0)
            {
                delayTime = GameSparksManager.Instance.configGame.skillInfomations[0].skillReloadtime[lv];
                timeLeft = delayTime;
            }
            else
            {

                delayTime = 22;
            }
        }

        private void OnEnable()
        {
            isAvaialbe = true;
            radialProgress.fillAmount = 0f;


            this.GetComponent<Image>().sprite = normal_Spr;
            curDelay_txt.enabled = false;
        }
        void Update()
        {

            // Counts up while cooling down, and the overlay empties as timeLeft reaches delayTime.
            // With delayTime 20 and timeLeft 5, percent is 25 and fillAmount is 0.75.
            if (!isAvaialbe && timeLeft < delayTime)
            {
                
                timeLeft += Time.deltaTime;
                float remaining = delayTime - timeLeft;
                // Under one second the text shows two decimals, otherwise whole seconds.
                if(remaining< 1)
                {
                    curDelay_txt.text = remaining.ToString("F2");
                }
                else
                {
                    curDelay_txt.text = remaining.ToString("F0");
                }
                float percent = timeLeft * 100.0f / delayTime;
                radialProgress.fillAmount = 1.0f - (percent / 100.0f);
            }
            else if (!isAvaialbe)
            {
                // Runs once when the countdown ends: the button becomes available and keeps the
                // inactive sprite while the local player's shield is locked.
                isAvaialbe = true;
                curDelay_txt.enabled = false;
                if (!GameController.GetInstance().localPlayer.lockShield)
                {
                    GetComponent<Image>().sprite = normal_Spr;
                }

                this.GetComponent<Animator>().SetTrigger("full_fill");
                transform.GetChild(2).GetComponent<Text>().enabled = false;
            }
        }
        public void CallReload()
        {
            GameController.GetInstance().Selected_Skill_eff[GameController.GetInstance().shieldIndex].SetActive(false);
            isAvaialbe = false;

            curDelay_txt.enabled = true;
            transform.GetChild(2).GetComponent<Text>().enabled = false;
            this.GetComponent<Image>().sprite = unactive_Spr;

            timeLeft = 0;
        }

        /// <summary>
        /// Ends any cooldown at once. When the button is already available, it only resets the
        /// text, sprite and skill effect without replaying the fill animation.
        /// </summary>
        public void ActiveBtn()
        {
            curDelay_txt.enabled = false;
            if (!GameController.GetInstance().localPlayer.lockShield)
            {
                GetComponent<Image>().sprite = normal_Spr;
            }
            transform.GetChild(2).GetComponent<Text>().enabled = false;
            GameController.GetInstance().Selected_Skill_eff[GameController.GetInstance().shieldIndex].SetActive(false);
            if (isAvaialbe)
            {
                return;
            }
            radialProgress.fillAmount = 0;


            isAvaialbe = true;
            this.GetComponent<Animator>().SetTrigger("full_fill");
            transform.GetChild(2).GetComponent<Text>().enabled = false;
        }
    }
}
