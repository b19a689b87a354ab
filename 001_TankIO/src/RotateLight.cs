/*
 * Spins the object about world Z at speed degrees per second.
 */
using UnityEngine;


public class RotateLight : MonoBehaviour 
{
	public float speed;
	void Start () 
	{
		
	}
	

	void Update ()
	{
		transform.Rotate (0, 0, speed * Time.deltaTime, Space.World);
	}
}
