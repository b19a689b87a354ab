/*
 * Each frame puts this object on the tutorial joystick base; Lerp clamps 2.5 to 1, so it snaps
 * there.
 */
using UnityEngine;

public class MoveJoystick : MonoBehaviour 
{
	public Transform target;
	void Start () 
	{
		
	}

	void Update () 
	{
		transform.position = Vector3.Lerp(transform.position,TankIO.TutorialGameManager.Instance.controls.JoystickBase.transform.position,2.5f);
	}
}
