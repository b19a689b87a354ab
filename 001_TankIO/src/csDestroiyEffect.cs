/*
 * Destroys its object after DestroyTime seconds, but only when DestroyTime is above 10. It also
 * destroys the object at once when X, Z or C is pressed.
 */
using UnityEngine;

public class csDestroiyEffect : MonoBehaviour {

	public float DestroyTime ;
	// Use this for initialization
	void Start () {
		if (DestroyTime > 10f){
		Destroy (gameObject, DestroyTime);
		}
	}
	
	// Update is called once per frame
	void Update () {


		if (Input.GetKeyDown(KeyCode.X) || Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.C)){
				Destroy(gameObject);
		}

	
	}
}
