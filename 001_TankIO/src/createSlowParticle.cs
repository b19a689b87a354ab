/*
 * While enabled, this spawns a copy of slowPar_obj at this object's position every delay seconds,
 * starting one delay after enabling, and destroys each copy liveTime seconds after it appears.
 */
using UnityEngine;

public class createSlowParticle : MonoBehaviour {
    public GameObject slowPar_obj;
    public float liveTime;
    public float delay = 1f;
    // Use this for initialization
    void Start () {
		
	}
	private void OnEnable()
	{
        InvokeRepeating("CreateSlowPar", delay, delay);
    }
    void CreateSlowPar()
    {
        GameObject par = Instantiate(slowPar_obj, transform.position, Quaternion.identity);
        Destroy(par, liveTime);
    }
    private void OnDisable()
    {
        // Cancelling on disable keeps repeated enables from stacking extra repeating calls.
        CancelInvoke("CreateSlowPar");
    }
    // Update is called once per frame
    void Update () {
		
	}
}
