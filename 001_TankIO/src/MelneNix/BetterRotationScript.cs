/*
 * Spins the object every frame by rotateVector degrees per second, around its own axes or world
 * axes as rotateSpace selects.
 */
using UnityEngine;

namespace MelneNix
{
	public class BetterRotationScript : MonoBehaviour
	{
        [Header("Rotate axises by degrees per second")]
		public Vector3 rotateVector = Vector3.zero;

        public spaceEnum rotateSpace;

        public enum spaceEnum
        {
            Local,
            World
        }

		// Use this for initialization
		void Start ()
		{
			
		}

		// Update is called once per frame
		void Update ()
		{
            // Scaling by deltaTime makes the rate per second rather than per frame: for example,
            // (0, 90, 0) at 60 fps turns 1.5 degrees per frame about local Y.
            if(rotateSpace == spaceEnum.Local)
                transform.Rotate(rotateVector * Time.deltaTime);
            if (rotateSpace == spaceEnum.World)
            {
                transform.Rotate(rotateVector * Time.deltaTime, Space.World);
            }
        }
	}
}
