using UnityEngine;

public class bomTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider col)
	{
		
		if (col.tag == "Player")
		{
			transform.parent.GetComponent<FrozenBomb>().SetTrigger(col);
		}
        else if (col.tag == "AIPlayer")
        {
            transform.parent.GetComponent<FrozenBomb>().SetTrigger(col);
        }
    }
}
