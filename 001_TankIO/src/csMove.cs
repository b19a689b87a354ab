/*
 * Moves the object with WASD at 20 units per second, clamped to a square from -40 to 40 on x and
 * z, at a fixed height.
 */
using UnityEngine;

public class csMove : MonoBehaviour {
	
	Vector3 Vec ;

	public bool isUp = true;
	public float Ypos = 20f;

	// Update is called once per frame
	void Update () {
		// A Ypos of 0 means the object keeps the height it has on the first frame.
		if(Ypos == 0)
		{
			Ypos=transform.position.y;
		}
		transform.position = new Vector3 (
			Mathf.Clamp (transform.position.x, -40, 40), 
			Ypos, 
			Mathf.Clamp(transform.position.z, -40, 40));
		// With isUp, W and S move along local up instead of forward. Only one key acts per frame,
		// with W checked first.
		if(isUp){
			Vec = Vector3.up;
		}else
		{
			Vec = Vector3.forward;
		}
		if (Input.GetKey (KeyCode.W)) {
			transform.Translate (Vec *20* Time.deltaTime);
		} else if (Input.GetKey (KeyCode.S)) {
			transform.Translate (Vec * -20 * Time.deltaTime);
		} else if (Input.GetKey (KeyCode.D)) {
			transform.Translate (Vector3.right * 20 * Time.deltaTime);
		} else if (Input.GetKey (KeyCode.A)) {
			transform.Translate (Vector3.right * -20 * Time.deltaTime);
		}
	}
}
