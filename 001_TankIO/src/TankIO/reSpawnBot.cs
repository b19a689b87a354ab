/*
 * Resets ReSpawnTime to 10 seconds every time the object is enabled, replacing any inspector
 * value.
 */
using UnityEngine;


namespace TankIO
{
    public class reSpawnBot : MonoBehaviour
    {

        enemy ene;
        public float ReSpawnTime = 0f;

        // Use this for initialization
        void OnEnable()
        {
            ReSpawnTime = 10f;
        }
    }
}
