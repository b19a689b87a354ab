using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// The older bot. BotController.CreateBot brings it back 5 s after it dies through the ReSpawn
    /// RPC, which puts it back, awake, where it started.
    /// </summary>
    public class enemy : Photon.MonoBehaviour
    {
        private Vector3 startPosition;
        private Quaternion startRotation;

        void Awake()
        {
            startPosition = transform.position;
            startRotation = transform.rotation;
        }

        [PunRPC]
        public void ReSpawn()
        {
            transform.position = startPosition;
            transform.rotation = startRotation;
            gameObject.SetActive(true);
        }
    }
}
