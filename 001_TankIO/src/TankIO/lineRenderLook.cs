/*
 * Draws a line between the first two posList transforms every frame. Unless Guard_bot.follow is
 * set, it also spins the object about its y axis. While enabled, a self-restarting coroutine flips
 * ClockWise every timeChangeRotate seconds.
 */
using UnityEngine;
using System.Collections;

namespace TankIO
{
    public class lineRenderLook : MonoBehaviour
    {
        LineRenderer line;
        public Transform[] posList;
        public Material line_mat;

        public bool ClockWise = false;
        public float timeChangeRotate = 2f;

        private const float magicParticlesRotation = 10f;
        public float mprSpeed = 1.75f;


        // Use this for initialization
        void Start()
        {
            line = this.gameObject.AddComponent<LineRenderer>();
            line.material = line_mat;
            // Tapered line, width 0 at the first point and 4 at the second.
            line.SetWidth(0,4);
        }

        void OnEnable()
        {
            StartCoroutine(this.changerotate(timeChangeRotate));
        }

        void OnDisable()
        {
            StopAllCoroutines();
        }

        // Update is called once per frame
        void Update()
        {
            // posList must hold at least two transforms; the endpoints are refreshed before the
            // follow check, so the line tracks them even while rotation is paused.
            line.SetPosition(0, posList[0].position);
            line.SetPosition(1, posList[1].position);

            if (Guard_bot.follow)
            {
                return;
            }


            // The z term is multiplied by 0, so only y rotates, by mprSpeed degrees per frame with
            // no deltaTime scaling; 1.75 at 60 fps is 105 degrees per second.
            this.transform.Rotate(0f, this.mprSpeed, 0f * lineRenderLook.magicParticlesRotation * Time.deltaTime);
        }

        IEnumerator changerotate(float time)
        {
            yield return new WaitForSeconds(time);
            ClockWise = !ClockWise;
            // Each run starts the next one, so the toggle keeps repeating every timeChangeRotate
            // seconds.
            StartCoroutine(changerotate(timeChangeRotate));
        }
    }
}
