using UnityEngine;

/// <summary>
/// The stage-screen camera: circles camTarget at rotationSpeed degrees per second, keeping it in
/// view.
/// </summary>
public class CameraRotate : MonoBehaviour {

	public Transform camTarget;
	public float rotationSpeed = 10;

	void LateUpdate () {
		if (camTarget == null)
			return;
		transform.position = MyCameraRotation.RotatePointAroundPivot (transform.position, camTarget.position, Quaternion.Euler (0, rotationSpeed * Time.deltaTime, 0));
		transform.LookAt (camTarget);
	}
}
