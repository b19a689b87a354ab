/*
 * Holds a countdown length for a bonus-reload display and resets the working time to it on Start,
 * on ResetTime and each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class TimemerReloadBonus : MonoBehaviour {
        

        public Image cooldown;
        public bool isSpeedtype =false;
        public Text time_Txt;
        float time;
        public float timeleft = 30;
        // Use this for initialization
        void Start () {
            time = timeleft;
        }
        public void ResetTime()
        {
            time = timeleft;
        }
        void OnEnable()
        {
            time = timeleft;
        }
       
    }
}
