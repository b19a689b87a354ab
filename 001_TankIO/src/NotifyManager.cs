/*
 * Shows popup notifications and bonus effects, and hides each one again with a coroutine after a
 * fixed delay. ActiveNotify and ShowBonus both pass through HideLater, which keeps one pending
 * hide per object in the hiding map. Showing an item again therefore restarts its timer instead of
 * letting an older timer close it early. Start publishes the component through the static field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotifyManager : MonoBehaviour {

	public Transform[] notifyItem;

	public Transform parent;
	public Transform grandParent;

	public static NotifyManager instant;

	public GameObject[] bonusEffList_obj;
	// Use this for initialization

	float activetime = 16f;
	Dictionary<GameObject, IEnumerator> hiding = new Dictionary<GameObject, IEnumerator>();
	void Start () {
		instant = this;
	}

	public void ActiveNotify (int notifyID, int exptype = -1){
		// Slot 4 with a positive exptype shows slot 8 instead. ActiveNotify(4, 1) uses
		// notifyItem[8], while ActiveNotify(4) keeps slot 4 because exptype defaults to -1.
		if (notifyID == 4) {
			if (exptype > 0) {
				notifyID = 8;
			}
			notifyItem [notifyID].gameObject.SetActive (false);
		}
		// Toggling the item off and then on restarts its enable-time behaviour. Attaching it to
		// parent again puts it last among that parent's children.
		notifyItem [notifyID].SetParent (grandParent);
		notifyItem [notifyID].gameObject.SetActive (false);
		notifyItem [notifyID].gameObject.SetActive (true);
		notifyItem[notifyID].SetParent(parent);
		HideLater(notifyItem [notifyID].gameObject, DelayDisable(notifyItem [notifyID].gameObject, activetime));
	}

	IEnumerator DelayDisable(GameObject notify, float timeDelay)
	{
		yield return new WaitForSeconds(timeDelay);
		// The first child must carry an Animator with a "Close" trigger. The half-second wait lets
		// that animation play before the object is deactivated.
		notify.gameObject.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("Close");
		yield return new WaitForSeconds (0.5f);
		notify.SetActive(false);
	}

	public void ShowBonus(int type)
	{
		HideLater(bonusEffList_obj [type], showBonusIE(type, 3));
	}

	// A newer showing of the same object replaces the earlier one's wait to hide it.
	void HideLater(GameObject obj, IEnumerator routine)
	{
		if (hiding.ContainsKey(obj)) {
			StopCoroutine(hiding [obj]);
		}
		hiding [obj] = routine;
		StartCoroutine(routine);
	}

	IEnumerator showBonusIE(int type, float timeDelay)
	{
		// Turning an already-visible effect off first makes it restart rather than continue.
		if (bonusEffList_obj [type].activeSelf) {
			bonusEffList_obj [type].SetActive (false);
		}
		bonusEffList_obj[type].SetActive(true);
		yield return new WaitForSeconds (timeDelay);
		bonusEffList_obj[type].SetActive (false);
	}
}
