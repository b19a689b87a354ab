/*
 * Moves a coin effect object from valueFrom toward valueTo. It starts after a random 0.1 to 0.5
 * second delay, using an iTween value tween from 0 to 1 that sets localPosition on every tick.
 * Update also lifts the world position a little each frame and destroys the object once its y
 * reaches valueTo.y. OnDestroy then asks CoinEffectManager to play the sound for the coin type
 * that SetupObject stored.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace TankIO{
public class iTweenPositionTo  : iTweenEditor {
    /// <summary>
    /// Callback method when the twen start.
    /// </summary>
    [Serializable]
    public class OnStart : UnityEvent {
    }

    /// <summary>
    /// Callback method when the twen complete.
    /// </summary>
    [Serializable]
    public class OnComplete : UnityEvent {
    }

    public OnStart onStart;
    public OnComplete onComplete;

    public Vector3 valueFrom = Vector3.zero;
    public Vector3 valueTo = Vector3.one;

   
    /// <summary>
    /// Set to valueTo minus valueFrom in iTweenPlay before the tween starts, so _onUpdate only has
    /// to scale it by the tween value.
    /// </summary>
    private Vector3 _transition = Vector3.zero;


    public RuntimeAnimatorController[] animList;
    public Animator anim;
    /// <summary>
    /// Lets only the first onstart callback snap the object to valueFrom; later onstart calls only
    /// raise the onStart event.
    /// </summary>
    private bool _firstRun = true;
    bool isMove = false;
    int typeID;
    float timer;

    CoinEffectManager.TypeOfCoin typeOfCoin;
    void Start () {
        StartCoroutine (IEStart ());
    }

        

    IEnumerator IEStart () {
        yield return new WaitForSeconds (UnityEngine.Random.Range (0.1f,0.5f));

        iTweenPlay ();
    }

    public override void iTweenPlay () {
        var args = new Hashtable ();
        args.Add ("from", 0f);
        args.Add ("to", 1f);

        args.Add ("time", tweenTime);
        args.Add ("delay", waitTime);
        args.Add ("looptype", loopType);
        args.Add ("easetype", easeType);

        // Tween value 0 puts the object exactly at valueFrom, so the start frame does not show it
        // at its old position.
        args.Add ("onstart", (Action<object>)((newVal) => {
            if (onStart != null) {
                onStart.Invoke ();
            }
            if (_firstRun) {
                _onUpdate (0f);


            }

            _firstRun = false;
        }));

        args.Add ("onupdate", (Action<object>)((newVal) => {
            _onUpdate ((float)newVal);
        }));

        args.Add ("oncomplete", (Action<object>)((newVal) => {
            if (onComplete != null) {
                onComplete.Invoke ();
            }
        }));

        args.Add ("ignoretimescale", ignoreTimescale);

        _transition = valueTo - valueFrom;
        iTween.ValueTo (gameObject, args);
    }

    private void _onUpdate (float value) {
        // Linear interpolation, e.g. valueFrom (0,0,0), valueTo (0,2,0) and value 0.25 give local
        // position (0,0.5,0).
        transform.localPosition = valueFrom + (_transition * value);
    }

  
    public void DestroyObject()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Call this before the effect ends, because OnDestroy plays the sound for typeOfCoin; if it is
    /// never called, the field keeps the enum's zero value.
    /// </summary>
    public void SetupObject(CoinEffectManager.TypeOfCoin type)    {
        typeID = (int)type;
        typeOfCoin = type;
        // animList needs one controller per TypeOfCoin value, in enum order; a shorter array
        // throws IndexOutOfRangeException here.
        anim.runtimeAnimatorController = animList[(int)type];

        // A coin is drawn slightly smaller (0.4) than every other type (0.5).
        if (type == CoinEffectManager.TypeOfCoin.Coin)
            transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        else
            transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

    }
    public void DebugThu()
    {
        valueFrom = transform.position;
    }

    void Update()
    {
        Vector3 temp = transform.position;

        // The step is fixed per frame, not per second: at 60 fps it is 0.3 units per second, and
        // at 30 fps it is 0.15.
        temp.y += 0.005f;
        transform.position = temp;
        // Compares the world y to valueTo.y even though the tween drives localPosition.
        if (temp.y >= valueTo.y)
        {

            DestroyObject();
        }
    }
    void OnDestroy()
    {        
        CoinEffectManager.Instance.PlaySound(typeOfCoin);
    }
}
}
