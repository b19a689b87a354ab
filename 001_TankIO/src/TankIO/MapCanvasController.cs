using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// The minimap: a radar centred on playerTransform. The markers (MapMarker) put their images
    /// under this object and place them at their offset from the player, scaled by mapScale.
    /// </summary>
    public class MapCanvasController : MonoBehaviour
    {
        public static MapCanvasController Instance;

        public Transform playerTransform;
        // Map units per world unit.
        public float mapScale = 2f;

        void Awake()
        {
            Instance = this;
        }
    }
}
