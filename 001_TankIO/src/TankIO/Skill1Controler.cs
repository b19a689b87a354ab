/*
 * Drives one skill button's cooldown display. CallReload starts a cooldown of delayTime seconds,
 * and Update counts it up while the static isAvaialbe is false, updating a countdown label and a
 * radial fill. When time runs out, Update restores the button, fires the "full_fill" animator
 * trigger and shows the bullet count. ActiveBtn ends the cooldown at once. The button uses entry 0
 * of GameController's Selected_Skill_eff and needs a Text at child index 2.
 */
using UnityEngine;
using UnityEngine.UI;
using TankIO;
using TankIO.ClientServerEvents;

namespace TankIO
{
    public class Skill1Controler : MonoBehaviour
    {

        public Image radialProgress;
        /// <summary>
        /// Static, so every instance of this class shares one flag. OnEnable sets it true without
        /// resetting timeLeft.
        /// </summary>
        public static bool isAvaialbe = false;
        public static Skill1Controler instance;
        public Image completebar;
        public Sprite unactive_Spr, normal_Spr;
        public float timeLeft, delayTime = 45;
        public Text curDelay_txt;
        public static bool isShootType = false;
        public int BulletNum = 0;
        // Use this for initialization
        void Awake()
        {
            // Set in Awake, so instance is ready before any Start runs.
            instance = this;
        }

        void Start()
        {
        }

        void OnEnable()
        {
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
                // Remaining time shows two decimals under one second, else a rounded whole number:
                // timeLeft 10 of 45 shows "35", and 44.4 shows "0.60". The fill is 1 - timeLeft /
                // delayTime, so timeLeft 9 gives 0.8.
                if (timeLeft < delayTime)
                {
                    timeLeft += Time.deltaTime;
                    float timeRemaining = delayTime - timeLeft;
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

        public void ReloadBulletNum()
        {
            // A count of 1 leaves the label blank; any other value, 0 included, is written out.
            if (BulletNum != 1)
                transform.GetChild(2).GetComponent<Text>().text = BulletNum.ToString();
            else
                transform.GetChild(2).GetComponent<Text>().text = "";
        }

        public void CallReload()
        {
            transform.GetChild(2).GetComponent<Text>().text = "";
            GameController.GetInstance().Selected_Skill_eff[0].SetActive(false);
            isAvaialbe = false;
            curDelay_txt.enabled = true;
            timeLeft = 0;
            GetComponent<Image>().sprite = unactive_Spr;

        }


        public void ActiveBtn()
        {
            radialProgress.fillAmount = 0;
            // With skill ID 6 the sprite is reset only while the local player's lockShield is
            // false. The trigger below fires even when the button was already available.
            if (GameController.GetInstance().btnskill1ID == 6)
            {
                if (!GameController.GetInstance().localPlayer.lockShield)
                {
                    GetComponent<Image>().sprite = normal_Spr;
                }
            }
            else
                GetComponent<Image>().sprite = normal_Spr;

            GameController.GetInstance().Selected_Skill_eff[0].SetActive(false);
            curDelay_txt.enabled = false;
            isAvaialbe = true;
            ReloadBulletNum();
            GetComponent<Animator>().SetTrigger("full_fill");
        }
    }
}
