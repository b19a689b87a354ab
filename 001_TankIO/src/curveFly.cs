using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class curveFly : MonoBehaviour {

	void Update () {
		
	}

    void Start()
    {
        StartCoroutine(FireBullet());

    }


    public IEnumerator FireBullet()
    {
        while (true)
        {
            GameObject newBullet = Instantiate(bulletObj, transform.position, transform.rotation);

            // Parent the bullet to the Bullets container game object
            newBullet.transform.parent = bulletParent;

            // Give the bullet some enthusiasm by building up some velocity
            newBullet.GetComponent<Rigidbody>().velocity = 20 * transform.forward;

            yield return new WaitForSeconds(2f);
        }
    }

   public GameObject bulletObj;
    public Transform bulletParent;
}
