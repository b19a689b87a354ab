// Stand-in for iTween (the tweening library): ValueTo tweens a float "from".."to" over "time" seconds
// after "delay" on the player loop, through a component added to the target, and calls "onstart",
// "onupdate" (with each value) and "oncomplete" (delegates taking an object, or message names sent to
// the matching "...target" GameObject or the target).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    public enum EaseType
    {
        linear,
        easeInQuad,
        easeOutQuad,
        easeInOutQuad
    }

    Hashtable args;
    float from;
    float to;
    float time;
    float delay;
    LoopType loopType;
    EaseType easeType;
    float elapsed;
    bool running;

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.from = Convert.ToSingle(args["from"]);
        tween.to = Convert.ToSingle(args["to"]);
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
    }

    // The stand-in's clock has no time scale, so "ignoretimescale" changes nothing.
    void Update()
    {
        elapsed += Time.deltaTime;
        if (!running)
        {
            if (elapsed < delay)
            {
                return;
            }
            running = true;
            elapsed -= delay;
            Callback("onstart", args["onstartparams"]);
        }

        float percent = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
        Callback("onupdate", from + (to - from) * Ease(percent));
        if (percent < 1f)
        {
            return;
        }

        if (loopType == LoopType.none)
        {
            Callback("oncomplete", args["oncompleteparams"]);
            Destroy(this);
            return;
        }
        if (loopType == LoopType.pingPong)
        {
            float turn = from;
            from = to;
            to = turn;
        }
        elapsed = 0f;
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.easeInQuad:
                return t * t;
            case EaseType.easeOutQuad:
                return t * (2f - t);
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            default:
                return t;
        }
    }

    void Callback(string key, object value)
    {
        object callback = args[key];
        if (callback is Action<object>)
        {
            ((Action<object>)callback)(value);
        }
        else if (callback is string)
        {
            GameObject receiver = args[key + "target"] as GameObject ?? gameObject;
            receiver.SendMessage((string)callback, value);
        }
    }
}
