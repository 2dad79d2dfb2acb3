/*
 * Orbits this object around target in LateUpdate, lowering the yaw by 0.1 degree on each unpaused
 * frame at a fixed distance and clamped pitch. Each frame it finds the object tagged Player and
 * stops while its GameManagerScript reports isPaused.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour 
{
	public Transform target;
	public float distanceMin = 10;
	public float distanceMax = 15;
	public float yMinLimit = -40f;
	public float yMaxLimit = 80f;
	
	private float x = 0.0f;
	private float y = 0.0f;
	float distanceCurrent;
	float distanceInitial = 12.5F;
	
	void Start () 
	{
	}
	
	void LateUpdate () 
	{
		GameManagerScript gamemanager = GameObject.FindWithTag("Player").GetComponent<GameManagerScript>();
		
		if(gamemanager.isPaused)
			return;
		
		// The step is per frame and is not scaled by Time.deltaTime, so the orbit speed follows
		// the frame rate.
		x -= 0.1f;
		// distanceCurrent starts at 0, so the clamp lifts it to distanceMin: 0 becomes 10 with the
		// defaults.
		distanceCurrent = Mathf.Clamp(distanceCurrent, distanceMin , distanceMax);
		y = ClampAngle(y, yMinLimit, yMaxLimit);
		
		Quaternion rotation = Quaternion.Euler(y, x, 0);
		// Example: the offset (0,0,-10) is rotated by rotation and then shifted by
		// target.position.
		Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distanceCurrent) + target.position;
		
		transform.rotation = rotation;
		transform.position = position;
	}
	
	static float ClampAngle (float angle, float min, float max) 
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
