/*
 * Shows one of several effect objects for two seconds on request, through a static handle set at
 * Start so other code can call CallActive without a reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollectBonusOnMap : MonoBehaviour
{
    public GameObject[] listEff_obj;
    public static CollectBonusOnMap instant = null;

    // Use this for initialization
    void Start()
    {
        instant = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CallActive(int type)
    {
        StartCoroutine(playEff(type));
    }

    IEnumerator playEff(int type)
    {
        Debug.Log("CallEff:" + type);
        listEff_obj[type].SetActive(true);
        // If the same type is triggered again within two seconds, the first coroutine still hides
        // it when its own two seconds end.
        yield return new WaitForSeconds(2);
        listEff_obj[type].SetActive(false);
    }
}
