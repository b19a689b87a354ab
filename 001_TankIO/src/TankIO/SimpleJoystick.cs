using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace TankIO
{
    /// <summary>
    /// On-screen joystick. A press raises onPointDown (snapping the base under the finger when
    /// SnapsToFinger, else moving the stick there); while a drag lasts, position (length up to 1)
    /// goes to onDrag every frame; the release ends the drag (onDragEnd) and raises Shoot.
    /// position keeps the last direction after the release.
    /// </summary>
    public class SimpleJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler
    {
        // The base graphic, and the stick that moves inside it.
        public GameObject JoystickBase;
        public RectTransform Stick;
        // How far the stick can leave the base's centre.
        public float radius = 50f;
        public bool SnapsToFinger = true;

        public bool isDragging;
        public Vector2 position;

        public event Action<Vector2> onPointDown;
        public event Action<Vector2> onDrag;
        public event Action onDragEnd;
        public event Action Shoot;

        private Vector3 baseStartPosition;

        void Awake()
        {
            baseStartPosition = JoystickBase.transform.position;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (SnapsToFinger)
            {
                JoystickBase.transform.position = ScreenToWorld(eventData);
                Stick.position = JoystickBase.transform.position;
            }
            else
            {
                MoveStick(eventData);
            }
            if (onPointDown != null)
            {
                onPointDown(position);
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            isDragging = true;
        }

        public void OnDrag(PointerEventData eventData)
        {
            MoveStick(eventData);
        }

        // The release (IPointerUpHandler).
        public void OnPointerUp(PointerEventData eventData)
        {
            ResetStick();
            if (isDragging)
            {
                isDragging = false;
                if (onDragEnd != null)
                {
                    onDragEnd();
                }
            }
            if (Shoot != null)
            {
                Shoot();
            }
        }

        void Update()
        {
            if (isDragging && onDrag != null)
            {
                onDrag(position);
            }
        }

        // Switched off in the middle of a drag (the controls are hidden): it starts again at rest.
        void OnDisable()
        {
            isDragging = false;
            ResetStick();
        }

        private void MoveStick(PointerEventData eventData)
        {
            Vector3 offset = Vector3.ClampMagnitude(ScreenToWorld(eventData) - JoystickBase.transform.position, radius);
            Stick.position = JoystickBase.transform.position + offset;
            position = offset / radius;
        }

        private void ResetStick()
        {
            JoystickBase.transform.position = baseStartPosition;
            Stick.position = baseStartPosition;
        }

        private Vector3 ScreenToWorld(PointerEventData eventData)
        {
            Vector3 worldPoint;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, eventData.position, eventData.pressEventCamera, out worldPoint);
            return worldPoint;
        }
    }
}
