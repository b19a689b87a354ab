using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    /// <summary>
    /// Shows its object on the minimap: an image under the map canvas, made in Start, placed each
    /// frame, coloured by setColor and shown while isActive (show/hide).
    /// </summary>
    public class MapMarker : MonoBehaviour
    {
        public Sprite markerSprite;
        // setColor's colours: player ids 0-9, then 10 for the King Stone holder. Boxes use their type.
        public Color[] markerColors = new Color[]
        {
            new Color(0.91f, 0.30f, 0.24f, 1f),
            new Color(0.20f, 0.60f, 0.86f, 1f),
            new Color(0.18f, 0.80f, 0.44f, 1f),
            new Color(0.95f, 0.61f, 0.07f, 1f),
            new Color(0.61f, 0.35f, 0.71f, 1f),
            new Color(0.10f, 0.74f, 0.61f, 1f),
            new Color(0.91f, 0.46f, 0.70f, 1f),
            new Color(0.60f, 0.40f, 0.20f, 1f),
            new Color(0.50f, 0.55f, 0.55f, 1f),
            new Color(0.17f, 0.24f, 0.31f, 1f),
            new Color(1f, 0.84f, 0f, 1f)
        };

        // Made in Start when the scene has a minimap; null until then.
        [HideInInspector]
        public Image MarkerImage;
        public bool isActive = true;

        private int colorIndex;

        void Start()
        {
            if (MapCanvasController.Instance == null)
            {
                return;
            }
            GameObject go = new GameObject(name + " Marker");
            go.AddComponent<RectTransform>();
            go.transform.SetParent(MapCanvasController.Instance.transform);
            MarkerImage = go.AddComponent<Image>();
            MarkerImage.sprite = markerSprite;
            MarkerImage.raycastTarget = false;
            MarkerImage.color = markerColors[colorIndex];
        }

        void LateUpdate()
        {
            if (MarkerImage == null)
            {
                return;
            }
            MarkerImage.enabled = isActive;
            if (isActive)
            {
                // The offset from the player on the ground (x, z), at the map's scale.
                MapCanvasController map = MapCanvasController.Instance;
                Vector3 centre = map.playerTransform != null ? map.playerTransform.position : Vector3.zero;
                Vector2 offset = new Vector2(transform.position.x - centre.x, transform.position.z - centre.z);
                ((RectTransform)MarkerImage.transform).anchoredPosition = offset * map.mapScale;
            }
        }

        void OnDisable()
        {
            if (MarkerImage != null)
            {
                MarkerImage.enabled = false;
            }
        }

        void OnDestroy()
        {
            if (MarkerImage != null)
            {
                Destroy(MarkerImage.gameObject);
            }
        }

        public void setColor(int colorIndex)
        {
            this.colorIndex = colorIndex;
            if (MarkerImage != null)
            {
                MarkerImage.color = markerColors[colorIndex];
            }
        }

        public void show()
        {
            isActive = true;
        }

        public void hide()
        {
            isActive = false;
        }
    }
}
