using UnityEngine;

public class OnDisAblePanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnDisable()
	{
		if (this.gameObject.name == "ArenaInfoManager") {
			TankIO.MainMenu.instand.CloseArenaInfo ();
		} else {
			TankIO.MainMenu.instand.layer_objList[0].SetActive (true);
		}
	}
}
