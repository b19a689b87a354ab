/*
 * Drives the in-match HUD of a Photon-networked tank game: loading and reconnect progress bars, a
 * log line that is typed out and then fades, kill and death notices with streak titles and sounds,
 * and the end-of-match results screen. ShowGameOver reads the room mode from the room name. It
 * computes score, experience, coins, rating change and treasure cards from the local player's
 * score counters, using the lookup tables and helpers at the bottom. It then reports them to
 * GameSparksManager, fills the GameOver panel and schedules IELeaveRoom. Most methods reach shared
 * match state through GameController.GetInstance(), and the kill notice and the results screen
 * both read the static combostr2 table. Timed UI effects run as coroutines on this component, and
 * SetLog stops all of them before starting its own.
 */
using GameSparks.Core;
using GameSparks.Api.Responses;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
	/// <summary>
	/// Public fields hold the HUD's scene objects and must be assigned; a method that touches an
	/// unassigned one throws.
	/// </summary>
	public class UIGame : Photon.MonoBehaviour
	{
		// Structures

		public SimpleJoystick[] controls;
		public MapCanvasController miniMap;
		public GameObject GamePlayUI_obj;
		public BulletUI bulletUi;
		public Text tanklv_txt, spawnDelayText, gem_txt;
		public GameObject dialogExit;
		public Text percentHealth_txt, percentDamage_txt;

		public Image thumbnailImage;
		public Text gameOverText;
		public GameObject gameOverMenu;
		public Text log_txt;
		public Image exp_procress_txt;
		public Text curExp_txt;
		public AudioSource audioSource;
		public Button btnOKQuitGame;
		public GameObject panelTankRobotOnEndGame;
		public GameObject relife;
		public GameObject killNotifyObj;
		public Text killTxt;
		public GameObject kickObj, killObj;
		public Image avatarKill, avatarDead;
		public Text nameKill, nameDead;
		public GameObject loading_panel_obj;
		public GameObject reconnect;
		public GameObject Ready_obj;
		/// <summary>
		/// Percentage from 0 to 100 shown by IELoading. It is a field so that the second fill loop
		/// continues from where the first one stopped.
		/// </summary>
		int reconnectPercent;
		public Transform reconnectTrans;
		/// <summary>
		/// Absolute Time.time deadline by which IELoading expects the room to be joined.
		/// </summary>
		float timeOutReconnect;

		// For loading UI
		public Image loadProcress;
		public Button reloadBullet_Btn;
		/// <summary>
		/// Clips indexed in step with combostr2, so it needs at least as many entries as the
		/// highest index the kill notice picks. The initializer leaves it empty unless the
		/// inspector supplies clips.
		/// </summary>
		public AudioClip[] audioCombostr2 = new AudioClip[0];

		/// <summary>
		/// Starts the reconnect progress bar. Only the second half of the bar depends on the room
		/// join.
		/// </summary>
		public void Loading ()
		{
			StartCoroutine (IELoading ());
		}

		/// <summary>
		/// First animates from 0 to 50% in short random steps, then waits for PhotonNetwork.inRoom
		/// until the deadline set at the start. The animation time therefore counts against the 10
		/// seconds. After a join it fills to 100%, holds for half a second and hides the bar; on
		/// timeout it loads the menu scene instead.
		/// </summary>
		IEnumerator IELoading ()
		{
			// Cleared here; IEDisconnect reads this flag to decide whether the connection was
			// lost.
			PhotonNetworkSingleMode.Instance.isCreatedPlayer = false;
			reconnectTrans.gameObject.SetActive (true);
			// The bar image is child 1 of child 1 of reconnectTrans, and its label is a Text
			// beneath it. Changing that hierarchy breaks both lookups.
			Image processImg = reconnectTrans.GetChild (1).GetChild (1).GetComponent<Image> ();
			Text processTxt = reconnectTrans.GetChild (1).GetChild (1).GetComponentInChildren<Text> ();
			reconnectPercent = 0;
			timeOutReconnect = Time.time + 10.0f;
			while (reconnectPercent < 50) {
				reconnectPercent++;
				processImg.fillAmount = reconnectPercent * 1.0f / 100.0f;
				processTxt.text = "LOADING..." + reconnectPercent + "%";
				// Each step yields at least one frame, so the 50 steps last roughly 50 frames even
				// though the requested waits are only a few milliseconds.
				yield return new WaitForSeconds (UnityEngine.Random.Range (0.0005f, 0.004f));
			}
			while (!PhotonNetwork.inRoom && Time.time < timeOutReconnect) {
				yield return null;
			}
			// If inRoom is still false here, the deadline passed without a join.
			if (PhotonNetwork.inRoom) {
				while (reconnectPercent < 100) {
					reconnectPercent++;
					processImg.fillAmount = reconnectPercent * 1.0f / 100.0f;
					processTxt.text = "LOADING..." + reconnectPercent + "%";
					yield return new WaitForSeconds (UnityEngine.Random.Range (0.0005f, 0.004f));
				}
				yield return new WaitForSeconds (0.5f);
				reconnectTrans.gameObject.SetActive (false);
			} else {
				PhotonNetwork.LoadLevel (MainMenu.SceneNameMenu);
			}
		}

		public void LoadingPanel ()
		{
			StartCoroutine (IELoadingPanel ());
		}

		/// <summary>
		/// Counts from 50 to 95 with a byte counter, so the bar stops at 95% and the panel stays
		/// active. The label is fetched again from the bar's first child on every step.
		/// </summary>
		IEnumerator IELoadingPanel ()
		{
			loading_panel_obj.SetActive (true);
			for (byte i = 50; i < 96; i++) {
				loadProcress.fillAmount = i / 100.0f;
				loadProcress.transform.GetChild (0).GetComponent<Text> ().text = LocalizationText.GetText ("loading...") + i + "%";
				yield return new WaitForSeconds (UnityEngine.Random.Range (0.0001f, 0.005f));
			}
		}

		/// <summary>
		/// Waits 20 seconds. If the local player has still not been created (isCreatedPlayer is
		/// false), it logs a lost connection, hides the loading panel and shows the reconnect
		/// object, all through GameController's UI reference.
		/// </summary>
		IEnumerator IEDisconnect ()
		{
			yield return new WaitForSeconds (20.0f);
			if (!PhotonNetworkSingleMode.Instance.isCreatedPlayer) {
				GameController.GetInstance ().ui.SetLog ("Lost connection!");
				GameController.GetInstance ().ui.loading_panel_obj.SetActive (false);
				GameController.GetInstance ().ui.reconnect.SetActive (true);
			}
		}

		/// <summary>
		/// Shows a message in the log line, typed one character at a time and then faded. The text
		/// is cleared and the colour reset first because an earlier ClearLog may have left the
		/// alpha near zero.
		/// </summary>
		public void SetLog (string message)
		{
			log_txt.text = string.Empty;
			// StopAllCoroutines ends every coroutine this component runs, including the loading
			// animations, the alert timer and IELeaveRoom, not only an earlier typing or fade.
			StopAllCoroutines ();
			StopCoroutine ("ClearLog");
			// Opaque light grey (229, 229, 229).
			log_txt.color = new Color32 (229, 229, 229, 255);
			StartCoroutine (runstring (message));
		}

		/// <summary>
		/// Appends one character every 0.03 s, so a 20-character message takes about 0.6 s before
		/// the fade starts.
		/// </summary>
		IEnumerator runstring (string message)
		{
			log_txt.text = string.Empty;
			foreach (char mychar in message.ToCharArray()) {
				log_txt.text += mychar;
				yield return new WaitForSeconds (0.03f);
			}
			StartCoroutine (ClearLog ());
		}

		/// <summary>
		/// Fades alpha linearly from 1 to 0 over 6 seconds of frame time while keeping the RGB
		/// values, then empties the text. Example: 3 s in, alpha is Lerp(1, 0, 0.5) = 0.5.
		/// </summary>
		IEnumerator ClearLog ()
		{
			float duration = 6.0f;
			float currentTime = 0.0f;
			while (currentTime < duration) {
				float alpha = Mathf.Lerp (1f, 0, currentTime / duration);
				log_txt.color = new Color (log_txt.color.r, log_txt.color.g, log_txt.color.b, alpha);
				currentTime += Time.deltaTime;
				yield return null;
			}
			if (currentTime >= duration) {
				log_txt.text = string.Empty;
			}
			yield break;
		}

		/// <summary>
		/// Starts music track 0. Where recording is supported, it also sets up the thumbnail image,
		/// starts recording and takes the thumbnail half a second later.
		/// </summary>
		IEnumerator Start ()
		{
            AudioManager.PlayMusic(0);
            if (!UnityEveryplayManager.IsRecordingSupported ()) {
				// Returning here also skips SetKillStreak, so combostr2 keeps its built-in texts.
				yield break;
			}
			UnityEveryplayManager.InitializeThumbnail (thumbnailImage);
			UnityEveryplayManager.StartRecord ();
			SetKillStreak ();
			yield return new WaitForSeconds (0.5f);
			UnityEveryplayManager.TakeThumbnail ();
		}

		/// <summary>
		/// Replaces streak titles 1 to 7 of the static combostr2 with localized ones. Index 0 is
		/// left alone because lookups use strike − 1 and only run for streaks of 2 or more.
		/// </summary>
		void SetKillStreak ()
		{
			combostr2 [1] = LocalizationText.GetText ("doubleKill");
			combostr2 [2] = LocalizationText.GetText ("tripleKill");
			combostr2 [3] = LocalizationText.GetText ("quadKill");
			combostr2 [4] = LocalizationText.GetText ("superKill");
			combostr2 [5] = LocalizationText.GetText ("megaKill");
			combostr2 [6] = LocalizationText.GetText ("ultraKill");
			combostr2 [7] = LocalizationText.GetText ("monsterKill");
		}

		/// <summary>
		/// Shows or hides every joystick. When hiding, the rest of the gameplay UI is hidden only
		/// if the local player has no health left or its object is inactive; otherwise it stays
		/// visible.
		/// </summary>
		public void ToggleControls (bool state)
		{
			for (int i = 0; i < controls.Length; i++) {
				controls [i].gameObject.SetActive (state);
			}
			if (state) {
				GamePlayUI_obj.SetActive (state);
			} else if (GameController.GetInstance ().localPlayer.currentHealth <= 0 || !GameController.GetInstance ().localPlayer.gameObject.activeSelf) {
				GamePlayUI_obj.SetActive (false); 
			}
		}

		/// <summary>
		/// Builds the kill/death notice. Only two cases act: the local player was the victim, or
		/// the local player was the killer. Kills between other players change nothing here. An id
		/// of -1 stands for a bot, shown as "BOT" with the default icon.
		/// </summary>
		public void SetDeathText (short IDPlayerKill, short IDPlayerDead)
		{
			string youText = LocalizationText.GetText ("you");
			// Victim path: the current streak has ended, so it is saved into scoreItem.Strike if
			// it beats the best so far, and then reset.
			if (GameController.GetInstance ().localPlayer.playerId == IDPlayerDead) {
				if (GameController.GetInstance ().localPlayer.tempStrike > GameController.GetInstance ().localPlayer.scoreItem.Strike) {
					GameController.GetInstance ().localPlayer.scoreItem.Strike = GameController.GetInstance ().localPlayer.tempStrike;
				}
				GameController.GetInstance ().localPlayer.tempStrike = 0;
				if (IDPlayerKill == -1) {
					avatarKill.sprite = GameSparksManager.Instance.defaultIcon;
					avatarDead.sprite = GameController.GetInstance ().localPlayer.avatarSprite;
					nameKill.text = "<color=#" + ColorUtility.ToHtmlStringRGB (Color.white) + ">BOT</color>";
					nameDead.text = "<color=#" + ColorUtility.ToHtmlStringRGB (Color.white) + ">" + youText + "</color>";
				} else {
					bool found = false;
					string strName = string.Empty;
					Sprite sprite = null;
					// Players in the room are searched first, then smart bots. If neither holds
					// the id, the name stays empty and the avatar null.
					foreach (Player player in GameController.GetInstance().usersInRoom.Values) {
						if (player.playerId == IDPlayerKill) {
							strName = player.myName;
							sprite = player.avatarSprite;
							found = true;
							break;
						}
					}
					if (!found) {
						foreach (SmartBot bot in GameController.GetInstance().listSmartBot) {
							if (bot.playerId == IDPlayerKill) {
								strName = bot.myName;
								sprite = bot.avatarSprite;
								break;
							}
						}
					}
					avatarKill.sprite = sprite;
					avatarDead.sprite = GameController.GetInstance ().localPlayer.avatarSprite;
					// The name is coloured with the killer's team colour, looked up by player id
					// in teams.
					nameKill.text = "<color=#" + ColorUtility.ToHtmlStringRGB (GameController.GetInstance().teams [IDPlayerKill].color) + ">" + strName + "</color>";
					nameDead.text = "<color=#" + ColorUtility.ToHtmlStringRGB (Color.white) + ">" + youText + "</color>";
				}
				if (!GameController.GetInstance ().localPlayer.gameObject.activeSelf) {
					ToggleControls (false);
				}
				// kickObj shows the local player's death; the kill row and its parent are hidden.
				kickObj.SetActive (true);
				killObj.transform.parent.gameObject.SetActive (false);
				killObj.SetActive (false);
				StartCoroutine (IESetDeathText ());
			} else if (GameController.GetInstance ().localPlayer.playerId == IDPlayerKill) { 
				killObj.transform.parent.gameObject.SetActive (true);
				if (IDPlayerDead == -1) {
					avatarDead.sprite = GameSparksManager.Instance.defaultIcon;
					avatarKill.sprite = GameController.GetInstance ().localPlayer.avatarSprite;
					nameDead.text = "<color=#" + ColorUtility.ToHtmlStringRGB (Color.white) + ">BOT</color>";
					nameKill.text = "<color=#" + ColorUtility.ToHtmlStringRGB (Color.white) + ">" + youText + "</color>";
					// A streak title appears only from 2 kills up. The index is tempStrike − 1,
					// clamped to the last entry. Examples: tempStrike 2 gives index 1 (double
					// kill), 8 gives index 7, and 12 also gives index 7 because 12 exceeds the
					// table length of 8.
					if (GameController.GetInstance ().localPlayer.tempStrike < 2) {
						killObj.SetActive (false);
					} else {
						if (GameController.GetInstance ().localPlayer.tempStrike > combostr2.Length) {
							killTxt.text = combostr2 [combostr2.Length - 1];
							audioSource.clip = audioCombostr2 [combostr2.Length - 1];
						} else {
							killTxt.text = combostr2 [GameController.GetInstance ().localPlayer.tempStrike - 1];
							audioSource.clip = audioCombostr2 [GameController.GetInstance ().localPlayer.tempStrike - 1];
						}
						killTxt.gameObject.SetActive (true);
						killObj.SetActive (true);
						audioSource.Play ();
					}
					// Bot kills are counted for the results screen only in this bot-victim case.
					GameController.GetInstance().localPlayer.scoreItem.Botsdestroyed++;
				} else {
					bool found = false;
					string strName = string.Empty;
					Sprite sprite = null;
					foreach (Player player in GameController.GetInstance().usersInRoom.Values) {
						if (player.playerId == IDPlayerDead) {
							strName = player.myName;
							sprite = player.avatarSprite;
							found = true;
							break;
						}
					}
					if (!found) {
						foreach (SmartBot bot in GameController.GetInstance().listSmartBot) {
							if (bot.playerId == IDPlayerDead) {
								strName = bot.myName;
								sprite = bot.avatarSprite;
								found = true;
								break;
							}
						}
					}
					avatarKill.sprite = GameController.GetInstance ().localPlayer.avatarSprite;
					avatarDead.sprite = sprite;
					// The victim's name takes the team colour stored under the victim's id.
					nameDead.text = "<color=#" + ColorUtility.ToHtmlStringRGB (GameController.GetInstance().teams [IDPlayerDead].color) + ">" + strName + "</color>";
					nameKill.text = "<color=#" + ColorUtility.ToHtmlStringRGB (Color.white) + ">" + youText + "</color>";
					if (GameController.GetInstance ().localPlayer.tempStrike < 2) {
						killObj.SetActive (false);
					} else {
						if (GameController.GetInstance ().localPlayer.tempStrike > combostr2.Length) {
							killTxt.text = combostr2 [combostr2.Length - 1];
							audioSource.clip = audioCombostr2 [combostr2.Length - 1];
						} else {
							killTxt.text = combostr2 [GameController.GetInstance ().localPlayer.tempStrike - 1];
							audioSource.clip = audioCombostr2 [GameController.GetInstance ().localPlayer.tempStrike - 1];
						}
						killObj.SetActive (true);
						audioSource.Play ();
					}
				}
				kickObj.SetActive (false);
				StartCoroutine (IESetDeathText ());
			}
		}

		/// <summary>
		/// Time.time until which killNotifyObj stays visible. Update compares against it every
		/// frame.
		/// </summary>
		float timerDeathText;

		/// <summary>
		/// Zeroing the deadline hides the notice on the next Update.
		/// </summary>
		public void SetOnRespawnNow ()
		{
			timerDeathText = 0.0f;
		}

		void Update ()
		{
			if (timerDeathText > Time.time) {
				killNotifyObj.SetActive (true);
			} else {
				killNotifyObj.SetActive (false);
			}
		}

		/// <summary>
		/// Sets the notice deadline four seconds from now.
		/// </summary>
		IEnumerator IESetDeathText ()
		{
			timerDeathText = Time.time + 4.0f;
			yield return null;
		}

		public void SetSpawnDelay (float time)
		{
			// Rounds the remaining seconds up, so 2.3 shows "3" and 0.1 shows "1".
			spawnDelayText.text = Mathf.Ceil (time) + string.Empty;
		}

		/// <summary>
		/// Restores the controls after a respawn and clears the countdown and alert texts.
		/// </summary>
		public void DisableDeath ()
		{
			ToggleControls (true);
			relife.SetActive (false);
			spawnDelayText.text = string.Empty;
			alert_txt.text = string.Empty;
		}

		public void DisableKill ()
		{
			killNotifyObj.SetActive (false);
			relife.SetActive (false);
		}

		/// <summary>
		/// Ignores the team argument and only hides the controls.
		/// </summary>
		public void SetGameOverText (Team team)
		{
			ToggleControls (false);
		}

		/// <summary>
		/// Shows an alert and clears it again after three seconds.
		/// </summary>
		public void SetMsgTxt (string str)
		{
			alert_txt.text = str;
			StartCoroutine (hideTxt ());
		}

		IEnumerator hideTxt ()
		{
			yield return new WaitForSeconds (3.0f);
			alert_txt.text = string.Empty;
		}

		// For Show Flowing txt on UI

		public Text noti_txt;
		float countDown = 0;

		/// <summary>
		/// Photon players plus smart bots; used to pick the reward and rating tables. Any exception
		/// yields 1.
		/// </summary>
		public int playerCount2 {
			get {
				try {
					return PhotonNetwork.playerList.Length + GameController.GetInstance().listSmartBot.Count;
				} catch {
					return 1;
				}
			}
		}

        public Text alert_txt;
        public GameObject notEnoughGem;
        public GameObject panelGameOver;
        public bool canPressOkRestartGame;
        /// <summary>
        /// Keeps the robot reward panel's OK inactive for two seconds after it opens;
        /// PressOkRewardRobo checks this flag.
        /// </summary>
        private IEnumerator IECanPressOkRestartGame()
        {
            canPressOkRestartGame = false;
            yield return new WaitForSeconds(2.0f);
            canPressOkRestartGame = true;
        }

        /// <summary>
        /// Ends the match for the local player. Each mode branch sets the OK button action, stops
        /// bots and player scripts, ranks the player, computes and reports rewards, fills the
        /// GameOver panel, stops recording, hides controls and leaves the room after one second. A
        /// mode other than HOST, RANDOM or TUTORIAL skips every branch, so the reward panel at the
        /// end shows zero experience and coins.
        /// </summary>
        public void ShowGameOver()
		{
			int onTutorial = GameSparksManager.Instance.applicationUser.tutorial;
			string strStrikeKill = LocalizationText.GetText ("strike");
			string strBotKill = LocalizationText.GetText ("botDestroyed");
			string strGalaxyFrag = LocalizationText.GetText ("galaxyStone");
			string strDestroyed = LocalizationText.GetText ("destroy");
			string strDied = LocalizationText.GetText ("beDestroyed");
			PhotonNetworkManager.oldRoom = string.Empty;
			// PhotonNetwork.room must be set. The mode is the text before the first '|' in the
			// room name.
			string[] roomNameParts = PhotonNetwork.room.Name.Split ('|');
			string roomMode = roomNameParts [0];
			AudioManager.GetInstance ().musicSource.Stop ();
			GameController.GetInstance().IsGameOver = true;
			// Boost counters are reset so the next match starts from zero.
			GameSparksManager.Instance.boostSkillNum [0] = 0; // reset số lần boost
			GameSparksManager.Instance.boostSkillNum [1] = 0;
			GameSparksManager.Instance.boostSkillNum [2] = 0;
			GameSparksManager.Instance.boostLVTankNum = 0;
			// Old listeners are removed so that only the one added by the branch below runs when
			// OK is pressed.
			btnOKQuitGame.onClick.RemoveAllListeners ();
			string skinStr = GameSparksManager.Instance.skinUsing.skinID;
			// The skin id is parsed by position. Its first character is a digit indexing
			// mainTankTypes, and its second a letter indexing childTankTypes counted from 'a'.
			// Example: "1a0" selects mainTankTypes[1].childTankTypes[0].
			MainTankType.ChildTankType subType = GameSparksManager.Instance.configGame.mainTankTypes [int.Parse (skinStr [0].ToString ())].childTankTypes [skinStr [1] - 'a'];
			string tankName = subType.tankName;
			string speSkill1 = GameSparksManager.Instance.configGame.skillInfomations [GameController.GetInstance ().btnskill1ID].skillName;
			string speSkill2 = GameSparksManager.Instance.configGame.skillInfomations [GameController.GetInstance ().btnskill2ID].skillName;
			string speSkill3 = GameSparksManager.Instance.configGame.skillInfomations [GameController.GetInstance ().btnskill3ID].skillName;
			Dictionary<string, object> dimension = new Dictionary<string, object>() {
				{ "Tank Use", tankName },
			{ "First Skill" , speSkill1},
			{ "Second Skill", speSkill2},
			{ "Third Skill" , speSkill3 }
			};
			// The tank and skill names are sent as an analytics event before any reward is
			// computed.
			FabricTrackEvent.SendLogEventCustom ("Battle End", dimension, true);

			int rewardExp = 0;
			int rewardCoin = 0;
			int rewardCard = 0;   // Phan thuong la hom quang qua
			int rewardRankID = 0;   // Vi tri xep hang
			#region Single Game Server

			// HOST rooms: score, experience and coins are halved, the rating does not change, and
			// no treasure cards are given.
			if (roomMode == "HOST") {
				btnOKQuitGame.onClick.AddListener (() => {
					GameController.GetInstance().RestartGame();

				});

				// Stops all bot and player behaviour so nothing moves or scores behind the results
				// screen.
				BotController.instant.gameObject.SetActive (false);
				foreach (SmartBot sm in GameController.GetInstance().listSmartBot) {
					sm.enabled = false;
					sm.gameObject.SetActive (false);
				}
				foreach (Transform child in GameController.GetInstance().playerManager) {
					child.gameObject.GetComponent<Player> ().enabled = false;
				}
				// rank is zero-based, so the screen shows rank + 1.
				byte rank = GameController.GetInstance().ScoreMG.GetRank (GameController.GetInstance().localPlayer.playerId);
				GameSparksManager.Instance.lastBattlePosition = rank;
				rewardRankID = rank;
				GameOver go = gameOverMenu.GetComponent<GameOver> ();    
				go.fightrank.text = (rank + 1).ToString ();
				go.SetRankSpr (rank);
				if (GameController.GetInstance ().localPlayer.tempStrike > GameController.GetInstance ().localPlayer.scoreItem.Strike) {
					GameController.GetInstance ().localPlayer.scoreItem.Strike = GameController.GetInstance ().localPlayer.tempStrike;
				}
				int noDeathBonus = GameController.GetInstance ().localPlayer.scoreItem.Bedestroyed > 0 ? 0 : 200;
				// Score is the no-death bonus of 200, plus the streak bonus, plus 250 per galaxy
				// stone, 35 per bot and 80 per kill, halved here. Example: no deaths, streak 3, 1
				// stone, 2 bots and 4 kills give (200 + 169 + 250 + 70 + 320) / 2 = 504.
				int matchScore = (noDeathBonus + bonusScore (GameController.GetInstance ().localPlayer.scoreItem.Strike) + GameController.GetInstance ().localPlayer.scoreItem.GalaxyStone * 250 + GameController.GetInstance ().localPlayer.scoreItem.Botsdestroyed * 35 + GameController.GetInstance ().localPlayer.scoreItem.Destroyed * 80) / 2;
				int playerCount = playerCount2;
				int eloChange = 0; go.curElo.text = eloChange.ToString ();
				// Experience is score / 100 / 2 with integer division, plus a vip bonus of vip ×
				// 20 percent of that, rounded up. Example: 504 gives 2, and vip 1 adds ceil(0.4) =
				// 1, for 3 in total.
				int expGained = (matchScore) / 100 / 2;
				expGained += Mathf.CeilToInt (expGained * GameSparksManager.Instance.applicationUser.vip * 1f * 20f / 100f);
				rewardExp = expGained;
				GameSparksManager.Instance.ChangeEXP (expGained, 2);
				go.exp.text = expGained.ToString ();

				// Coins come from the rank table for the player count, halved, plus the same vip
				// bonus. Example: 5 players and rank 1 give 20 / 2 = 10, and vip 1 adds 2, for 12.
				int coinGained = GetCoin (rank, playerCount) / 2;
				coinGained += Mathf.CeilToInt (coinGained * GameSparksManager.Instance.applicationUser.vip * 1f * 20f / 100f);
				rewardCoin = coinGained;
				// Coin totals above 2000 call BannedPlayer with the amount in its message before
				// the coins are applied.
				if (coinGained > 2000)
					GameSparksManager.Instance.BannedPlayer ("BANNED CODE[U726]" + coinGained + "???",5592000);
				GameSparksManager.Instance.ChangeCoin (coinGained, 2);
				go.coin.text = coinGained.ToString ();
				go.score.text = matchScore.ToString ();
				gameOverText.gameObject.SetActive (false);
				gameOverMenu.SetActive (true);
				go.stone_txt.text = strGalaxyFrag + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.GalaxyStone.ToString () + "</color> ";
				go.destroyed_txt.text = strDestroyed + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.Destroyed.ToString () + "</color> ";
				go.beDestroy_txt.text = strDied + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.Bedestroyed.ToString () + "</color> ";
				if (GameController.GetInstance ().localPlayer.scoreItem.Strike > 1) {
					if (GameController.GetInstance ().localPlayer.scoreItem.Strike > combostr2.Length - 1) {
						go.strike_txt.text = strStrikeKill + ": <color=#aed7f1>" + combostr2 [combostr2.Length - 1] + "</color> ";
					} else {
						go.strike_txt.text = strStrikeKill + ": <color=#aed7f1>" + combostr2 [GameController.GetInstance ().localPlayer.scoreItem.Strike - 1] + "</color> ";
					}
				} else {
					go.strike_txt.text = strStrikeKill + ": <color=#aed7f1>" + LocalizationText.GetText ("none") + "</color> ";
				}

				go.bot_destroyed_txt.text = strBotKill + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.Botsdestroyed.ToString () + "</color> ";
				// Each stat line's first child shows the points that stat contributed, before
				// halving.
				go.beDestroy_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + noDeathBonus + ")";
				go.strike_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + bonusScore (GameController.GetInstance ().localPlayer.scoreItem.Strike) + ")";
				go.stone_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + GameController.GetInstance ().localPlayer.scoreItem.GalaxyStone * 250 + ")";
				go.destroyed_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + GameController.GetInstance ().localPlayer.scoreItem.Destroyed * 80 + ")";

				go.bot_destroyed_txt.text = strBotKill + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.Botsdestroyed.ToString () + "</color> ";
				go.bot_destroyed_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + GameController.GetInstance ().localPlayer.scoreItem.Botsdestroyed * 35 + ")";
				go.treasurecard_txt.text = "0";
				UnityEveryplayManager.StopRecord ();
				ToggleControls (false);
				StartCoroutine (IELeaveRoom (1.0f));
			} else if (roomMode == "RANDOM") {
				// A super-robot player gets a fixed extra 5 experience and 100 coins. For this
				// player, OK opens the robot panel instead of restarting, and PressOkRewardRobo
				// restarts once two seconds have passed.
				if (GameController.GetInstance().localPlayer.isSuperRobo)
                {
                    btnOKQuitGame.onClick.AddListener(() => 
                    {
                        StartCoroutine(IECanPressOkRestartGame());
                        panelTankRobotOnEndGame.gameObject.SetActive(true);
                        panelGameOver.gameObject.SetActive(false);
                    });
                    GameSparksManager.Instance.ChangeEXP(5, 2);
                    GameSparksManager.Instance.ChangeCoin(100, 2);
                }
                else
                {
                    btnOKQuitGame.onClick.AddListener(() => {
                        GameController.GetInstance().RestartGame();
                    });
                }


				BotController.instant.gameObject.SetActive (false);
				foreach (SmartBot sm in GameController.GetInstance().listSmartBot) {
					sm.enabled = false;
					sm.gameObject.SetActive (false);
				}
				foreach (Transform child in GameController.GetInstance().playerManager) {
					child.gameObject.GetComponent<Player> ().enabled = false;
				}
				byte rank = GameController.GetInstance().ScoreMG.GetRank (GameController.GetInstance().localPlayer.playerId);
				GameSparksManager.Instance.lastBattlePosition = rank;
				rewardRankID = rank;
				// totalTop1 moves by rank: +2 for first, +1 for second, no change for third, −1
				// for fourth, −2 for fifth and −3 below that.
				if (rank == 0) {
					GameSparksManager.totalTop1 += 2;
				} else if (rank == 1) {
					GameSparksManager.totalTop1++;
				} else if (rank == 3) {
					GameSparksManager.totalTop1--;
				} else if (rank == 4) {
					GameSparksManager.totalTop1 -= 2;
				} else if (rank > 4) {
					GameSparksManager.totalTop1 -= 3;
				}

				GameOver go = gameOverMenu.GetComponent<GameOver> ();    // show gameover 
				go.fightrank.text = (rank + 1).ToString ();
				go.SetRankSpr (rank);
				if (GameController.GetInstance ().localPlayer.tempStrike > GameController.GetInstance ().localPlayer.scoreItem.Strike) {
					GameController.GetInstance ().localPlayer.scoreItem.Strike = GameController.GetInstance ().localPlayer.tempStrike;
				}
				int noDeathBonus = GameController.GetInstance ().localPlayer.scoreItem.Bedestroyed > 0 ? 0 : 200;
				int matchScore = noDeathBonus + bonusScore (GameController.GetInstance ().localPlayer.scoreItem.Strike) + GameController.GetInstance ().localPlayer.scoreItem.GalaxyStone * 250 + GameController.GetInstance ().localPlayer.scoreItem.Botsdestroyed * 35 + GameController.GetInstance ().localPlayer.scoreItem.Destroyed * 80;
				int playerCount = playerCount2;
				// Rating change from the table for the player count. Example: 5 players and rank 3
				// give −20. Counts outside 2 to 9 give 0.
				int eloChange = GetElo (rank, playerCount);

				// A rating gain above 100 calls BannedPlayer before the change is applied.
				if (eloChange > 100)
					GameSparksManager.Instance.BannedPlayer ("BANNED CODE[U859]" + eloChange + "???",5592000);
				
				go.curElo.text = eloChange.ToString ();
				GameSparksManager.Instance.ChangeScore (eloChange, 2);
                // Same formula as in HOST but without halving. Example: a score of 1009 gives 10,
                // and vip 1 adds 10 × 1 × 20 / 100 = 2.
                int expGained = matchScore / 100;
                expGained += Mathf.CeilToInt(expGained * GameSparksManager.Instance.applicationUser.vip * 20 / 100);
                rewardExp = expGained;
				GameSparksManager.Instance.ChangeEXP (expGained, 2);
				go.exp.text = expGained.ToString ();

				int coinGained = GetCoin (rank, playerCount);
                coinGained += Mathf.CeilToInt(coinGained * GameSparksManager.Instance.applicationUser.vip * 20 / 100);
                rewardCoin = coinGained;
				GameSparksManager.Instance.ChangeCoin (coinGained, 2);
				// lastScore grows by half the player count minus the rank; see GetEloInThisMatch.
				GameSparksManager.Instance.lastScore += GetEloInThisMatch (playerCount, rank);
				go.coin.text = coinGained.ToString ();
				go.score.text = matchScore.ToString ();
				gameOverText.gameObject.SetActive (false);
				gameOverMenu.SetActive (true);
				// The first argument reports a win only for rank 0.
				GameSparksManager.Instance.ChangeBattle (rank == 0, GameController.GetInstance().localPlayer.scoreItem.GalaxyStone, GameController.GetInstance().localPlayer.scoreItem.Destroyed, 2);
				if (GameController.GetInstance ().localPlayer.scoreItem.Strike > GameSparksManager.Instance.applicationUser.beststreak) {
					GameSparksManager.Instance.ChangeBestStreak (GameController.GetInstance ().localPlayer.scoreItem.Strike, 2);

				}
				GameSparksManager.Instance.SendAchieInfo (GameController.GetInstance ().localPlayer.scoreItem.Destroyed, coinGained, GameController.GetInstance().localPlayer.scoreItem.GalaxyStone, rank == 0 ? 1 : 0, GameController.aliveMin, 2);
				go.stone_txt.text = strGalaxyFrag + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.GalaxyStone.ToString () + "</color> ";
				go.destroyed_txt.text = strDestroyed + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.Destroyed.ToString () + "</color> ";
				go.beDestroy_txt.text = strDied + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.Bedestroyed.ToString () + "</color> ";
				if (GameController.GetInstance ().localPlayer.scoreItem.Strike > 1) {
					if (GameController.GetInstance ().localPlayer.scoreItem.Strike > combostr2.Length - 1) {
						go.strike_txt.text = strStrikeKill + ": <color=#aed7f1>" + combostr2 [combostr2.Length - 1] + "</color> ";
					} else {
						go.strike_txt.text = strStrikeKill + ": <color=#aed7f1>" + combostr2 [GameController.GetInstance ().localPlayer.scoreItem.Strike - 1] + "</color> ";
					}
				} else {
					go.strike_txt.text = strStrikeKill + ": <color=#aed7f1>" + LocalizationText.GetText ("none") + "</color> ";
				}

				go.bot_destroyed_txt.text = strBotKill + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.Botsdestroyed.ToString () + "</color> ";
				go.beDestroy_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + noDeathBonus + ")";
				go.strike_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + bonusScore (GameController.GetInstance ().localPlayer.scoreItem.Strike) + ")";
				go.stone_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + GameController.GetInstance ().localPlayer.scoreItem.GalaxyStone * 250 + ")";
				go.destroyed_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + GameController.GetInstance ().localPlayer.scoreItem.Destroyed * 80 + ")";

				go.bot_destroyed_txt.text = strBotKill + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.Botsdestroyed.ToString () + "</color> ";
				go.bot_destroyed_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + GameController.GetInstance ().localPlayer.scoreItem.Botsdestroyed * 35 + ")";
				// Treasure cards start from giftSceneCount, with one more if BattleRewardWithVip
				// counts the rank as top for this player count.
				int treasureCards = GameSparksManager.Instance.giftSceneCount;
				if (BattleRewardWithVip.instance.IsPlayerInTop (rank, playerCount2)) {
					treasureCards++;
				}
				go.treasurecard_txt.text = treasureCards.ToString ();
				rewardCard = treasureCards;
				GameSparksManager.Instance.ChangeBoxCard (treasureCards, 2);
				// Gems and energy picked up during the match are credited only in this branch.
				AddDropItemCollected ();
				UnityEveryplayManager.StopRecord ();
				ToggleControls (false);
				StartCoroutine (IELeaveRoom (1.0f));
			} else if (roomMode == "TUTORIAL") {
				btnOKQuitGame.onClick.AddListener (() => {
					GameController.GetInstance().RestartGame();
				});
				// Skin "1a0" is also marked as not owned. Both "1a0" and "0a0" reset the try count
				// and level, and put the player back on skin 0 of child type 0 of main type 0.
				if(skinStr == "1a0"){
					subType.isMine = false;
					subType.tryCount = 0;
					subType.Level = 1;
					GameSparksManager.Instance.skinUsing = GameSparksManager.Instance.configGame.mainTankTypes [0].childTankTypes [0].tankSkins [0];
				}else if(skinStr == "0a0"){
					subType.tryCount = 0;
					subType.Level = 1;
					GameSparksManager.Instance.skinUsing = GameSparksManager.Instance.configGame.mainTankTypes [0].childTankTypes [0].tankSkins [0];
				}
				foreach(Transform btn in GameController.GetInstance().firstButtonNotify){
					btn.gameObject.SetActive (false);
				}
				BotController.instant.gameObject.SetActive (false);
				PhotonNetworkManager.oldRoom = string.Empty;
				foreach (SmartBot sm in GameController.GetInstance().listSmartBot) {
					sm.enabled = false;
					sm.gameObject.SetActive (false);
				}
				foreach (Transform child in GameController.GetInstance().playerManager) {
					child.gameObject.GetComponent<Player> ().enabled = false;
				}
				byte rank = GameController.GetInstance().ScoreMG.GetRank (GameController.GetInstance().localPlayer.playerId);
				GameSparksManager.Instance.lastBattlePosition = rank;
				rewardRankID = rank;
				GameOver go = gameOverMenu.GetComponent<GameOver> ();    // show gameover 
				go.fightrank.text = (rank + 1).ToString ();
				go.SetRankSpr (rank);
				if (GameController.GetInstance ().localPlayer.tempStrike > GameController.GetInstance ().localPlayer.scoreItem.Strike) {
					GameController.GetInstance ().localPlayer.scoreItem.Strike = GameController.GetInstance ().localPlayer.tempStrike;
				}
				int noDeathBonus = GameController.GetInstance ().localPlayer.scoreItem.Bedestroyed > 0 ? 0 : 200;
				int matchScore = noDeathBonus + bonusScore (GameController.GetInstance ().localPlayer.scoreItem.Strike) + GameController.GetInstance ().localPlayer.scoreItem.GalaxyStone * 250 + GameController.GetInstance ().localPlayer.scoreItem.Botsdestroyed * 35 + GameController.GetInstance ().localPlayer.scoreItem.Destroyed * 80;
				int playerCount = playerCount2;
				int eloChange = GetElo (rank, playerCount);

				go.curElo.text = eloChange.ToString ();
				GameSparksManager.Instance.ChangeScore (eloChange, 2);
				int expGained = matchScore / 100;
				expGained += Mathf.CeilToInt (expGained * GameSparksManager.Instance.applicationUser.vip * 20 / 100);
				rewardExp = expGained;
				go.exp.text = expGained.ToString ();

				int coinGained = GetCoin (rank, playerCount);
				coinGained += Mathf.CeilToInt (coinGained * GameSparksManager.Instance.applicationUser.vip * 20 / 100);
				rewardCoin = coinGained;
				go.coin.text = coinGained.ToString ();
				go.score.text = matchScore.ToString ();
				gameOverText.gameObject.SetActive (false);
				gameOverMenu.SetActive (true);
				GameSparksManager.Instance.ChangeBattle (rank == 0, GameController.GetInstance().localPlayer.scoreItem.GalaxyStone, GameController.GetInstance().localPlayer.scoreItem.Destroyed, 2);
				if (GameController.GetInstance ().localPlayer.scoreItem.Strike > GameSparksManager.Instance.applicationUser.beststreak) {
					GameSparksManager.Instance.ChangeBestStreak (GameController.GetInstance ().localPlayer.scoreItem.Strike, 2);

				}
				GameSparksManager.Instance.SendAchieInfo (GameController.GetInstance ().localPlayer.scoreItem.Destroyed, coinGained, GameController.GetInstance().localPlayer.scoreItem.GalaxyStone, rank == 0 ? 1 : 0, GameController.aliveMin, 2);
				go.stone_txt.text = strGalaxyFrag + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.GalaxyStone.ToString () + "</color> ";
				go.destroyed_txt.text = strDestroyed + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.Destroyed.ToString () + "</color> ";
				go.beDestroy_txt.text = strDied + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.Bedestroyed.ToString () + "</color> ";
				if (GameController.GetInstance ().localPlayer.scoreItem.Strike > 1) {
					if (GameController.GetInstance ().localPlayer.scoreItem.Strike > combostr2.Length - 1) {
						go.strike_txt.text = strStrikeKill + ": <color=#aed7f1>" + combostr2 [combostr2.Length - 1] + "</color> ";
					} else {
						go.strike_txt.text = strStrikeKill + ": <color=#aed7f1>" + combostr2 [GameController.GetInstance ().localPlayer.scoreItem.Strike - 1] + "</color> ";
					}
				} else {
					go.strike_txt.text = strStrikeKill + ": <color=#aed7f1>" + LocalizationText.GetText ("none") + "</color> ";
				}

				go.bot_destroyed_txt.text = strBotKill + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.Botsdestroyed.ToString () + "</color> ";
				go.beDestroy_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + noDeathBonus + ")";
				go.strike_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + bonusScore (GameController.GetInstance ().localPlayer.scoreItem.Strike) + ")";
				go.stone_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + GameController.GetInstance ().localPlayer.scoreItem.GalaxyStone * 250 + ")";
				go.destroyed_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + GameController.GetInstance ().localPlayer.scoreItem.Destroyed * 80 + ")";

				go.bot_destroyed_txt.text = strBotKill + ": <color=#aed7f1>" + GameController.GetInstance ().localPlayer.scoreItem.Botsdestroyed.ToString () + "</color> ";
				go.bot_destroyed_txt.transform.GetChild (0).GetComponent<Text>().text = "(" + GameController.GetInstance ().localPlayer.scoreItem.Botsdestroyed * 35 + ")";
				int treasureCards = GameSparksManager.Instance.giftSceneCount;
				if (BattleRewardWithVip.instance.IsPlayerInTop (rank, playerCount2)) {
					treasureCards++;
				}
				go.treasurecard_txt.text = treasureCards.ToString ();
				rewardCard = treasureCards;
				GameSparksManager.Instance.ChangeBoxCard (treasureCards, 2);
				UnityEveryplayManager.StopRecord ();
				ToggleControls (false);
				StartCoroutine (IELeaveRoom (1.0f));
				// Tutorial step 0 only advances the tutorial. Step 1 also charges the trial price
				// of the used tank in coins.
				if (onTutorial == 0) {
					GameSparksManager.Instance.ChangeTutorial ();
				} else if (onTutorial == 1) {
					GameSparksManager.Instance.ChangeCoin (-subType.tryPricing, 2);
					GameSparksManager.Instance.ChangeTutorial ();

				}
				StartCoroutine (IELeaveRoom (1.0f));
			}

			#endregion
			// In every mode, a random reward box is drawn from the rank and player count.
			int rewardBoxId = BattleRewardWithVip.instance.GetRandomBoxReward (rewardRankID, playerCount2);
			int curGift = rewardCard;
			// Vip players get 2 more gift cards and a box one step higher, capped at 3, with box 6
			// wrapping to 0. Examples: 2 becomes 3, 3 stays 3 and 6 becomes 0.
			if (GameSparksManager.Instance.applicationUser.vip>0) {
				curGift += 2;
				if(rewardBoxId == 6){
					rewardBoxId = -1;
				}
				rewardBoxId++;
				if (rewardBoxId > 3) {
					rewardBoxId = 3;
				}
			}
			// At tutorial step 1, as read at the start before ChangeTutorial, box id 2 is shown
			// and granted instead of the drawn box.
			if (onTutorial == 1) {
				BattleRewardWithVip.instance.GetPayerRankSymbol ();
				BattleRewardWithVip.instance.ShowRewardPanel (rewardExp, rewardCoin, curGift, 2);
				GameSparksManager.Instance.AddBoxBattle (2, 2);
			} else {
				BattleRewardWithVip.instance.GetPayerRankSymbol ();
				BattleRewardWithVip.instance.ShowRewardPanel (rewardExp, rewardCoin, curGift, rewardBoxId);
				GameSparksManager.Instance.AddBoxBattle (rewardBoxId, 2);
			}
		}

		/// <summary>
		/// Half the player count (integer division) minus the rank. Example: 8 players at rank 2
		/// give 2, and at rank 6 give −2.
		/// </summary>
		public int GetEloInThisMatch (int playerCount, int rank)
		{
			return playerCount / 2 - rank;
		}

		/// <summary>
		/// After the delay, clears pooled objects and the match collections held by GameController,
		/// then leaves the Photon room if still in one. Code that reads those collections
		/// afterwards finds them empty.
		/// </summary>
		IEnumerator IELeaveRoom (float timer)
		{
			yield return new WaitForSeconds (timer);

			PoolManager.DestroyAllInactive (true);
			PoolManager.DestroyAllPools ();
			GameController.GetInstance().ScoreMG.scoreIndex.Clear ();
			GameController.GetInstance().usersInRoom.Clear ();
			GameController.GetInstance().listBullet.Clear ();
			GameController.GetInstance().listCadaver.Clear ();
			GameController.GetInstance().listSmartBot.Clear ();
			if (PhotonNetwork.inRoom) {
				PhotonNetworkManager.oldRoom = string.Empty;
				PhotonNetwork.LeaveRoom ();
			}
		}

		/// <summary>
		/// Streak titles, indexed by strike − 1. The array is static, so all instances share it and
		/// SetKillStreak overwrites it. Its length of 8 sets the clamp used for titles, sounds and
		/// bonusScore.
		/// </summary>
		public static string[] combostr2 = new string[]{ "", "DOUBLE KILL", "TRIPPLE KILL", "QUAD KILL", "SUPER KILL", "MEGA KILL", "ULTRA KILL", "MONSTER KILL" };
		/// <summary>
		/// Streak bonus points read by bonusScore.
		/// </summary>
		int[] bonusArr = new int[]{ 0, 130, 169, 220, 286, 371, 483, 627, 816, 1060 };
		/// <summary>
		/// coinArrN holds coins by zero-based rank for N players. Each has exactly N entries, so a
		/// rank of N or more throws.
		/// </summary>
		static int[] coinArr1 = new int[]{ 20 };
		static int[] coinArr2 = new int[]{ 32, 8 };
		static int[] coinArr3 = new int[]{ 42, 15, 3 };
		static int[] coinArr4 = new int[]{ 48, 16, 12, 4 };
		static int[] coinArr5 = new int[]{ 50, 20, 15, 10, 5 };
		static int[] coinArr6 = new int[]{ 60, 24, 18, 11, 5, 2 };
		static int[] coinArr7 = new int[]{ 70, 27, 20, 11, 6, 4, 3 };
		static int[] coinArr8 = new int[]{ 75, 29, 24, 19, 13, 6, 5, 3 };
		/// <summary>
		/// eloArrN holds the rating change by rank for N players, with the same layout.
		/// </summary>
		static int[] eloArr2 = new int[]{ 20, -20 };
		static int[] eloArr3 = new int[]{ 30, 0, -30 };
		static int[] eloArr4 = new int[]{ 30, 10, -10, -30 };
		static int[] eloArr5 = new int[]{ 30, 20, 0, -20, -30 };
		static int[] eloArr6 = new int[]{ 30, 20, 10, -10, -20, -30 };
		static int[] eloArr7 = new int[]{ 40, 20, 10, 0, -10, -20, -40 };
		static int[] eloArr8 = new int[]{ 40, 20, 10, 0, -10, -20, -40, -50 };
		static int[] eloArr9 = new int[]{ 40, 20, 10, 0, -10, -20, -40, -50, -60 };

		/// <summary>
		/// Picks the coin table for pNum players. One player always gets 20 whatever the rank;
		/// counts above 8 or below 1 get 0.
		/// </summary>
		int GetCoin (int rankID, int pNum)
		{
			Debug.Log (rankID + "   " + pNum);
			switch (pNum) {
			case 1:
				return coinArr1 [0];
			case 2:
				return coinArr2 [rankID];
			case 3:
				return coinArr3 [rankID];
			case 4:
				return coinArr4 [rankID];
			case 5:
				return coinArr5 [rankID];
			case 6:
				return coinArr6 [rankID];
			case 7:
				return coinArr7 [rankID];
			case 8:
				return coinArr8 [rankID];
			default:
				return 0;
			}
		}

		/// <summary>
		/// Picks the rating table for 2 to 9 players; any other count returns 0.
		/// </summary>
		public static int GetElo (int rankID, int pNum)
		{
			if (pNum == 2) {
				return eloArr2 [rankID];
			}
			if (pNum == 3) {
				return eloArr3 [rankID];
			}
			if (pNum == 4) {
				return eloArr4 [rankID];
			}
			if (pNum == 5) {
				return eloArr5 [rankID];
			}
			if (pNum == 6) {
				return eloArr6 [rankID];
			}
			if (pNum == 7) {
				return eloArr7 [rankID];
			}
			if (pNum == 8) {
				return eloArr8 [rankID];
			}
			if (pNum == 9) {
				return eloArr9 [rankID];
			}
			return 0;
		}

		/// <summary>
		/// Streak bonus: 0 for a streak of 0 or 1, bonusArr[combo − 1] up to 7, and bonusArr[7] =
		/// 627 above 7. Examples: 2 gives 130, 3 gives 169 and 10 gives 627.
		/// </summary>
		int bonusScore (int combo)
		{
			if (combo > combostr2.Length - 1) {
				return bonusArr [combostr2.Length - 1];
			}
			if (combo == 0 || combo == 1) {
				return 0;
			}
			return bonusArr [combo - 1];
		}

		public void Share ()
		{
			UnityEveryplayManager.Share ();
		}

		/// <summary>
		/// Leaves the match from the exit dialog. Shows the loading panel at 0%, marks the game as
		/// over, clears the remembered and created room names, leaves the room after one second and
		/// restarts once the room is left.
		/// </summary>
		public void Quit ()
		{
			loading_panel_obj.SetActive (true);
			string strLoading = LocalizationText.GetText ("loading...");
			Text txt = loadProcress.transform.GetChild (0).GetComponent<Text> ();
			loadProcress.fillAmount = 0;
			txt.text = strLoading + string.Empty + 0 + "%";    
			GameController.GetInstance ().IsGameOver = true;
			PhotonNetworkManager.oldRoom = string.Empty;
			PhotonNetworkManager.myRoomCreate = string.Empty;
			StartCoroutine (IELeaveRoom (1.0f));
			StartCoroutine (IERestartGame (2.0f));
		}

		/// <summary>
		/// Takes 30 rating points, but only from tutorial step 4 on.
		/// </summary>
		public void SubScore ()
		{
			if (GameSparksManager.Instance.applicationUser.tutorial < 4)
				return;
			GameSparksManager.Instance.ChangeScore (-30, 2);
		}

		/// <summary>
		/// Checks every frame until Photon reports that the room has been left, then restarts.
		/// </summary>
		IEnumerator IERestartGame (float timer)
		{
			while (PhotonNetwork.inRoom) {
				yield return null;
			}
			GameController.GetInstance().RestartGame ();
		}

		public void ShowDiaLog ()
		{
			dialogExit.SetActive (true);
		}

		/// <summary>
		/// Sets the static GameController.isPressBtn before closing the dialog.
		/// </summary>
		public void CloseDiaLog ()
		{
			GameController.isPressBtn = true;
			dialogExit.SetActive (false);
		}

        public void NotEnoughGem()
        {
            notEnoughGem.SetActive(true);
        }
        /// <summary>
        /// Credits gems and energy collected in the match. In host rooms it only logs and returns.
        /// </summary>
        public void AddDropItemCollected ()
		{
			if(GameController.GetInstance().isHostRoom) { // neu la phong ngatc thi ko co the nao ddof xuong, tra ve 0
				UnityEngine.Debug.Log("skip check add coin.");
				return;
			}
			// Add Gem
			GameSparksManager.Instance.ChangeGem (GameController.GetInstance ().totalGemObtained, 2);
			// Add Enegy
			if(GameSparksManager.Instance.applicationUser.vip == 0){
				// Adds energy one unit per call, and only for non-vip players.
				for (int i = 0; i < GameController.GetInstance().totalEnegyObtained; i++) {
					GameSparksManager.Instance.AddEnergy (2);
				}
			}
		}
        /// <summary>
        /// Restarts only after the two-second lock from IECanPressOkRestartGame has passed.
        /// </summary>
        public void PressOkRewardRobo()
        {
            if(canPressOkRestartGame)
                GameController.GetInstance().RestartGame();
        }
    }
}
