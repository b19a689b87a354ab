/*
 * Counts elapsedTime down each frame and, while it stays positive, spawns one copy of ahihhi per
 * frame at a point swinging between positionA and positionB.
 */
using UnityEngine;

public class OscillatingSpawner : MonoBehaviour {

	public GameObject ahihhi;
	public Vector3 positionA;
	public Vector3 positionB;
	public float frequency = 1.0f;
	public float elapsedTime = 10;

	// Update is called once per frame
	public void Update () {

		elapsedTime -= Time.deltaTime;
		float phase = Mathf.Cos(frequency*elapsedTime*2.0f*Mathf.PI);
		
		if(elapsedTime > 0){
			// Phase 1 gives positionA and -1 gives positionB: with frequency 1, elapsedTime 9.5
			// gives cos(19π) = -1, so positionB.
			Instantiate(ahihhi, positionA + (positionB-positionA)*0.5f*(1f-phase), Quaternion.identity);
		}
		
	}

}
