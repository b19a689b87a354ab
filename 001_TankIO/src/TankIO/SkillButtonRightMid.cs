/*
 * Drives one skill button's cooldown display. CallReload starts a cooldown of delayTime seconds,
 * and Update counts it up while the static isAvaialbe is false, writing the remaining time and a
 * shrinking radial fill. At the end, Update restores the sprite, fires the "full_fill" trigger and
 * shows the bullet count. ActiveBtn ends a running cooldown early. Uses entry 2 of
 * GameController's Selected_Skill_eff and a Text at child index 2.
 */
using UnityEngine;
using UnityEngine.UI;
using TankIO.ClientServerEvents;
using TankIO;

namespace TankIO
{
    public class SkillButtonRightMid : MonoBehaviour
    {

        public Image radialProgress;
        /// <summary>
        /// Static, so every instance of this class shares one flag. OnEnable sets it true while
        /// timeLeft keeps its old value.
        /// </summary>
        public static bool isAvaialbe = false;
        public static SkillButtonRightMid instance;
        public Sprite unactive_Spr, normal_Spr;
        public Text curDelay_txt;
        public static bool isShootType = false;
        public int BulletNum = 0;
        public float timeLeft, delayTime = 45;

        // Use this for initialization
        void Start()
        {
            // Set in Start, so instance is still null for code running in another Awake.
            instance = this;
        }

        void OnEnable()
        {
            Debug.Log("Onenable");
            isAvaialbe = true;
            radialProgress.fillAmount = 0;

            GetComponent<Image>().sprite = normal_Spr;

            curDelay_txt.enabled = false;
        }

        // Update is called once per frame
        void Update()
        {
            if (isAvaialbe == false)
            {
                if (timeLeft < delayTime)
                {
                    timeLeft += Time.deltaTime;
                    float timeRemaining = delayTime - timeLeft;
                    // Under one second two decimals show, else a rounded whole number: delayTime
                    // 45 with timeLeft 10 reads "35".
                    if (timeRemaining < 1)
                        curDelay_txt.text = timeRemaining.ToString("F2");
                    else
                        curDelay_txt.text = timeRemaining.ToString("F0");
                    float percentage = (timeLeft * 100) / delayTime; // Gets percentage
                    //радиал загрузка
                    radialProgress.fillAmount = 1 - (percentage / 100);
                }
                else
                {
                    isAvaialbe = true;
                    curDelay_txt.enabled = false;
                    GetComponent<Image>().sprite = normal_Spr;
                    GetComponent<Animator>().SetTrigger("full_fill");
                    ReloadBulletNum();
                }
            }
        }

        public void CallReload()
        {
            transform.GetChild(2).GetComponent<Text>().text = "";
            GameController.GetInstance().Selected_Skill_eff[2].SetActive(false);
            isAvaialbe = false;
            curDelay_txt.enabled = true;
            timeLeft = 0;
            GetComponent<Image>().sprite = unactive_Spr;
        }
        public void ReloadBulletNum()
        {
            // A count of 1 leaves the label blank; any other value, 0 included, is written out.
            if (BulletNum != 1)
                transform.GetChild(2).GetComponent<Text>().text = BulletNum.ToString();
            else
                transform.GetChild(2).GetComponent<Text>().text = "";
        }

        public void ActiveBtn()
        {
            curDelay_txt.enabled = false;
            GameController.GetInstance().Selected_Skill_eff[2].SetActive(false);
            GetComponent<Image>().sprite = normal_Spr;

            ReloadBulletNum();
            radialProgress.fillAmount = 0;
            // Label, effect, sprite, bullet text and fill are reset above regardless; only the
            // flag and trigger wait on this check.
            if (isAvaialbe == true)
                return;
            isAvaialbe = true;
            Debug.Log("???");
            GetComponent<Animator>().SetTrigger("full_fill");
        }
    }
}
