/*
 * Holds the per-level VIP tables and updates the VIP time-left label every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace TankIO {
    public class VipManager : MonoBehaviour
    {
		public int[] boxBonusArr;
		public int[] EXPBonusArr;
		public int[] coinBonusArr;
		public float[]prizeArr;

		public Text vipName_txt;
		public Text timeLeft_txt;

		void OnDisable()
		{
		}

		void Update (){
			// A negative expiry time is shown as "forever".
			if (GameSparksManager.Instance.applicationUser.vipExpired < 0) {
				timeLeft_txt.text = LocalizationText.GetText("forever");
			}
			else
			{
				// Remaining milliseconds: 90061000 is shown as "01D 01H 01M 01S".
				double remainTime = GameSparksManager.Instance.applicationUser.vipExpired - GameSparksManager.Instance.currentMilitime;
				System.TimeSpan t = System.TimeSpan.FromMilliseconds(remainTime);

				var timeLeftStr = LocalizationText.GetText("timeLeft");
				timeLeft_txt.text = string.Format(timeLeftStr + ": {0:00}D {1:00}H {2:00}M {3:00}S",
					(int)t.TotalDays,
					t.Hours,
					t.Minutes,
					t.Seconds);
			}

		}
	}
}
