using UnityEngine;
using TankIO;
using Facebook.Unity;
using UnityEngine.SceneManagement;

public class OnEnableMenu : MonoBehaviour {

	public GameObject ground_obj;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable()
	{
		ground_obj.SetActive (false);
	}

	void OnDisable()
	{
		if (MainMenu.instand.main_panel_List [1].activeSelf) {
			return;
		}
		ground_obj.SetActive (true);
	}
}
