/*
 * Turns a model slowly about its own Y axis, or lets a mouse drag turn it instead.
 */
using UnityEngine;

public class RotationCic : MonoBehaviour {

	public float speed;
	float _sensitivity;
	Vector3 _mouseReference;
	Vector3 _mouseOffset;
	Vector3 _rotation;
	/// <summary>
	/// Set while this model is being dragged; its automatic spin pauses meanwhile.
	/// </summary>
	public bool isDragModel = false;

	void Start ()
	{
        _sensitivity = 0.4f;
		_rotation = Vector3.zero;
    }
    void Update ()
	{
		if(isDragModel)
        {
            _mouseOffset = (Input.mousePosition - _mouseReference);
            // Horizontal and vertical mouse movement add up to a yaw, with no deltaTime scaling.
            // For example, 10 px right gives -4 degrees.
            _rotation.y = -(_mouseOffset.x + _mouseOffset.y) * _sensitivity;
            transform.Rotate(_rotation);
            _mouseReference = Input.mousePosition;
        }
		else 
		{
            transform.Rotate(0, Time.deltaTime * speed, 0, Space.Self);
        }
	}


	private void OnMouseDown() {
		isDragModel = true;
		// Resetting the reference on press stops the first drag frame from jumping.
		_mouseReference = Input.mousePosition;
	}

	private void OnMouseUp() {
		isDragModel = false;
	}
}
