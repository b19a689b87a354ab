using UnityEngine;

public class TankEff : MonoBehaviour {

    public GameObject spawnEff;
    public GameObject slowTank;
    public GameObject heathEff_obj;
    public GameObject lvUp_eff_obj;
    public GameObject mirrorShieldObj;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
