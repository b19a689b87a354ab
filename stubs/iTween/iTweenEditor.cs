// Stand-in for iTween's visual editor base class iTweenEditor: the tween settings set in the
// inspector, and iTweenPlay, which each tween component overrides to start its tween.
using UnityEngine;

public abstract class iTweenEditor : MonoBehaviour
{
    public float tweenTime = 1f;
    public float waitTime = 0f;
    public iTween.LoopType loopType = iTween.LoopType.none;
    public iTween.EaseType easeType = iTween.EaseType.linear;
    public bool ignoreTimescale = false;

    public virtual void iTweenPlay()
    {
    }
}
