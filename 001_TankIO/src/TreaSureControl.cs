/*
 * A pickup trigger that keeps a single instance and announces a bonus pickup to every client when
 * a player or AI tank touches it.
 */
using UnityEngine;
using TankIO;
public class TreaSureControl : MonoBehaviour {
    public static TreaSureControl instance;
	// Use this for initialization
	void Start () {
        if (instance == null)
        {
            instance = this ;
        }
        else
        {
            // A duplicate here destroys its whole GameObject.
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            // Only the owner of the touching tank marks the bonus as taken locally. The RPC below
            // goes to all clients whoever the owner is.
            if(col.gameObject.GetComponent<Player>().photonView.isMine)
            {
                Debug.Log("I got the coins");
                GameController.GetInstance().isGetBonus = true;
            }
            GameController.GetInstance().photonView.RPC("TakeBonus", PhotonTargets.All);
        }else if(col.gameObject.tag == "AIPlayer")
        {
            GameController.GetInstance().photonView.RPC("TakeBonus", PhotonTargets.All);
        }
    }

    public void CallHide()
    {
        // The collider is turned off first, so nothing can trigger it again before Destroy takes
        // effect at the end of the frame.
        GetComponent<BoxCollider>().enabled = false;
        Destroy(this.gameObject);
    }
}
