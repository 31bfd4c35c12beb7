using UnityEngine;

[System.Serializable]
public class Camera2DFollow : MonoBehaviour {

	public Transform target;
	public Vector3 offset;

	public void Start () {
	}
	
	/// <summary>
	/// Runs in LateUpdate, after the target has moved this frame, so the camera does not trail one
	/// frame behind.
	/// </summary>
	public void LateUpdate () {
		// this forces the camera to be at this x position
		transform.position = target.position + offset;
		Vector3 position = transform.position;
		// Only x is fixed at 0, so the camera follows the target on y and z but never sideways.
		position.x = 0;
		transform.position = position;
	}
}
