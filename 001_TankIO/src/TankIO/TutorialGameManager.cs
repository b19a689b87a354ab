/*
 * Runs the scripted in-game tutorial as a state machine. The state is a top-level phase (STEP)
 * plus a sub-step enum for that phase. Start picks the opening phase from the saved tutorial
 * progress, and Update watches for taps, player position and timers. PressSkipppppp moves the
 * state forward and runs the actions for the new state, such as showing controls, spawning bots or
 * locking the player. When a phase is finished, the server-side progress is advanced through
 * GameSparksManager. The class also keeps the HUD up to date (experience, bullets, skill
 * cooldowns, respawn and robot countdowns) and ends with a reward screen and a scene reload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TankIO
{
    /// <summary>
    /// Scene controller reached through the static Instance. All tutorial logic and HUD updates go
    /// through this one component.
    /// </summary>
    public class TutorialGameManager : MonoBehaviour
    {
        /// <summary>
        /// Top-level tutorial phase. Each value has its own sub-step enum below, and the field for
        /// the current phase is the one PressSkipppppp reads and advances.
        /// </summary>
        public enum STEP
        {
            STEP1,STEP2,STEP3
        }
        public enum STEP1
        {
            A,B,C
        }
        /// <summary>
        /// Z is the first sub-step in order, but the field starts at A. Reaching STEP2 through
        /// Start or through STEP1.C sets it to Z explicitly.
        /// </summary>
        public enum STEP2
        {
            Z,A,B,C,D,D1,E,F,G,H

        }
        public enum STEP3
        {
            A,B,C,D,E
        }



        /// <summary>
        /// Set by the first Awake only. Instance returns null until then, and later copies of this
        /// component never replace it.
        /// </summary>
        private static TutorialGameManager instance = null;
        /// <summary>
        /// A private constructor stops other code from creating the component with new. Instances
        /// come from the scene.
        /// </summary>
        private TutorialGameManager () { }
        public static TutorialGameManager Instance
        {
            get
            {
                return instance;
            }
        }

        public GameObject takeDamageObj;
        public Animator notifyBotChild;
        public GameObject miniMap, timePanel, bulletPanel, levelPanel, skillPanel;
        public GameObject player;
        /// <summary>
        /// Index 1 is the player's spawn point. CreateBot and CreateBot2 pick from every entry, so
        /// bots can also appear at index 1.
        /// </summary>
        public Transform[] respawnPlayer;
        public Transform objStep2a;
        public AudioSource audioSource;

        /// <summary>
        /// Used to freeze bots in NotifyLastMatch2 and in STEP3.A and STEP3.C, and to hide them in
        /// GameOver. Unfreezing uses FindObjectsOfType instead, so it also reaches bots that are
        /// not in this list.
        /// </summary>
        public List<TutorialBotController> listBot = new List<TutorialBotController>(); // danh sách bot trong game


        public TutorialPlayerController localPlayer;
        public GameObject bossNotify;
        public Text bossNotifyTxt;
        //Button
        public GameObject btnInJoystick, btnInShoot, btnInSkill, btnSkill, bot, joysticks, btnInShootSkill;
        public SimpleJoystick controls;
        public Text timerMatch, lvTank,expTank;
        public Image imgExpTank;
        public Text damageTxt, reloadBulletTimeTxt,scoreTxt, expTxt, coinTxt, gemTxt, totalScoreTxt;
        public GameObject info; // Panel thông tin sau khi chơi xong game
        public GameObject select_Eff_obj; //Effect khi chọn skill
        public Image[] skillActive_img;
        /// <summary>
        /// The phase field and its sub-step field together form the cursor that PressSkipppppp
        /// advances.
        /// </summary>
        public STEP step;
        public STEP1 step1;
        public STEP2 step2 = STEP2.A;
        public STEP3 step3;

        private bool isCloseGame;
        public Animator Push_Obj;
        public TutorialRobotOfMatch tutorialRobotOfMatch;
        public GameObject gameOver;
        public GameObject notifyObjectRobotReady;// thông báo bay gắn tên boss
        public GameObject notifyObjectRobotCountTime;
        public Text notifyObjectRobotCountTimeText;
        public Image[] bulletImgArray;
        public Image Clock;

        public UnityEngine.EventSystems.EventTrigger[] eventTriggerList;
        /// <summary>
        /// Backing field. Assign it only through isNeedPressToSkip so that the player's isPressBtn
        /// stays in step with it.
        /// </summary>
        private bool IsNeedPressToSkip;
        /// <summary>
        /// While true in STEP3, Update shows the robot-ready notice every frame and turns the
        /// player's hand arrow toward the robot.
        /// </summary>
        public bool haveBossTransform = false;// da chien boss chua
        private bool isPushNotify;
        public GameObject notifyObjectRobot;
        public Text notifyText;
        /// <summary>
        /// One flag per skill id. UseSkill sets a flag and then ignores that id until
        /// CountDownSkill clears it after 10 seconds, or until STEP2.G clears slot 3.
        /// </summary>
        public bool[] isingUseSkill = new bool[6];
        /// <summary>
        /// Match clock in seconds. STEP2.H counts it down from here, and a resumed STEP3 starts it
        /// at 135.
        /// </summary>
        public float timer = 300;
        /// <summary>
        /// Idle time before the skill hint button comes back. UseSkill resets it to 30, and Update
        /// counts it down in STEP3.
        /// </summary>
        private float timerNonUseSkill = 30;
        private bool isGameOver;
        private bool isNotifyLastMatch;
        private bool isNotifyLastMatch2;
        private bool isTalkDone;
        public Transform[] skillPos;
        public Image imgSkillInJoystick;
        private bool isSkip1;
        public GameObject relive;
        public Text respawnTime;
        private bool isChangeCoin;

       
        /// <summary>
        /// index is 1-based, so index 1 shows bulletImgArray[0]. Passing 8 also hides the clock's
        /// parent object, which OnChangeBullet shows again.
        /// </summary>
        public void EnableBulletPos(int index)
        {

            bulletImgArray[index-1].gameObject.SetActive(true);
            if(index==8)
            {
                Clock.transform.parent.gameObject.SetActive(false);

            }
        }

        /// <summary>
        /// lv is a zero-based index into the player's stat tables. Levels 0 to 2 show lv+1 and an
        /// experience bar, level 4 shows the robot state, and any other value falls to the MAX
        /// display for level 4.
        /// </summary>
        public void OnChangeEXP(int exp, int lv)
        {
            
            // These two lookups run before any branch, so lv must be a valid index into both
            // arrays.
            reloadBulletTimeTxt.text = TutorialPlayerController.reloadBulletForLV[lv].ToString()+"s";
            damageTxt.text = TutorialPlayerController.damageForLV[lv].ToString();
            if(lv==4)
            {
                imgExpTank.fillAmount = 1;
                expTank.text = "Robot Tank";
                lvTank.text = "5";
                return;
            }
            if(lv<3)
            {
                lvTank.text = (lv+1).ToString();
                expTank.text = exp.ToString() + "/" + TutorialPlayerController.EXPForLV[lv];
                // The float cast stops integer division. If EXPForLV[lv] were 100 and exp were 30,
                // the bar would fill to 0.3 and the text would read "30/100".
                imgExpTank.fillAmount = (float)exp / TutorialPlayerController.EXPForLV[lv];
            }
            else
            {
                imgExpTank.fillAmount = 1;
                expTank.text = "MAX";
                lvTank.text = "4";
            }

        }
        public void ReactiveSkill(int id)
        {
            StartCoroutine(CountDownSkill(id));
        }
        /// <summary>
        /// Fills the skill overlay for exactly 10 seconds. At 4 seconds in, fillAmount is 6/10 =
        /// 0.6. When it finishes, it hides the overlay and clears isingUseSkill[id] so the skill
        /// can be used again. Calling it twice for the same id runs two overlapping timers.
        /// </summary>
        IEnumerator CountDownSkill(int id)
        {
            float endTime = 10 + Time.time;
            skillActive_img[id].enabled = true;
            skillActive_img[id].fillAmount = 1;
            while (endTime >= Time.time)
            {
                skillActive_img[id].fillAmount = (endTime - Time.time) / 10;
                yield return null;
            }
            skillActive_img[id].enabled = false;
            isingUseSkill[id] = false;
        }
        public void TakeDamageEff()
        {
            StartCoroutine(IETakeDamageEff());
        }
        /// <summary>
        /// Flashes the damage overlay for 0.1 seconds.
        /// </summary>
        IEnumerator IETakeDamageEff()
        {
            takeDamageObj.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            takeDamageObj.SetActive(false);
        }
        /// <summary>
        /// Only the first instance is kept in the static field. Any later copy still runs but is
        /// never returned by Instance.
        /// </summary>
        void Awake()
        {
            // gan instance = this neu nhu instance == null
            if (instance == null)
            {
                instance = this;
            }
        }
        // Use this for initialization
        void Start()
        {
            // Keeps the screen awake. Then it spawns the player before anything touches
            // localPlayer: the isNeedPressToSkip setter and every Talk call need it to exist.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            localPlayer = Instantiate(player, respawnPlayer[1].position, Quaternion.identity).GetComponent<TutorialPlayerController>();
            localPlayer.camFollow = Camera.main.GetComponent<FollowTarget>();
            localPlayer.camFollow.CallCamEff();
            // Chained assignment, so the minimap and the follow camera track the same player
            // transform.
            MapCanvasController.Instance.playerTransform = localPlayer.camFollow.target = localPlayer.transform;
            miniMap.SetActive(false);
            ResetBulet();
            if (GameSparksManager.Instance != null)
            {
                // Saved progress picks the entry point. 0 starts STEP1 with dialogue, 1 goes
                // straight to the STEP2.Z walk-to-marker task, and 2 starts STEP3. Any other value
                // leaves the default state and shows no dialogue.
                if(GameSparksManager.Instance.applicationUser.tutorial  == 0)
                {
                    step = STEP.STEP1;
                    step1 = STEP1.A;
                    Talk("Well well...Look who's  here?\nI heard you like to live dangerously…\nWhat a good job hunter you are!");
                }
                else
                {
                   if(GameSparksManager.Instance.applicationUser.tutorial == 1)
                    {
                        // Resuming at STEP2 skips the transition in PressSkipppppp, so the STEP2.Z
                        // setup is repeated here.
                        step = STEP.STEP2;
                        step2 = STEP2.Z;
                        bossNotify.gameObject.SetActive(false);
                        objStep2a.gameObject.SetActive(true);
                        btnInJoystick.gameObject.SetActive(true);
                        joysticks.gameObject.SetActive(true);
                        localPlayer.isMove = true;
                        localPlayer.isShoot = false;
                    }
                   else
                    {
                        
                        if (GameSparksManager.Instance.applicationUser.tutorial == 2)
                        {
                            objStep2a.gameObject.SetActive(false);
                            step = STEP.STEP3;
                            step3 = STEP3.A;
                            // With 135 seconds, STEP3's call PushNotify(timer - 121) first shows
                            // ceil(14) = 14 and counts down to 0 as the timer reaches 121.
                            timer = 135;
                            bossNotify.SetActive(false);
                            joysticks.SetActive(true);
                            miniMap.SetActive(true);
                            timePanel.SetActive(true);
                            bulletPanel.SetActive(true);
                            levelPanel.SetActive(true);
                            skillPanel.transform.parent.GetComponent<Canvas>().enabled = true;
                            localPlayer.isMove = true;
                            localPlayer.isShoot = true;
                            Push_Obj.SetTrigger("hide");
                            CreateBot();
                            CreateBot();
                            CreateBot();
                            Talk("Galaxy Stone will transform your tank to ROBOT. Move to center and get it now");
                            // IETalk, started by the Talk above, still sets the flag back to true
                            // one second later.
                            isNeedPressToSkip = false;
                            localPlayer.isMove = true;
                            localPlayer.isShoot = true;
                        }
                    }
                }
            }
            else
            {
                Talk("Well well...Look who's  here?\nI heard you like to live dangerously…");
            }
            

           
        }


        /// <summary>
        /// Shows every bullet icon.
        /// </summary>
        public void ResetBulet()
        {
            foreach(Image bullet in bulletImgArray)
            {
                bullet.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// The setter writes the inverse into the player's isPressBtn. While the game waits for a
        /// tap to skip dialogue, isPressBtn is false.
        /// </summary>
        bool isNeedPressToSkip
        {
            get
            {
                return IsNeedPressToSkip;
            }
            set
            {
                IsNeedPressToSkip = value;
                localPlayer.isPressBtn = !value;
            }
        }
        /// <summary>
        /// Every frame it handles skip taps, the closing tap, and the time- or position-driven
        /// steps of STEP2 and STEP3.
        /// </summary>
        void Update()
        {
            if (isNeedPressToSkip)
            {
                if (Input.GetButtonUp("Fire1"))
                {
                    // The flag is cleared before advancing, so a Talk started by the new state can
                    // set it again through IETalk.
                    isNeedPressToSkip = false;
                    PressSkipppppp();
                }
            }

            // Set three seconds after PressOK. The next Fire1 release loads scene index 0.
            if(isCloseGame)
            {
                if (Input.GetButtonUp("Fire1"))
                {
                    isCloseGame = false;
                    SceneManager.LoadScene(0);
                }
            }


            if (step == STEP.STEP2)
            {
                if (step2 == STEP2.Z)
                {
                    // Reaching within 0.5 units of the marker advances to STEP2.A. That changes
                    // step2, so this branch fires only once. Until then the hand arrow points at
                    // the marker.
                    if (Vector3.Distance(localPlayer.transform.position, objStep2a.transform.position) < 0.5f)
                    {
                        PressSkipppppp();
                        localPlayer.hand.gameObject.SetActive(false);
                    } else
                    {
                        localPlayer.hand.gameObject.SetActive(true) ;
                        localPlayer.hand.LookAt(objStep2a.transform.position);
                    }
                    
                }

                // The clock runs only while no dialogue is waiting. From the default 300, nothing
                // shows until the timer reaches 131. Between 131 and 121 the countdown is shown;
                // at 125.4 it shows ceil(4.4) = 5. At 121 or below, the tutorial advances to
                // STEP3.A.
                if (step2 == STEP2.H)
                {
                    if (!isNeedPressToSkip)
                    {
                        timer -= Time.deltaTime;
                        // Minutes and seconds truncated. A timer of 125.4 shows "02 : 05".
                        timerMatch.text = string.Format("{0:00} : {1:00}", (int)(timer / 60), (int)(timer % 60));
                        if (timer <= 121f)
                        {
                            PressSkipppppp();
                            Push_Obj.SetTrigger("hide");
                        }
                        else if (timer <= 131)
                        {
                            PushNotify(timer - 121);
                        }
                    }
                }

            }
            else if(step == STEP.STEP3)
            {
                // GameOver is called every frame once the timer reaches 0, and its isGameOver
                // guard makes the repeats do nothing. PushNotify also runs while dialogue is
                // waiting. Once timer - 121 is zero or below, it sets haveBossTransform a single
                // time.
                if (timer <= 0)
                {
                    GameOver();
                }
                else
                {
                    PushNotify(timer - 121);
                    if (!isNeedPressToSkip)
                    {
                        timer -= Time.deltaTime;
                        timerMatch.text = string.Format("{0:00} : {1:00}", (int)(timer / 60), (int)(timer % 60));
                        // The idle skill timer only runs while no dialogue is waiting. Each time
                        // it passes 0, it restarts at 30 and shows the skill hint button again.
                        timerNonUseSkill -= Time.deltaTime;
                        if (timerNonUseSkill < 0)
                        {
                            timerNonUseSkill = 30;
                            btnInSkill.SetActive(true);
                        }
                    }
                }
                // Runs after PushNotify in the same frame, so this block decides the final state
                // of notifyObjectRobot for the frame.
                if (haveBossTransform)
                {
                    notifyObjectRobot.SetActive(false);
                    notifyObjectRobotReady.SetActive(true);
                    notifyObjectRobotReady.transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    notifyObjectRobot.SetActive(false);
                    notifyObjectRobotReady.SetActive(false);
                }

                if (haveBossTransform)
                {
                    localPlayer.hand.LookAt(tutorialRobotOfMatch.transform.position);
                }
            }
        }
        /// <summary>
        /// The parameter hides the timer field and holds the seconds left until the robot appears.
        /// A positive value is shown rounded up. At zero or below, the hand arrow,
        /// haveBossTransform and the robot's round fill are set only once, guarded by isPushNotify.
        /// </summary>
        void PushNotify(float timer)
        {
            if (timer > 0)
            {
                notifyObjectRobot.transform.parent.gameObject.SetActive(true);
                notifyObjectRobot.SetActive(true);
                notifyText.transform.parent.gameObject.SetActive(true);
                notifyText.text = Mathf.Ceil(timer).ToString();
            }
            else
            {
                if (!isPushNotify)
                {
                    localPlayer.hand.gameObject.SetActive(true);
                    haveBossTransform = true;
                    tutorialRobotOfMatch.imgRound.fillAmount = 0;
                    isPushNotify = true;
                }
            }
        }
        /// <summary>
        /// Shows the closing line and hides the results panel. Three seconds later a tap reloads
        /// scene 0 (see Update).
        /// </summary>
        public void PressOK()
        {
            Talk("Yasss! You go man!!\nFrom now, you have to fight with real people in real battle. It's not easy anymore.\nI can't wait to see you rock!");
            info.SetActive(false);
            StartCoroutine(IECloseGame());
        }
        IEnumerator IECloseGame()
        {
            yield return new WaitForSeconds(3);
            isCloseGame = true;

        }
        /// <summary>
        /// Advances the saved tutorial progress, and does nothing when no GameSparksManager exists.
        /// It is called at the STEP1-to-STEP2 and STEP2-to-STEP3 transitions and twice in GameOver.
        /// </summary>
        void SetStepTutorial()
        {
            if (GameSparksManager.Instance != null)
            {
                GameSparksManager.Instance.ChangeTutorial();
            }
        }

        public void InitStoneCountTime(float timer)
        {

            StartCoroutine(iEInitStoneCountTime(timer));
        }
        /// <summary>
        /// Counts down like PushNotify but rounds to the nearest second, so 0.4 seconds left shows
        /// "0". When it ends, it turns on the hand arrow and haveBossTransform and resets the
        /// robot's round fill.
        /// </summary>
        IEnumerator iEInitStoneCountTime(float time)
        {
            notifyObjectRobot.transform.parent.gameObject.SetActive(true);
            notifyObjectRobotCountTime.SetActive(true);
            float endTime = time + Time.time;
            while (endTime >= Time.time)
            {
                notifyObjectRobotCountTimeText.text = Mathf.Round(endTime - Time.time).ToString();
                yield return null;
            }
            localPlayer.hand.gameObject.SetActive(true);
            haveBossTransform = true;
            notifyObjectRobotCountTime.SetActive(false);
            tutorialRobotOfMatch.imgRound.fillAmount = 0;
        }
        // mot so ham ho tro
        IEnumerator talkRoutine;
        /// <summary>
        /// Shows the speech bubble and restarts the text coroutine. It fires the "noi" animator
        /// trigger and plays the voice clip if one is assigned.
        /// </summary>
        public void Talk(string msg)
        {
            bossNotify.gameObject.SetActive(true);
            // Stops the previous IETalk first. Otherwise that coroutine's one-second wait could
            // end during the new line and allow a skip too early.
            if (talkRoutine != null)
            {
                StopCoroutine(talkRoutine);
            }
            bossNotifyTxt.text = string.Empty;

            talkRoutine = IETalk(msg);
            StartCoroutine(talkRoutine);
            notifyBotChild.SetTrigger("noi");

            if (audioSource != null)
                audioSource.Play();
        }
        /// <summary>
        /// Advances the tutorial only on its first call.
        /// </summary>
        public void NotifyLastMatch()
        {
            if (!isNotifyLastMatch)
            {
                isNotifyLastMatch = true;
                PressSkipppppp();
            }
        }

        /// <summary>
        /// The first call freezes bots, hides the HUD and locks the player. Every later call
        /// schedules GameOver after 5 seconds, and the isGameOver guard makes extra schedules do
        /// nothing.
        /// </summary>
        public void NotifyLastMatch2()
        {
            if (!isNotifyLastMatch2)
            {
                isNotifyLastMatch2 = true;
                Talk("Robot time OFF! Go to center and get back the galaxy stone!");
                foreach (TutorialBotController bot in listBot)
                {
                    bot.enabled = false;
                    bot.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                }
                miniMap.SetActive(false);
                timePanel.SetActive(false);
                bulletPanel.SetActive(false);
                levelPanel.SetActive(false);
                skillPanel.transform.parent.GetComponent<Canvas>().enabled = false;
                localPlayer.isMove = false;
                localPlayer.isShoot = false;
                notifyObjectRobot.SetActive(false);
            }
            else
            {
                // Invoke looks up the method by its string name, so renaming GameOver breaks this
                // call without any compiler error.
                Invoke("GameOver", 5);
            }
        }
        /// <summary>
        /// Shows the first count icons and hides the rest. With 8 icons and count 3, indices 0 to 2
        /// are shown and 3 to 7 are hidden. count must not exceed the array length. It also shows
        /// the clock's parent object again.
        /// </summary>
        public void OnChangeBullet(int count)
        {
            Clock.transform.parent.gameObject.SetActive(true);
            int i = 0;

            for(i =0;i<count;i++)
            {
                bulletImgArray[i].gameObject.SetActive(true);
            }
            
            for(int j = i;j<bulletImgArray.Length;j++)
            {
                bulletImgArray[j].gameObject.SetActive(false);
            }
        }
        IEnumerator IENotifyLastMatch()
        {
            yield return new WaitForSeconds(5);
            bossNotify.gameObject.SetActive(false);
        }
        /// <summary>
        /// Shows the text straight away but blocks skipping for one second, so the tap that opened
        /// this line cannot skip it at once.
        /// </summary>
        IEnumerator IETalk(string msg)
        {
            isNeedPressToSkip = false;
            isTalkDone = false;
            bossNotifyTxt.text = msg;

            yield return new WaitForSeconds(1);
            isNeedPressToSkip = true;
        }

        /// <summary>
        /// Advances the tutorial three seconds after it starts.
        /// </summary>
        IEnumerator IETalkStep1B()
        {
            yield return new WaitForSeconds(3);
            PressSkipppppp();
        }

        /// <summary>
        /// Every call resets the idle timer, hides the skill hint and sets isPressBtn. The skill
        /// itself fires only if its slot is free. The slot stays marked until CountDownSkill
        /// finishes, or until STEP2.G clears slot 3.
        /// </summary>
        public void UseSkill(int idSkill)
        {
            timerNonUseSkill = 30;
            btnInSkill.gameObject.SetActive(false);
            localPlayer.isPressBtn = true;
            if (!isingUseSkill[idSkill])
            {
                isingUseSkill[idSkill] = true;
                localPlayer.UseSkill(idSkill);
                select_Eff_obj.SetActive(true);
                // Lerp with t = 1 returns the target position exactly, so the effect jumps to the
                // slot. Any id other than 0 or 1, including 3 from UseSkill1, uses skillPos[2].
                if (idSkill == 0)
                {
                    select_Eff_obj.transform.position = Vector3.Lerp(select_Eff_obj.transform.position, skillPos[0].transform.position, 1);
                }
                else if (idSkill == 1)
                {
                    select_Eff_obj.transform.position = Vector3.Lerp(select_Eff_obj.transform.position, skillPos[1].transform.position, 1);
                }
                else
                {
                    select_Eff_obj.transform.position = Vector3.Lerp(select_Eff_obj.transform.position, skillPos[2].transform.position, 1);
                }
            }
        }
        /// <summary>
        /// Toggles the skill image on the joystick and always uses skill slot 3. Only the first
        /// call advances the tutorial, guarded by isSkip1.
        /// </summary>
        public void UseSkill1()
        {
            localPlayer.isUseSkill = true;
            if (imgSkillInJoystick.gameObject.activeSelf)
            {
                imgSkillInJoystick.gameObject.SetActive(false);
            }
            else
            {
                imgSkillInJoystick.gameObject.SetActive(true);
            }

            UseSkill(3);
            if (!isSkip1)
            {
                PressSkipppppp();
                isSkip1 = true;
            }

        }

        /// <summary>
        /// Works in two passes. The first switch moves the cursor one sub-step forward and crosses
        /// into the next phase after STEP1.C and STEP2.H. The second switch runs the entry actions
        /// for the new state. STEP3.D has no next state, so each further call runs its entry block
        /// again.
        /// </summary>
        public void PressSkipppppp()
        {
            switch (step)
            {
                case STEP.STEP1:
                    switch (step1)
                    {
                        case STEP1.A:
                            step1 = STEP1.B;
                            break;
                        case STEP1.B:
                            step1 = STEP1.C;
                            break;
                        case STEP1.C:
                            // The second switch then runs the STEP2.Z entry block in the same
                            // call.
                            SetStepTutorial();
                            step = STEP.STEP2;
                            step2 = STEP2.Z;
                            break;
                    }
                    break;
                case STEP.STEP2:
                    switch (step2)
                    {
                        case STEP2.Z:
                            step2 = STEP2.A;
                            break;
                        case STEP2.A:
                            step2 = STEP2.B;
                            break;
                        case STEP2.B:
                            step2 = STEP2.C;
                            break;

                        case STEP2.C:
                            step2 = STEP2.D;
                            break;
                        case STEP2.D:
                            step2 = STEP2.D1;
                            break;
                        case STEP2.D1:
                            step2 = STEP2.E;
                            break;
                        case STEP2.E:
                            step2 = STEP2.F;
                            break;
                        case STEP2.F:
                            step2 = STEP2.G;
                            break;
                        case STEP2.G:
                            step2 = STEP2.H;
                            break;
                        case STEP2.H:
                            SetStepTutorial();
                            step = STEP.STEP3;
                            step3 = STEP3.A;
                            break;
                    }
                    break;
                case STEP.STEP3:
                    switch (step3)
                    {
                        case STEP3.A:
                            step3 = STEP3.B;
                            break;
                        case STEP3.B:
                            step3 = STEP3.C;
                            break;
                        case STEP3.C:
                            step3 = STEP3.D;
                            break;
                        case STEP3.D:
                            break;
                    }
                    break;
            }
            // States that call Talk get the tap wait back after one second through IETalk. States
            // without dialogue leave it false and move on through other triggers, such as the
            // STEP2.Z distance check, the STEP2.H timer, UseSkill1 or NotifyLastMatch.
            isNeedPressToSkip = false;
            switch (step)
            {
                    case STEP.STEP1:
                    switch (step1)
                    {
                        case STEP1.A:
                            Talk("Well well...Look who's here?\nI heard you like to live dangerously…");
                            break;
                        case STEP1.B:
                            Talk("Cause I'm recruiting successor.\nLet's see if you are tough enough to beat the seat of galaxy ruler.");
                            break;
                        case STEP1.C:
                            Talk("These are few basic things you need to survive your first battle.");
                            break;
                    }
                    break;
                case STEP.STEP2:
                        switch (step2)
                        {
                            case STEP2.Z:
                                bossNotify.gameObject.SetActive(false);
                                objStep2a.gameObject.SetActive(true);
                                btnInJoystick.gameObject.SetActive(true);
                                joysticks.gameObject.SetActive(true);
                                localPlayer.isMove = true;
                                localPlayer.isShoot = false;
                                break;
                            case STEP2.A:
                                Talk("Great! Now it’s time to fire the enemies.");
                                objStep2a.gameObject.SetActive(false);
                                btnInJoystick.gameObject.SetActive(false);
                                joysticks.gameObject.SetActive(false);
                                localPlayer.isMove = false;
                                localPlayer.isShoot = false;
                                // The first practice bot is spawned at a fixed world position and
                                // marked as a tutorial bot.
                                Instantiate(bot, new Vector3(-1.25f, 0, 5), Quaternion.identity).GetComponent<TutorialBotController>().isFirstBotTutorial = true;

                                break;
                            case STEP2.B:

                                bossNotify.gameObject.SetActive(false);
                                objStep2a.gameObject.SetActive(false);
                                btnInJoystick.gameObject.SetActive(false);
                                joysticks.gameObject.SetActive(false);
                                btnInShoot.gameObject.SetActive(true);
                                localPlayer.isMove = false;
                                localPlayer.isShoot = true;
                                break;

                            case STEP2.C:
                                Talk("Potential striker. I'm impressed…");
                                btnInShoot.gameObject.SetActive(false);
                                localPlayer.isMove = false;
                                localPlayer.isShoot = false;
                                break;
                            case STEP2.D:
                                Talk("Here are some weapons which make the fight, try them on.");
                            break;
                        case STEP2.D1:
                            bossNotify.gameObject.SetActive(false);
                            btnSkill.gameObject.SetActive(true);
                            btnInSkill.gameObject.SetActive(true);
                            // The second practice bot is spawned at an offset from the walk
                            // marker.
                            Instantiate(bot, new Vector3(3, 0.26f, 0) + objStep2a.position, Quaternion.identity).GetComponent<TutorialBotController>().isFirstBotTutorial = true;
                            break;

                            case STEP2.E:
                                btnInSkill.gameObject.SetActive(false);
                            btnInShootSkill.gameObject.SetActive(true);
                            localPlayer.isShoot = true;
                                break;
                            case STEP2.F:
                                Talk("SCORE!!… You're just UPGRADED to level 2 with more power.");
                                imgSkillInJoystick.gameObject.SetActive(false);
                                btnInShootSkill.gameObject.SetActive(false);
                                btnSkill.gameObject.SetActive(false);
                                localPlayer.isShoot = false;
                                break;
                            case STEP2.G:
                                Talk("Now go and HUNT some more down.");
                                // Clears the slot 3 state left by UseSkill1 so the skill is ready
                                // for the match.
                                skillActive_img[3].enabled = false;
                                isingUseSkill[3] = false;
                                localPlayer.isShoot = false;
                                break;
                            case STEP2.H:
                                bossNotify.SetActive(false);
                                localPlayer.isMove = true;
                                localPlayer.isShoot = true;
                                joysticks.SetActive(true);
                                miniMap.SetActive(true);
                                timePanel.SetActive(true);
                                bulletPanel.SetActive(true);
                                levelPanel.SetActive(true);
                                // This state activates skillPanel itself, while the STEP3 states
                                // toggle the Canvas on its parent instead.
                                skillPanel.SetActive(true);
                                CreateBot();
                                CreateBot();
                                CreateBot();

                                break;
                        }
                    break;
                case STEP.STEP3:
                    switch (step3)
                    {
                        case STEP3.A:
                            // Freezes the match for dialogue. It turns off the controller script
                            // and NavMeshAgent on listed bots, hides the HUD, locks the player,
                            // plays the "notify_robo" animation and sets haveBossTransform.
                            Talk("Galaxy Stone will transform your tank to ROBOT. Move to center and get it now.");
                            foreach (TutorialBotController bot in listBot)
                            {
                                bot.enabled = false;
                                bot.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                            }
                            miniMap.SetActive(false);
                            timePanel.SetActive(false);
                            bulletPanel.SetActive(false);
                            levelPanel.SetActive(false);
                            skillPanel.transform.parent.GetComponent<Canvas>().enabled = false;
                            localPlayer.isMove = false;
                            localPlayer.isShoot = false;
                            notifyObjectRobot.SetActive(false);
                            notifyObjectRobot.transform.parent.GetComponent<Animator>().SetTrigger("notify_robo");
                            haveBossTransform = true;
                            break;
                        case STEP3.B:
                            bossNotify.SetActive(false);
                            // Re-enables every active bot found in the scene, switching the agent
                            // on before the controller script.
                            foreach (TutorialBotController bot in FindObjectsOfType<TutorialBotController>())
                            {
                                bot.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
                                bot.enabled = true;
                            }
                            miniMap.SetActive(true);
                            timePanel.SetActive(true);
                            bulletPanel.SetActive(true);
                            levelPanel.SetActive(true);
                            skillPanel.transform.parent.GetComponent<Canvas>().enabled = true;
                            localPlayer.isMove = true;
                            localPlayer.isShoot = true;
                            break;

                        case STEP3.C:
                            // STEP3.C freezes the match again in the same way as STEP3.A, but
                            // hides the whole robot notice parent instead of playing the
                            // animation.
                            Talk("Haha, You are undestroyable now! Let's strike the battlefield!!");
                            foreach (TutorialBotController bot in listBot)
                            {
                                bot.enabled = false;
                                bot.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                            }
                            miniMap.SetActive(false);
                            timePanel.SetActive(false);
                            bulletPanel.SetActive(false);
                            levelPanel.SetActive(false);
                            skillPanel.transform.parent.GetComponent<Canvas>().enabled = false;
                            localPlayer.isMove = false;
                            localPlayer.isShoot = false;
                            notifyObjectRobot.transform.parent.gameObject.SetActive(false);
                            break;
                        case STEP3.D:
                            foreach (TutorialBotController bot in FindObjectsOfType<TutorialBotController>())
                            {
                                bot.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
                                bot.enabled = true;
                            }
                            miniMap.SetActive(true);
                            timePanel.SetActive(true);
                            bulletPanel.SetActive(true);
                            levelPanel.SetActive(true);
                            skillPanel.transform.parent.GetComponent<Canvas>().enabled = true;
                            bossNotify.SetActive(false);
                            localPlayer.isMove = true;
                            localPlayer.isShoot = true;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the relive panel with a three-second countdown, then puts the player back at its
        /// spawn position.
        /// </summary>
        public void RespawnPlayer()
        {
            StartCoroutine(IERespawn(3));
        }

        public void CreateBot()
        {
            // Random.Range with int arguments excludes the upper bound, so any index from 0 to
            // Length-1 can be picked.
            Instantiate(bot, respawnPlayer[UnityEngine.Random.Range(0, respawnPlayer.Length)].position, Quaternion.identity).GetComponent<TutorialBotController>().isFirstBotTutorial =false;

        }
        public void CreateBot2()//tạo bot không di chuyển
        {
            // Spawns a bot with its controller script switched off.
            Instantiate(bot, respawnPlayer[UnityEngine.Random.Range(0, respawnPlayer.Length)].position, Quaternion.identity).GetComponent<TutorialBotController>().enabled = false;

        }
        IEnumerator IERespawn(float timer)
        {
            float nextTimer = Time.time + timer;
            relive.SetActive(true);
            while (nextTimer > Time.time)
            {
                // Rounded to the nearest second, so 2.6 seconds left shows "3".
                respawnTime.text = Mathf.Round(nextTimer - Time.time).ToString();
                yield return null;
            }
            relive.SetActive(false);
            localPlayer.ResetPostion();
        }

        /// <summary>
        /// Runs only once, guarded by isGameOver. It hides the listed bots and the player, advances
        /// the saved progress twice and fills the results panel with fixed values. The 500-coin and
        /// 10-gem reward and the real total score are applied once, guarded by isChangeCoin, and
        /// only when GameSparksManager exists.
        /// </summary>
        void GameOver()
        {
            if (!isGameOver)
            {
                isGameOver = true;
                foreach (TutorialBotController bot in listBot)
                {
                    bot.gameObject.SetActive(false);
                }
                localPlayer.gameObject.SetActive(false);
                SetStepTutorial();
                SetStepTutorial();
                scoreTxt.text = "0";
                expTxt.text = "0";
                coinTxt.text = "500";
                totalScoreTxt.text = "0";
                if (GameSparksManager.Instance != null)
                {
                    if (!isChangeCoin)
                    {
                        isChangeCoin = true;
                        GameSparksManager.Instance.ChangeCoin(500, 2);
                        GameSparksManager.Instance.ChangeGem(10, 2);
                        totalScoreTxt.text = GameSparksManager.Instance.applicationUser.Score.ToString();
                    }
                }
                gameOver.SetActive(true);
            }
        }

    }

}
