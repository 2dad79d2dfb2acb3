using UnityEngine;

/// <summary>
/// The intro camera of each wave. While its object is on it keeps the first of targets in view.
/// </summary>
public class StartActionCamera : MonoBehaviour {

	public Transform[] targets;

	void LateUpdate () {
		if (targets != null && targets.Length > 0 && targets [0] != null)
			transform.LookAt (targets [0]);
	}
}
