/*
 * Provides static wrappers over Fabric Answers event logging. Purchase events, and custom events
 * when asked, are enriched with a snapshot of the player's profile read from GameSparksManager.
 * Millisecond timestamps are turned into date strings counted from 1970-01-01.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public static class FabricTrackEvent {
    
	/// <summary>
	/// Sends the log event buy/ buy with GEMS.
	/// </summary>
	public static void SendLogEventPurchase(
		string itemName, decimal itemPrice, string itemCurrency, Dictionary<string, object> customInfo = null) {
		
		// Caller keys are added after the profile keys. Dictionary.Add throws on a duplicate, so
		// custom keys must differ from those built by GetCustomInfo.
		Dictionary<string, object> info = GetCustomInfo ();
		if (customInfo != null) {
			foreach (KeyValuePair<string, object> pair in customInfo) {
				info.Add (pair.Key, pair.Value);
			}
		}
		Fabric.Answers.Answers.LogPurchase (itemPrice, itemCurrency, true, itemName, null, null, info);
	}
	/// <summary>
	/// Sends a custom log event.
	/// </summary>
	public static void SendLogEventCustom(string eventName, Dictionary<string, object> customInfoDic = null,bool isAddCustomInfo = false) {

		// Profile keys are added directly into the caller's dictionary, so that dictionary is
		// changed. A key already present there makes Add throw.
		if(isAddCustomInfo) {
			if (customInfoDic == null) {
				customInfoDic = new Dictionary<string, object> ();
			}
			Dictionary<string, object> info = GetCustomInfo ();
			foreach (KeyValuePair<string, object> pair in info) {
				customInfoDic.Add (pair.Key, pair.Value);
			}
		}
		// When the flag is false, the dictionary is passed on exactly as given, possibly null.
		Fabric.Answers.Answers.LogCustom (eventName, customInfoDic);
	}
	public static void SendLogEventInvite(string eventName, Dictionary<string, object> customInfo = null) {
		Fabric.Answers.Answers.LogInvite (eventName, customInfo);
	}
	public static void SendLogEventShare(string eventName, string eventContent = ""){
		Fabric.Answers.Answers.LogShare (eventName, eventContent, null, null, null);
	}
	public static void SendLogLogin(string eventName, Dictionary<string, object> customInfoDic) {
		Fabric.Answers.Answers.LogLogin (eventName, true, customInfoDic);
	}
	public static void SendLogLevelStart(string level) {
		Fabric.Answers.Answers.LogLevelStart (level, null);
	}

	/* PRIVATE FUNTION */
	private static string GetDayFromMilisecond(double milisecond){
		// Adds milliseconds to 1970-01-01. For example, 86,400,000 gives 1970-01-02. The string
		// format follows the current culture.
		return new DateTime (1970, 1, 1).AddMilliseconds (milisecond).ToString ();
	}
	private static Dictionary<string, object> GetCustomInfo() {
		TankIO.ApplicationUser scriptApplicationUser = TankIO.GameSparksManager.Instance.applicationUser;
		string dayBuyItem = GetDayFromMilisecond(TankIO.GameSparksManager.Instance.currentMilitime);
		string dayCreateAccount = GetDayFromMilisecond(scriptApplicationUser.creationDate);
		// These are values read at call time; later changes to the player object are not reflected
		// in an event already sent.
		Dictionary<string, object> info = new Dictionary<string, object> {{ "Battle number", scriptApplicationUser.battle },
			{ "Trophies", scriptApplicationUser.Score},
			{ "Day create account", dayCreateAccount},
			{ "Day buy item", dayBuyItem},
			{ "Arena", scriptApplicationUser.yourArena},
			{ "Coin", scriptApplicationUser.coin},
			{ "Gem", scriptApplicationUser.gem},
			{ "Energy", scriptApplicationUser.energy},
			{ "Tank card", scriptApplicationUser.skinCard},
			{ "Skill card", scriptApplicationUser.skillCard},
			{ "Level", scriptApplicationUser.Level},
			{ "Vip", scriptApplicationUser.vip},
		};
		return info;
	}
}
