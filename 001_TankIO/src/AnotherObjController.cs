/*
 * Mirrors this component's enabled state onto two objects: one is shown and the other hidden while
 * it is enabled, and both are reversed when it is disabled.
 */
using UnityEngine;

public class AnotherObjController : MonoBehaviour {

	public GameObject objNeedActive, objNeedInactive;

	void OnEnable () {
		// Unassigned or destroyed references test false and are skipped, so either field may be
		// left empty.
		if (objNeedActive) {
			objNeedActive.SetActive (true);
		}
		if (objNeedInactive) {
			objNeedInactive.SetActive (false);
		}
	}

	void OnDisable () {
		if (objNeedActive) {
			objNeedActive.SetActive (false);
		}
		if (objNeedInactive) {
			objNeedInactive.SetActive (true);
		}
	}
}
