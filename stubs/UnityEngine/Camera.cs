// Stand-in for Unity's UnityEngine.Camera (renders nothing; main is the scene's active camera; rays use a 60 degree vertical field of view).
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        internal float fieldOfView = 60f;

        public static Camera main
        {
            get { return (Camera)Object.FindObjectOfType(typeof(Camera)); }
        }

        // From the camera's position through the screen point: pixel (0,0) is the bottom left of Screen.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tanHalf = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float aspect = (float)Screen.width / Screen.height;
            float sx = (2f * pos.x / Screen.width - 1f) * tanHalf * aspect;
            float sy = (2f * pos.y / Screen.height - 1f) * tanHalf;
            Vector3 direction = transform.rotation * new Vector3(sx, sy, 1f);
            return new Ray(transform.position, direction);
        }
    }
}
