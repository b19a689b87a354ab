/*
 * Attaches no behavior: Start and Update are empty.
 */
using UnityEngine;

using TankIO;

public class touchJoy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
	
	}
}
