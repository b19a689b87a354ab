/*
 * Rotates this object around its local Y axis by the mouse's movement each frame while a mouse
 * button held on it stays down.
 */
using UnityEngine;

public class DragToLook : MonoBehaviour
{
    /// <summary>
    /// Static, so while any instance is being dragged, every instance's Update rotates.
    /// </summary>
    public static bool isDragModel = false;
    float _sensitivity;
    Vector3 _mouseReference;
    Vector3 _mouseOffset;
    Vector3 _rotation;

    // Use this for initialization
    void Start()
    {
        _sensitivity = 0.4f;
        _rotation = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        if (isDragModel)
        {
            _mouseOffset = (Input.mousePosition - _mouseReference);
            // Example: a move of 10 pixels right and 5 up sums to 15, and 15 × 0.4 gives a turn of
            // -6 degrees this frame.
            _rotation.y = -(_mouseOffset.x + _mouseOffset.y) * _sensitivity;
            transform.Rotate(_rotation);
            _mouseReference = Input.mousePosition;
        }
    }

    void OnMouseDown()
    {
        isDragModel = true;
        // rotating flag
        _mouseReference = Input.mousePosition;

    }
    void OnMouseUp()
    {
        isDragModel = false;
        // rotating flag

    }
}
