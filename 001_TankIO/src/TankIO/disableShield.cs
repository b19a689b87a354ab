/*
 * Hides this shield object once it has stayed enabled for five seconds of counted time, with the
 * count paused while the local player's isCallShield flag is set.
 */
using UnityEngine;
namespace TankIO
{
    public class disableShield : MonoBehaviour
    {
        private float time = 0;
        public BoxCollider p_coli;
        public GameObject render_obj;
        private void OnEnable()
        {
            // Resetting on each enable gives a reused shield a full five seconds.
            time = 0;

        }
        void Update()
        {
            if (GameController.GetInstance().localPlayer.isCallShield)
                return;
            time += Time.deltaTime;
            if (time >= 5)
            {
                gameObject.SetActive(false);
            }

        }
    }
}
