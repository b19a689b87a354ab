using UnityEngine;

public class OnDisableSwimEff : MonoBehaviour {

	public GameObject objActive_obj;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnDisable()
	{
		objActive_obj.SetActive (true);
	}
}
