/*
 * Keeps one round clock in step across all players through the Photon room property "timeEndGame".
 * The master client, or a new master when none is set yet, computes the end time from Photon
 * network time and publishes it. Each client takes it in through the TimeEndGame setter, either
 * when it joins or when the property changes. Update then counts down every frame and runs
 * whichever phase the remaining seconds fall in: bot-spawn steps, a one-time late-battle switch
 * below 130 s, a final ten-second countdown and game over. The setter, Update and the coroutines
 * share remainTime and the lock and quit flags.
 */
using ExitGames.Client.Photon;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class TimeManager : MonoBehaviour
    {
        [SerializeField]
        double timeEndGame;
        public Text roundTime_txt;
        float remainTime;

        public Text init10s_txt;
        bool lock10s;
        public GameObject noti_obj;
        public GameObject bgRed;
        public GameObject[] EndGame;
        public Text txtEndGame;
        /// <summary>
        /// The setter works out remainTime from network time, for example an end of 1000.5 at time
        /// 900 gives 100.5. A result below 0 or above 310 drops the room, clears the stored room
        /// name and restarts the game.
        /// </summary>
        public double TimeEndGame
        {
            get
            {
                return timeEndGame;
            }

            set
            {
                timeEndGame = value;
                remainTime = (float)(value - PhotonNetwork.time);

                if (remainTime < 0 || remainTime > 310)
                {
                    PhotonNetworkManager.oldRoom = string.Empty;
                    PhotonNetwork.LeaveRoom();
                    GameController.GetInstance().RestartGame();
                    Debug.Log("remainTime: " + remainTime);
                }
            }
        }

        #region PUNCallbacks

        bool startRoundWhenTimeIsSynced;
        /// <summary>
        /// A network time near zero means the clock has not synced yet. The flag makes Update call
        /// this again every frame until it has.
        /// </summary>
        void StartRoundNow()
        {
            if(PhotonNetwork.time < 0.0001)
            {
                startRoundWhenTimeIsSynced = true;
                return;
            }
            else
            {
                startRoundWhenTimeIsSynced = false;
            }

            ExitGames.Client.Photon.Hashtable setEndGameAt = new ExitGames.Client.Photon.Hashtable();
            // Tutorial values 0 and 1 get a fixed 150-second round. Any other value uses
            // timeOneMatch. One second is added either way, so at network time 500 a tutorial
            // round ends at 651.
            if (GameSparksManager.Instance.applicationUser.tutorial == 0)
            {
                setEndGameAt["timeEndGame"] = PhotonNetwork.time + 150 + 1;
                setEndGameAt["timeEndGameGS"] = GameSparksManager.Instance.currentMilitime / 1000 + 150 + 1;

            }
            else if (GameSparksManager.Instance.applicationUser.tutorial == 1)
            {
                setEndGameAt["timeEndGame"] = PhotonNetwork.time + 150 + 1;
                setEndGameAt["timeEndGameGS"] = GameSparksManager.Instance.currentMilitime / 1000 + 150 + 1;
            }
            else
            {
                setEndGameAt["timeEndGame"] = PhotonNetwork.time + GameSparksManager.Instance.timeOneMatch + 1;
                setEndGameAt["timeEndGameGS"] = GameSparksManager.Instance.currentMilitime / 1000 + GameSparksManager.Instance.timeOneMatch + 1;
            }
           
            // Setting the property lets every client, this one included, receive the end time
            // through OnPhotonCustomRoomPropertiesChanged.
            PhotonNetwork.room.SetCustomProperties(setEndGameAt);
        }

        /// <summary>
        /// Only a change to "timeEndGame" restarts the clock. Other room properties, such as
        /// isCloseRoom, are ignored here.
        /// </summary>
        public void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
        {
            if (propertiesThatChanged.ContainsKey("timeEndGame"))
            {
                TimeEndGame = (double)propertiesThatChanged["timeEndGame"];
            }      
        }

        public void OnJoinedRoom1()
        {
            if (PhotonNetwork.isMasterClient)
            {
                StartRoundNow();
            }
            else
            {
                
                Debug.Log("StartTime already set: " + PhotonNetwork.room.CustomProperties.ContainsKey("timeEndGame"));
                // A client that joins before the master has published waits for the
                // property-change callback instead.
                if (PhotonNetwork.room.CustomProperties.ContainsKey("timeEndGame"))
                {
                    TimeEndGame = (double)PhotonNetwork.room.CustomProperties["timeEndGame"];
                }                   
            }
        }

        // new master needs to take over as well, so we start the next round for sure
        public void OnMasterClientSwitched(PhotonPlayer newMasterClient)
        {
            // An end time that already exists is left alone, so a master hand-off in the middle of
            // a round does not reset the clock.
            if (!PhotonNetwork.room.CustomProperties.ContainsKey("timeEndGame"))
            {
                Debug.Log("The new master starts a new round, cause we didn't start yet.");
                StartRoundNow();
            }
        }
        /// <summary>
        /// Photon calls this message on join, and it only passes on to OnJoinedRoom1.
        /// </summary>
        void OnJoinedRoom()
        {
            Debug.Log("OnJoinedRoom");
            OnJoinedRoom1();
        }
        #endregion

        // Use this for initialization
        void Start()
        {
            // EndGame[0] is the normal view. EndGame[1] is the final-countdown view, hidden until
            // the last ten seconds.
            EndGame[0].SetActive(true);
            EndGame[1].SetActive(false);
        }

        bool isQuit;
        /// <summary>
        /// Remembers the last second that was animated, so the scale animation fires once per whole
        /// second and not every frame.
        /// </summary>
        int lastShownSecond = 0;
        void Update()
        {
            if (startRoundWhenTimeIsSynced)
            {
                StartRoundNow();
            }
            // The clock only runs while remainTime is positive. Once it drops to zero or below it
            // is no longer recomputed, and the countdown view is hidden.
            if (remainTime > 0)
            {
                remainTime = (float)(TimeEndGame - PhotonNetwork.time);

                // For 125.7 seconds this gives 2 minutes and 5 seconds, shown as "02 : 05".
                int minutes = Mathf.FloorToInt(remainTime / 60);
                int seconds = Mathf.FloorToInt(remainTime - minutes * 60);

                roundTime_txt.text = string.Format("{0:00} : {1:00}", minutes, seconds);
               
                // The branches below are checked from the smallest remaining time upward, so each
                // frame runs exactly one band: under 1, under 11, under 80, under 130, under 160,
                // under 220, under 280, and anything higher.
                if (remainTime < 1)
                {
                    if (!GameController.GetInstance().IsGameOver)
                    {
                        // A player still connected sees the game-over screen. A player who has
                        // lost the room gets the loading panel and quits.
                        if (PhotonNetwork.inRoom && PhotonNetwork.connected)
                        {
                            GameController.GetInstance().ui.ShowGameOver();
                        }
                        else
                        {
                            GameController.GetInstance().ui.loading_panel_obj.SetActive(true);
                            GameController.GetInstance().ui.Quit();
                        }                
                    }
                    if (!PhotonNetwork.inRoom)
                    {
                        // If no end screen is showing after leaving the room, isQuit makes sure
                        // Quit is called only once. The early return skips the rest of the frame.
                        if (GameController.GetInstance().IsGameOver || GameController.GetInstance().ui.gameOverMenu.gameObject.activeInHierarchy || GameController.GetInstance().ui.panelTankRobotOnEndGame.gameObject.activeInHierarchy)
                        {

                        }
                        else if(!isQuit)
                        {
                            print("Mất kết nối vì thời gian đã hết");
                            isQuit = true;
                            GameController.GetInstance().ui.Quit();
                        }
                        return;
                    }
                }
                else if (remainTime < 11)
                {
                    if(lastShownSecond != seconds)
                    {
                        lastShownSecond = seconds;
                        EndGame[1].GetComponent<Animator>().SetTrigger("scale");
                    }
                    txtEndGame.text = seconds.ToString();
                    EndGame[0].SetActive(false);
                    EndGame[1].SetActive(true);
                }
                else if (remainTime < 80)
                {
                    // From 11 to 80 seconds, Step1 is called again every frame.
                    CreateSmartBotStep1();
                }
                else if (remainTime < 130)
                {
                    // The first frame below 130 seconds runs the late-battle switch once. Later
                    // frames in this band only update the ten-second counter.
                    if (!lock10s)
                    {
                        lock10s = true;

                        #region giảm count chỉ số tạm thời
                        string skinID = GameSparksManager.Instance.skinUsing.skinID;

                        // The first character of the skin ID is parsed as a digit for the main
                        // type index. The second is a letter counted from 'a', so "2b" points to
                        // main type 2, child 1.
                        MainTankType.ChildTankType mtt = GameSparksManager.Instance.configGame.mainTankTypes[int.Parse(skinID[0].ToString())].childTankTypes[(int)skinID[1] - 97];
                        if(mtt.tryCount <= 0)
                        {
                            //không làm gì cả
                        }
                        else
                        {
                            mtt.isMine = false;
                            mtt.tankSkins[0].isMine = false;

                            //cap nhật lại vào PlayerPrefs
                            string[] strArr = PlayerPrefs.GetString("tankSkin" + mtt.tankID, "2|0").Split('|');
                            // The saved value has the form "x|y", with a default of "2|0". Only
                            // the second number is lowered, so "2|3" becomes "2|2".
                            string tempSkin = int.Parse(strArr[0]) + "|" + ((int.Parse(strArr[1])-1).ToString());
                            PlayerPrefs.SetString("tankSkin" + mtt.tankID, tempSkin);

                            // The player falls back to the first skin of the first tank type, and
                            // that choice is saved under IDSKINUSE.
                            GameSparksManager.Instance.skinUsing = GameSparksManager.Instance.configGame.mainTankTypes[0].childTankTypes[0].tankSkins[0];
                            PlayerPrefs.SetString("IDSKINUSE", GameSparksManager.Instance.skinUsing.skinID);

                            mtt.tryCount--;
                            if (mtt.tryCount < 0)
                            {
                                
                                GameSparksManager.Instance.skinUsing = GameSparksManager.Instance.configGame.mainTankTypes[0].childTankTypes[0].tankSkins[0];
                                PlayerPrefs.SetString("IDSKINUSE", GameSparksManager.Instance.skinUsing.skinID);
                            }
                        }
                        #endregion

                        // This starts a ten-second coroutine that ends in ConfigLateBatle.
                        StartCoroutine(InitStone10s());

                        //2 lock trong moi phong roi ko tạo phòng nua
                        if (PhotonNetwork.isMasterClient)
                        {
                            // Only the master writes isCloseRoom, so the flag is set once per
                            // room.
                            ExitGames.Client.Photon.Hashtable closeRoom = new ExitGames.Client.Photon.Hashtable();
                            closeRoom["isCloseRoom"] = true;
                            PhotonNetwork.room.SetCustomProperties(closeRoom);
                        }
                    }
                    else
                    {
                        // Shows the whole seconds left in this band, with the same once-per-second
                        // animation used in the final countdown.
                        if (lastShownSecond != seconds)
                        {
                            lastShownSecond = seconds;
                            EndGame[2].GetComponent<Animator>().SetTrigger("scale");
                        }
                        init10s_txt.text = seconds.ToString();
                    }

                }
                else if (remainTime < 160)
                {
                    // From 130 to 160 seconds, Step2 is called again every frame. The same holds
                    // for Step3 and Step4 in the bands below.
                    CreateSmartBotStep2();
                }
                else if (remainTime < 220)
                {
                    CreateSmartBotStep3();
                }
                else if (remainTime < 280)
                {
                    CreateSmartBotStep4();
                }
                else if (!GameController.GetInstance().IsGameOver && !PhotonNetwork.inRoom && remainTime > GameSparksManager.Instance.timeOneMatch + 100 && !GameController.GetInstance().ui.gameOverMenu.gameObject.activeInHierarchy && !GameController.GetInstance().ui.panelTankRobotOnEndGame.gameObject.activeInHierarchy && !isQuit)
                {
                    print("Mất kết nối vì thời gian quá lớn");
                    isQuit = true;
                    GameController.GetInstance().ui.Quit();
                }
            }
            else
            {
                EndGame[1].SetActive(false);
            }
        }

        /// <summary>
        /// The coroutine shows the bot-progress marker in red with child 0, starts the stone timer,
        /// and charges 2 energy to non-VIP users past tutorial stage 2. It finishes after one
        /// frame.
        /// </summary>
        IEnumerator InitStone10s()
        {
            StartCoroutine(CreateStone());
            GameController.GetInstance().ShowProceesBot.SetActive(true);
            GameController.GetInstance().ShowProceesBot.GetComponent<Image>().color = Color.red;
            GameController.GetInstance().ShowProceesBot.transform.GetChild(0).gameObject.SetActive(true);

            if (GameSparksManager.Instance.applicationUser.tutorial >= 3  && GameSparksManager.Instance.applicationUser.vip == 0)
            {
                GameSparksManager.Instance.SubEnergy(2);
            }

            yield return null;
        }

        /// <summary>
        /// After ten seconds the marker swaps child 0 for child 1 and changes colour. Only the
        /// master grants the bot bonus time, while every client runs the late-battle setup. The
        /// notice object is hidden one second later.
        /// </summary>
        IEnumerator CreateStone()
        {
            yield return new WaitForSeconds(10f);
            GameController.GetInstance().ShowProceesBot.transform.GetChild(0).gameObject.SetActive(false);
            GameController.GetInstance().ShowProceesBot.GetComponent<Image>().color = Color.red;
            GameController.GetInstance().ShowProceesBot.transform.GetChild(1).gameObject.SetActive(true);
            GameController.GetInstance().ShowProceesBot.GetComponent<Image>().color = new Color(0f, 213f, 255f, 255f);
            if (PhotonNetwork.isMasterClient)
            {
                BotController.instant.BonusTime();
            }
            ConfigLateBatle();

            yield return new WaitForSeconds(1f);
            noti_obj.SetActive(false);
        }

        /// <summary>
        /// Sets the late-battle look and music, hides the middle object, and sends every smart bot
        /// into the PICK state aimed at that object.
        /// </summary>
        void ConfigLateBatle()
        {
            roundTime_txt.color = Color.red;
            AudioManager.PlayMusic(1);//AUDIO
            GameController.GetInstance().mid_obj.GetComponent<Animator>().SetTrigger("hide");
            foreach (SmartBot b in GameController.GetInstance().listSmartBot)
            {
                b.transPick = GameController.GetInstance().mid_obj.transform;
                b.NewState(SmartBot.State.PICK);
            }
            GameController.GetInstance().haveStoneRobot = true;
        }



        /// <summary>
        /// Thin wrappers over BotController. Update calls each one every frame while it is in that
        /// step's time band.
        /// </summary>
        void CreateSmartBotStep4()
        {
            BotController.instant.Step4();
        }

        void CreateSmartBotStep3()
        {
            BotController.instant.Step3();
        }

        void CreateSmartBotStep2()
        {
            BotController.instant.Step2();
        }

        void CreateSmartBotStep1()
        {
            BotController.instant.Step1();
        }


    }
}
