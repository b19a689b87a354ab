/*
 * A MonoBehaviour whose empty Start and Update add no runtime behaviour.
 */
using UnityEngine; 
public class AnimationController : MonoBehaviour { 
    // Start is called before the first frame update 
    void Start () {} 
    // Update is called once per frame 
    void Update () {} 
}
