using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// The game camera: keeps itself distanceTemp back from its target along its own view
    /// direction, easing after the target in LateUpdate.
    /// </summary>
    public class FollowTarget : MonoBehaviour
    {
        public Transform target;
        // The camera's usual distance from the target.
        public float distance = 14f;
        // How much farther the spawn effect starts the camera.
        public float camEffDistance = 8f;
        public float smooth = 5f;
        // The distance used this frame; effects move it away from distance and back.
        [HideInInspector]
        public float distanceTemp;

        private bool isCamEff;

        void Awake()
        {
            distanceTemp = distance;
        }

        // The spawn effect: the camera starts far back and closes in on the target.
        public void CallCamEff()
        {
            distanceTemp = distance + camEffDistance;
            isCamEff = true;
        }

        void LateUpdate()
        {
            if (isCamEff)
            {
                distanceTemp = Mathf.Lerp(distanceTemp, distance, smooth * Time.deltaTime);
                if (distanceTemp - distance < 0.01f)
                {
                    distanceTemp = distance;
                    isCamEff = false;
                }
            }
            if (target == null)
            {
                return;
            }
            Vector3 wanted = target.position - transform.forward * distanceTemp;
            transform.position = Vector3.Lerp(transform.position, wanted, smooth * Time.deltaTime);
        }
    }
}
