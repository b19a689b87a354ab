/*
 * Hides a player's render object once its health slider reaches zero or below. It checks every
 * frame and never shows the object again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class ReCheckPlayer : MonoBehaviour
    {
        public Slider health;
        public GameObject render;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if ((health.value <= 0) && render.activeSelf)
            {
                render.SetActive(false);
            }
        }
    }
}
