using UnityEngine;

public class OpenBoard : MonoBehaviour {

	public GameObject boarObj;
	public GameObject effOpen;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OpenBoardBox()
	{
		boarObj.SetActive (true);
	}

	public void EffectOpenBox()
	{
		GameObject temp = Instantiate (effOpen, transform.position, Quaternion.identity);
		Destroy (temp, 2);
	}
}
