/*
 * Turns touch or mouse drags into a normalized stick vector and broadcasts it. A press either
 * snaps the base and stick graphics under the finger, or jumps the thumb there through OnDrag.
 * OnDrag then moves the thumb to the pointer, clamps it to radius and stores the scaled offset in
 * position. From OnBeginDrag until OnEndDrag, Update passes position to onDrag listeners every
 * frame, while onDragBegin fires once per drag. HideOnRelease hides the graphics from Awake and
 * shows them again on each press.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace TankIO
{
    public class UIJoystick : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler {

        
        /// <summary>
        /// Thumb transform; its localPosition relative to this object is the raw offset that OnDrag
        /// clamps and normalizes.
        /// </summary>
        public Transform target;
        private RectTransform thumb;
        private Vector3 startPos;
        /// <summary>
        /// Serves both as the clamp distance and as the divisor for position, so the stored
        /// vector's length stays within 1.
        /// </summary>
        public float radius = 50;
        public float MovementRange = 50;

        public Vector2 position;
        public bool isDragging;

        [Tooltip("Should the joystick snap to finger? If it's FALSE, the MoveBase checkbox logic will be ommited")]
        public bool SnapsToFinger = true;

        [Tooltip("Image of the joystick base")]
        public Image JoystickBase;

        [Tooltip("Image of the stick itself")]
        public Image Stick;

        private Vector2 _initialStickPosition;
        private Vector2 _initialBasePosition;

        private RectTransform _baseTransform;
        private RectTransform _stickTransform;

        public Camera CurrentEventCamera { get; set; }
        private float length;

        [Tooltip("Should the joystick be hidden on release?")]
        public bool HideOnRelease;


        public Canvas myCanvas;
        public float holdTime = 0.5f;
        private float curhold;
        private bool isHold;

        private float slideX; private float slideY;

        private Vector3 touch1pos;
        private Vector3 touch2pos;
        bool checkRePos;

        float pos1x;
        float pos2x;
        float pos1y;
        float pos2y;

        

        public event System.Action onDragBegin;
        public event System.Action<Vector2> onDrag;

        void Start() {

            thumb = target.GetComponent<RectTransform>(); 
            // Recorded so OnDisable can put the joystick back where it started.
            startPos = transform.position;

            _stickTransform = Stick.GetComponent<RectTransform>();
            _baseTransform = JoystickBase.GetComponent<RectTransform>();
            _initialStickPosition = _stickTransform.anchoredPosition;
            _initialBasePosition = _baseTransform.anchoredPosition;
            _stickTransform.anchoredPosition = _initialStickPosition;
            _baseTransform.anchoredPosition = _initialBasePosition;

        }

        private void Awake()
        {
            // Hidden before the first frame; OnPointerDown shows the graphics again.
            if (HideOnRelease) Hide(true);
        }

        //disables or enables joystick background and stick
        void Hide(bool isHidden)
        {
            Debug.Log("Hide");
            JoystickBase.gameObject.SetActive(!isHidden);
            Stick.gameObject.SetActive(!isHidden);
        }

        public void OnBeginDrag(PointerEventData data)
        {
            isDragging = true;
            if (onDragBegin != null)
                onDragBegin();
        }

        public void OnEndDrag(PointerEventData data)
        {
            isDragging = false;
        }

        public void OnDrag(PointerEventData data) {
            RectTransform baseRect = transform as RectTransform;
            Vector3 worldPoint;
            // The pointer is projected onto this object's own rect plane, so the thumb follows the
            // finger even outside the base graphic; a failed projection leaves the thumb where it
            // was.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(baseRect, data.position, data.pressEventCamera, out worldPoint))
            {
                thumb.position = worldPoint;
                
            }
            length = target.localPosition.magnitude;
            if(length > radius) {
                target.localPosition = Vector3.ClampMagnitude(target.localPosition, radius);
            }

            position = target.localPosition;

            // Example with radius 50: a drag to local (80, 0) is clamped to (50, 0) and divided to
            // (1, 0); InverseLerp(50, 2, 1) is (1 - 50) / (2 - 50), about 1.02, clamped to 1, so
            // the vector stays (1, 0).
            position /= radius;
            position *= Mathf.InverseLerp(radius, 2, 1);

        }

        public void OnPointerDown(PointerEventData eventData)
        {

            if (SnapsToFinger)
            {
                // Keeps the last known camera when this event carries none.
                CurrentEventCamera = eventData.pressEventCamera ?? CurrentEventCamera;
                Vector3 initialStickWorldPosition;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(_stickTransform, eventData.position, CurrentEventCamera, out initialStickWorldPosition);
                Vector3 initialWorldPosition;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(_baseTransform, eventData.position, CurrentEventCamera, out initialWorldPosition);
                _baseTransform.position = initialWorldPosition;
                _stickTransform.position = initialStickWorldPosition;
            }
            else
            {
                // Without snapping, the press itself moves the thumb, so position is set before
                // any drag begins.
                OnDrag(eventData);
            }

            if(HideOnRelease) Hide(false);

        }

        void Update() {

            if (isDragging)
            {
                if (onDrag != null)
                    onDrag(position);
            }

        }
        
        void OnDisable()
        {
            transform.position = startPos;
        }

    }

}
