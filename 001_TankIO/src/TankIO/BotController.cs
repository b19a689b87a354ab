/*
 * Spawns and respawns AI tanks in a Photon room from the master client. Step1 to Step4 and
 * CreateSmartBot1 start a delayed coroutine that checks the room's player-plus-bot limit before
 * calling PawnOBj with type 0. PawnOBj picks a free player id, an unused name, a level, skills, a
 * coin reward and a tank. It publishes the bot id in the room's IDAIPlayer property and
 * instantiates the bot as a scene object carrying that data. CreateBot makes every client respawn
 * an existing enemy five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;

namespace TankIO
{
    public class BotController : Photon.MonoBehaviour
    {
        private short botCount;
        public GameObject[] bot;
        public static BotController instant;

        /// <summary>
        /// Candidate spawn points; one is picked uniformly at random per bot, so the array must not
        /// be empty.
        /// </summary>
        public Transform[] spaw1mPos;

        /// <summary>
        /// Name-table indices already given to bots spawned here; entries are only added, so each
        /// bot from this controller gets a distinct name.
        /// </summary>
        public List<int> existNameOfBot = new List<int>();

        /// <summary>
        /// Display names for bots, chosen by random index in PawnOBj.
        /// </summary>
        private static string[] listNameOfBot = new string[] { "kitty", "rapunzel", "snow white", "fake Moana", "belle go mad", "cinderella", "sleeping beauty", "Cute Aurora", "Ariel princess",
            "Jasmine", "Merida", "Mulan tank", "Elsa", "Tiana", "walking dead", "little Anna", "afraid ghost",
            "Aschenputtel", "out of money","poor af", "maria ozawa", "Jiji", "Totoro", "Umi", "Momo",
            "Yuki", "songoku", "short skirt", "out of girls", "galaxy demon", "John", "bored af", "just get fired",
            "waiting for meal", "张伟王伟", "王秀英", "刘伟", "李强", "王磊", "李杰", "王杰", "张强", "王秀兰",
            "李艳", "วุฒิพงษ์", "ชิน จัง", "กลัวผี", "พักเรือน", "유령을 두려워", "Mecah", "Brody", "Tyler", "Damian", "Issiac",
            "hot boy", "Emmet", "Aiden", "Hayes", "Elijah", "tank boy", "terminator", "destroyer",
            "大丈夫", "พระเอก", "英雄", "壞小子", "เด็กไม่ดี", "淘氣的男孩", "เด็กซน", "개구쟁이", "Meh meh", "뜨거운 소년", "노숙자", "외로운 공주", "ปริ๊นเซเหงา", "孤獨的公主", "Príncipe solitário", "睡觉的公主", "没有女朋友", "ไม่มีแฟน", "短裙",
            "กระโปรงสั้น", "ส้นสูง", "性感的女孩"};



        // Use this for initialization
        void Start()
        {
            // The first instance to run Start becomes the shared instance; later ones leave it
            // unchanged.
            if (instant == null)
            {
                instant = this;
            }
        }

        public void CreateSmartBot1() {
            CreateSmartBot();
        }



        

        public int bottype = 1;

        /// <summary>
        /// Photon room-join callback; only the master client starts the Genbot sequence.
        /// </summary>
        void OnJoinedRoom()
        {
            if (PhotonNetwork.isMasterClient)
                StartCoroutine(Genbot());
        }

        /// <summary>
        /// Waits five seconds, then asks every client to run the enemy's ReSpawn RPC.
        /// </summary>
        IEnumerator CountDownSpawn(enemy ene)
        {
            yield return new WaitForSeconds(5);
            ene.photonView.RPC("ReSpawn", PhotonTargets.All);
        }
        public void CreateBot(enemy ene){
            StartCoroutine(CountDownSpawn(ene));
        }

        IEnumerator Genbot2()
        {
            if (PhotonNetwork.isMasterClient && PhotonNetwork.inRoom)
            {
                yield return new WaitForSeconds(6);
                PawnOBj();
                yield return new WaitForSeconds(10);
                PawnOBj();
                yield return new WaitForSeconds(10);
                PawnOBj();
                StopCoroutine(Genbot2());
			}
        }

        IEnumerator IECreateSmartBot()
        {
            // The random 2 to 10 second delay comes first, so the room, master and capacity checks
            // reflect the room at spawn time; no bot is added once smart bots plus players reach
            // maxPlayerAndBot.
            yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 10f));
            if (PhotonNetwork.inRoom && PhotonNetwork.isMasterClient && GameController.GetInstance().listSmartBot.Count + PhotonNetwork.room.PlayerCount < GameSparksManager.Instance.maxPlayerAndBot)
            {
                PawnOBj(0);
            }
        }

        IEnumerator Genbot()
        {
            if (PhotonNetwork.isMasterClient && PhotonNetwork.inRoom)
            {
                yield return new WaitForSeconds(5);
                PawnOBj();
                yield return new WaitForSeconds(10);
                PawnOBj();
                StopCoroutine("Genbot");
            }
        }

        private void PawnOBj(int type = 1)
        {

            // Chosen before the type check so every spawn branch below shares the same point.
            int spawnIndex = UnityEngine.Random.Range(0, spaw1mPos.Length);


            // Only type values other than 1 reach the spawn code, and only on the master client;
            // IECreateSmartBot passes 0.
            if (type == 1)
            {
            }
            else if (PhotonNetwork.isMasterClient)
            {

                int MaxcoinForDie;

                // Coin reward on death. With totalTop1 at 0 or below and fewer than 3 players plus
                // smart bots, it is 80 to 99. Otherwise it is 30 to 69 less 5 per totalTop1, never
                // below 1; totalTop1 3 gives 15 to 54.
                if (GameSparksManager.totalTop1 <= 0)
                {
                    int smartBotCount = GameController.GetInstance().listSmartBot.Count;
                    if (smartBotCount + PhotonNetwork.room.PlayerCount >= 3)
                    {
                        MaxcoinForDie = UnityEngine.Random.Range(30, 70) - GameSparksManager.totalTop1 * 5;
                        if (MaxcoinForDie < 1)
                        {
                            MaxcoinForDie = 1;
                        }
                    }
                    else
                    {
                        MaxcoinForDie = UnityEngine.Random.Range(80, 100);
                    }
                }
                else
                {
                    MaxcoinForDie = UnityEngine.Random.Range(30, 70) - GameSparksManager.totalTop1 * 5;
                    if (MaxcoinForDie < 1)
                    {
                        MaxcoinForDie = 1;
                    }
                }

                // Skill indices are drawn from 0 up to this count minus one.
                int totalSkill = GameSparksManager.Instance.configGame.skillInfomations.Count;

                // One slot per player id 0 to 7. Ids held by real players (their IDUser property)
                // and by existing smart bots are marked, so those ids must stay below 8.
                List<bool> listUse = new List<bool>() { false, false, false, false, false, false, false, false};

                object propertyValue;

                foreach (PhotonPlayer p in PhotonNetwork.playerList)
                {
                    if (p.CustomProperties.TryGetValue("IDUser", out propertyValue))
                    {
                        listUse[(byte)propertyValue] = true;
                    }
                }

                foreach (SmartBot sm in GameController.GetInstance().listSmartBot) {
                    listUse[sm.playerId] = true;
                }


                // The lowest unmarked id becomes the bot's id; if all eight are taken it stays 0.
                int botPlayerId =0;
                for (int i = 0; i < listUse.Count; i++){


                    if (listUse[i] == false)
                    {
                        botPlayerId = i;
                        break;
                    }
                }



                // Instantiation data read by index: 0 id, 1 name, 2 level, 3 first skill string, 4
                // skill list, 5 coin reward, 6 tank id, 7 tank level.
                object[] botData = new object[8] ;
				botData[0] = (byte)botPlayerId; //playerId
                int nameIndex = UnityEngine.Random.Range(0, listNameOfBot.Length);
                // Rerolls until the name index has not been used by this controller.
                while (existNameOfBot.Contains(nameIndex))
                {
                    nameIndex = UnityEngine.Random.Range(0, listNameOfBot.Length);
                }
                botData[1] = listNameOfBot[nameIndex]; //nameUser
                // Bot level is the player's level plus totalTop1 plus a roll of -2 to 3, clamped
                // to 1..25; player level 5, totalTop1 0 and roll -2 give 3.
                int level = UnityEngine.Random.Range(-2, 4) + GameSparksManager.Instance.applicationUser.Level + GameSparksManager.totalTop1;
                if (level < 1)
                {
                    level = 1;
                }
                else if (level > 25)
                {
                    level = 25;
                }
				botData[2] = (byte)level; //levelUser
                
                // Recorded here and never released, which keeps later names distinct.
                existNameOfBot.Add(nameIndex);

                // IDAIPlayer holds bot ids joined by '|'. A missing or empty value is replaced by
                // this id; otherwise the id is appended, so "2" becomes "2|5". Only this key is
                // set.
                ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
                string aiPlayerIds = string.Empty;
                if (PhotonNetwork.room.CustomProperties.ContainsKey("IDAIPlayer"))
                {

                    if (PhotonNetwork.room.CustomProperties.TryGetValue("IDAIPlayer", out propertyValue))
                    {
                        
                        if (string.IsNullOrEmpty((string)propertyValue))
                        {
                            
                            roomProperties["IDAIPlayer"] = botPlayerId.ToString();
                        }
                        else
                        {
                            
                            aiPlayerIds = (string)propertyValue;
                            aiPlayerIds += "|" + botPlayerId;
                            roomProperties["IDAIPlayer"] = aiPlayerIds;
                        }

                    }
                }
                else
                {
                    
                    roomProperties["IDAIPlayer"] = botPlayerId.ToString();
                }
                PhotonNetwork.room.SetCustomProperties(roomProperties);

                // First skill string is "1|" followed by a roll of 0 to 4.
                string skill1 = "1|" + UnityEngine.Random.Range(0, 5).ToString();
                botData[3] = skill1; // skill 1
                // Bots below level 3 get a fixed skill list; higher bots roll three distinct
                // skills, each with a level.
                if (level < 3) {
                    botData[4] = "0-3|1-3|2-3"; // skills
                } else {


                    // The first skill is never index 8, and while totalTop1 is below 4 it is also
                    // never allSkill.fireThrower.
                    int firstSkill;
                    do
                    {
                        do
                        {
                            firstSkill = UnityEngine.Random.Range(0, totalSkill);
                        } while (firstSkill == 8);
                    } while (firstSkill == allSkill.fireThrower && GameSparksManager.totalTop1 < 4);

                    // Skill levels roll 2 to level minus 1, add 2 per totalTop1 and cap at 10;
                    // level 6 with totalTop1 1 gives 4 to 7.
                    int firstSkillLevel = UnityEngine.Random.Range(2, level );
                    firstSkillLevel += GameSparksManager.totalTop1 * 2;
                    if (firstSkillLevel > 10)
                    {
                        firstSkillLevel = 10;
                    }

                    // The second skill always differs from the first. Index 8 and fireThrower are
                    // rejected only while totalTop1 is below 4; after that, the first distinct
                    // roll is kept.
                    int secondSkill = 0;
                    do
                    {
                        do
                        {
                            secondSkill = UnityEngine.Random.Range(0, totalSkill);
                        } while (secondSkill == firstSkill);
                        if (secondSkill != allSkill.fireThrower && secondSkill != 8)
                        {
                            break;
                        }
                    } while (GameSparksManager.totalTop1 < 4);
                    int secondSkillLevel = UnityEngine.Random.Range(2, level);
                    secondSkillLevel += GameSparksManager.totalTop1 * 2;
                    if (secondSkillLevel > 10)
                    {
                        secondSkillLevel = 10;
                    }


                    // The third skill differs from both earlier ones, with the same rejection rule
                    // as the second.
                    int thirdSkill = 0;
                    do
                    {
                        do
                        {
                            thirdSkill = UnityEngine.Random.Range(0, totalSkill);
                        } while (thirdSkill == firstSkill || thirdSkill == secondSkill);
                        if (thirdSkill != allSkill.fireThrower && thirdSkill != 8)
                        {
                            break;
                        }
                    } while (GameSparksManager.totalTop1 < 4);
                    int thirdSkillLevel = UnityEngine.Random.Range(2, level);
                    thirdSkillLevel += GameSparksManager.totalTop1 * 2;
                    if (thirdSkillLevel > 10)
                    {
                        thirdSkillLevel = 10;
                    }




                    // Skill list entries are index-level pairs joined by '|', for example
                    // "3-4|0-5|6-4".
                    botData[4] = firstSkill + "-" + firstSkillLevel + "|" + secondSkill + "-" + secondSkillLevel +"|"+ thirdSkill + "-"+ thirdSkillLevel; // skills
                }
				botData[5] = MaxcoinForDie;
                // Tank level is the bot level plus a roll of -3 to totalTop1+2, plus 10, minus a
                // tenth of the coin reward in integer division. Level 5, roll 0 and reward 45 give
                // 5 + 0 + 10 - 4 = 11. Below 1 it rerolls 2 to 4; above 30 it is capped at 30.
                int levelTank = level + UnityEngine.Random.Range(-3, (GameSparksManager.totalTop1 +3 )) + 10 - MaxcoinForDie/10;
                if (levelTank < 1)
                {
                    levelTank = UnityEngine.Random.Range(2, 5);
                }
                else if (levelTank > 30)
                {
                    levelTank = 30;
                }



                botData[7] = (byte)levelTank; // level tank

                // Rolls 0 to 79 (80%) use the first child tank of the first main tank type;
                // otherwise one of four fixed tank ids is picked with equal chance.
                int tankRoll = UnityEngine.Random.Range(0, 100);
                if (tankRoll < 80)
                {
                    
                    MainTankType mainTankType = GameSparksManager.Instance.configGame.mainTankTypes[0];
                    string tankTypeIDForThisBot = mainTankType.childTankTypes[0].tankID;

                    botData[6] = tankTypeIDForThisBot;// tank

                    // The prefab name is SmartBot plus the tank id, so Photon must be able to load
                    // a prefab of that name. The room owns the object, which is parented under
                    // this controller before PunOnInstantiateBot runs on every client.
                    GameObject newBot = PhotonNetwork.InstantiateSceneObject("SmartBot" + tankTypeIDForThisBot, spaw1mPos[spawnIndex].position, Quaternion.identity, 0, botData);
                    newBot.transform.SetParent(transform);
                    newBot.GetComponent<SmartBot>().photonView.RPC("PunOnInstantiateBot", PhotonTargets.All);
                }
                else
                {
                    string[] listTankType = new string[] { "0a", "0b", "1a", "2a" };
                    string tankId = listTankType[UnityEngine.Random.Range(0,listTankType.Length)];
                    if (tankId == "0a")
                    {

                        MainTankType mainTankType = GameSparksManager.Instance.configGame.mainTankTypes[0];

                        botData[6] = tankId;// tank

                        GameObject newBot = PhotonNetwork.InstantiateSceneObject("SmartBot" + tankId, spaw1mPos[spawnIndex].position, Quaternion.identity, 0, botData);
                        newBot.transform.SetParent(transform);
                        newBot.GetComponent<SmartBot>().photonView.RPC("PunOnInstantiateBot", PhotonTargets.All);
                      
                       
                    }
                    else if (tankId == "0b")
                    {
                        MainTankType mainTankType = GameSparksManager.Instance.configGame.mainTankTypes[0];

                        botData[6] = tankId;// tank

                        GameObject newBot = PhotonNetwork.InstantiateSceneObject("SmartBot" + tankId, spaw1mPos[spawnIndex].position, Quaternion.identity, 0, botData);
                        newBot.transform.SetParent(transform);
                        newBot.GetComponent<SmartBot>().photonView.RPC("PunOnInstantiateBot", PhotonTargets.All);
                    }
                    else if (tankId == "1a")
                    {
                        MainTankType mainTankType = GameSparksManager.Instance.configGame.mainTankTypes[1];

                        botData[6] = tankId;// tank

                        GameObject newBot = PhotonNetwork.InstantiateSceneObject("SmartBot" + tankId, spaw1mPos[spawnIndex].position, Quaternion.identity, 0, botData);
                        newBot.transform.SetParent(transform);
                        newBot.GetComponent<SmartBot>().photonView.RPC("PunOnInstantiateBot", PhotonTargets.All);
                    }
                    else if (tankId == "2a")
                    {

                        MainTankType mainTankType = GameSparksManager.Instance.configGame.mainTankTypes[2];

                        botData[6] = tankId;// tank

                        GameObject newBot = PhotonNetwork.InstantiateSceneObject("SmartBot" + tankId, spaw1mPos[spawnIndex].position, Quaternion.identity, 0, botData);
                        newBot.transform.SetParent(transform);
                        newBot.GetComponent<SmartBot>().photonView.RPC("PunOnInstantiateBot", PhotonTargets.All);
                    }
                }
            }
        }

        public void BonusTime()
        {
            PawnOBj();
        }

        private void CreateSmartBot() {
            StartCoroutine(IECreateSmartBot());
        }

        /// <summary>
        /// One-shot flags: each StepN acts at most once per controller instance.
        /// </summary>
        private bool isStep4, isStep3, isStep2, isStep1;

        /// <summary>
        /// Rooms with a roomName property only mark the step done; otherwise a smart bot is
        /// requested when the room holds exactly 1 player.
        /// </summary>
        public void Step4() {
            if (!isStep4 && PhotonNetwork.inRoom) {
                if (PhotonNetwork.room.CustomProperties.ContainsKey("roomName"))
                {
                    isStep4 = true;
                }
                else if (PhotonNetwork.room.PlayerCount == 1)
                {
                    isStep4 = true;
                    CreateSmartBot();
                }
            }
        }

        /// <summary>
        /// Same rule as Step4, but a bot is requested for 1 or 2 players.
        /// </summary>
        public void Step3() {
            if (!isStep3 && PhotonNetwork.inRoom) {
                if (PhotonNetwork.room.CustomProperties.ContainsKey("roomName"))
                {
                    isStep3 = true;
                }
                else if (PhotonNetwork.room.PlayerCount == 1 || PhotonNetwork.room.PlayerCount == 2)
                {
                    isStep3 = true;
                    CreateSmartBot();
                }
            }
                
        }

        /// <summary>
        /// Same rule, requesting a bot for 1 to 3 players.
        /// </summary>
        public void Step2()
        {
            if (!isStep2 && PhotonNetwork.inRoom) {
                if (PhotonNetwork.room.CustomProperties.ContainsKey("roomName"))
                {
                    isStep2 = true;
                }
                else if (PhotonNetwork.room.PlayerCount == 1 || PhotonNetwork.room.PlayerCount == 2 || PhotonNetwork.room.PlayerCount == 3)
                {
                    isStep2 = true;
                    CreateSmartBot();
                }
            }
        }

        /// <summary>
        /// Same rule, requesting a bot for 1 to 4 players, so the fewer players present, the more
        /// of Step1 to Step4 add a bot.
        /// </summary>
        public void Step1()
        {
            if (!isStep1 && PhotonNetwork.inRoom)
            {
                if (PhotonNetwork.room.CustomProperties.ContainsKey("roomName"))
                {
                    isStep1 = true;
                }
                else if (PhotonNetwork.room.PlayerCount == 1 || PhotonNetwork.room.PlayerCount == 2 || PhotonNetwork.room.PlayerCount == 3 || PhotonNetwork.room.PlayerCount == 4)
                {
                    isStep1 = true;
                    CreateSmartBot();
                }
            }
        }
    }//class
}
