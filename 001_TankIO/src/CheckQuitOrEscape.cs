using TankIO;
using UnityEngine;

public class CheckQuitOrEscape : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown(KeyCode.Escape))
	    {
	    }
	}

    void OnEnable()
    {
        GameSparksManager.Instance.curPopup_obj.Add(this.gameObject);
    }

    void OnDisable()
    {
        GameSparksManager.Instance.curPopup_obj.Remove(this.gameObject);
    }
}
