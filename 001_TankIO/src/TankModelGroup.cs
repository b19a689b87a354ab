/*
 * Keeps a single scene-wide TankModelGroup and, on start, has the unlock popup's tank model build
 * its tank objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankModelGroup : MonoBehaviour
{
    public List<GameObject> childTankObj;

    public static TankModelGroup instant;
    private void Awake()
    {
        if (instant == null)
        {
            instant = this;
        }
        else
        {
            // A duplicate removes only this component and leaves its GameObject in place.
            Destroy(this);
        }
    }
    // Use this for initialization
    void Start()
    {
        PopupController.instance.popupSuccessBuyTank.transform.GetChild(0).FindChild("Model TankUnlock").GetComponent<TankIO.SetTankController>().InitTankObj();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
