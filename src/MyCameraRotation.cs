/*
 * Moves the helicopter camera rig. Until positionAcheived is set, it either travels straight to
 * helipos1 or circles toward a side of the target, chosen by the game manager's current wave.
 * After that it orbits the target slowly. Every arrival activates the current gun and sets the
 * static GameManagerScript.HelliReach, and each frame spent still moving clears that flag. The
 * pause and resume handlers freeze and unfreeze Update.
 */
using UnityEngine;

public class MyCameraRotation : MonoBehaviour {
	public Transform target;
	public float rotationSpeed = 5;
	/// <summary>
	/// This value means units per second for the straight move and degrees per second for the orbit
	/// steps.
	/// </summary>
	float positionMoveSpeed = 8;
	/// <summary>
	/// Only the arrival branches set this to true, and nothing in this class sets it back to false
	/// after Start.
	/// </summary>
	[HideInInspector]public bool positionAcheived;
	public Transform helipos1;
	public GunHanddle gunHanddle;
	bool isPaused = false;

	void Start () {
		positionMoveSpeed = 8;
		positionAcheived = false;
	}

	/*---------------- Update --------------*/

	void Update () {
		if (isPaused)
			return;

		if (positionAcheived) {
			HeliMoveNormal ();
		}
		else{
			// The game manager is looked up by name on every frame until the rig arrives.
			GameManagerScript gamemanager = GameObject.Find("GameManager").GetComponent<GameManagerScript>();

			switch(gamemanager.currWave)
			{
			case 1:
				HeliMoveToStartingPosition();
				break;
			case 2:
				HeliMoveToPosition2();
				break;
			case 3:
				HeliMoveToPosition3();
				break;
			case 4:
				HeliMoveToPosition4();
				break;
			case 5:
				HeliMoveToPosition1();
				break;
			case 6:
				HeliMoveToPosition1();
				break;
			// Wave 7, and any wave without a case, leaves the rig where it is.
			case 7:
				break;
			}
		}
	}

	/// <summary>
	/// These methods are never called in this class, so they are reached by name through Unity's
	/// messaging.
	/// </summary>
	void OnPauseGame ()
	{
		isPaused = true;
	}
		
	void OnResumeGame ()
	{
		isPaused = false;
	}

	/*------------------------ Heli Move Normal -------------------------*/

	public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Quaternion angle) {
		// The offset from pivot is rotated and pivot is added back, so the distance to the pivot
		// does not change. Example: point (10,0,0) around the origin with Euler(0,90,0) gives
		// (0,0,-10).
		return angle * (point - pivot) + pivot;
	}

	void HeliMoveNormal ()
	{
		transform.LookAt (target);
		// A negative yaw step each frame turns the rig slowly around the target at a constant
		// radius.
		transform.position = RotatePointAroundPivot(transform.position , target.position , Quaternion.Euler(0,-rotationSpeed * Time.deltaTime,0));
	}

	/*------------------- Heli Move To StartingPposition ------------------------ */

	void HeliMoveToStartingPosition ()
	{
		transform.LookAt (target);

		// The rig moves in a straight line, and being within 1 unit of helipos1 counts as arrival.
		if (Vector3.Distance (transform.position, helipos1.position) <= 1) {
			positionAcheived = true;
			gunHanddle.CurrentGun.SetActive(true);
			GameManagerScript.HelliReach = true;
				}
		else{
			transform.position = Vector3.MoveTowards(transform.position,helipos1.position,positionMoveSpeed * Time.deltaTime);
			GameManagerScript.HelliReach = false;
		}

	}

	void HeliMoveToPosition1 ()
	{
		transform.LookAt (target);

		// Arrival needs matching truncated x values with the rig on the -z side of the target.
		// Example: target x 5.0 and rig x 5.7 both truncate to 5. Because truncation goes toward
		// zero, the band around x 0 runs from -1 to 1.
		if ((int)transform.position.x == (int)target.position.x && transform.position.z < target.position.z) {
			print ("position1 acheived");
			positionAcheived = true;
			gunHanddle.CurrentGun.SetActive(true);
			GameManagerScript.HelliReach = true;
		} else if (transform.position.x > target.position.x) {
			GameManagerScript.HelliReach = false;
			transform.position = RotatePointAroundPivot (transform.position , target.position , Quaternion.Euler(0,positionMoveSpeed * Time.deltaTime,0));
		}
		else{
			GameManagerScript.HelliReach = false;
			transform.position = RotatePointAroundPivot (transform.position , target.position , Quaternion.Euler(0,-positionMoveSpeed * Time.deltaTime,0));
		}
	}

	void HeliMoveToPosition2 ()
	{
		transform.LookAt (target);
		
		// This is the same test on the z axis, with arrival on the +x side of the target.
		if ((int)transform.position.z == (int)target.position.z && transform.position.x > target.position.x) {
			print ("position2 acheived");
			positionAcheived = true;
			gunHanddle.CurrentGun.SetActive(true);
			GameManagerScript.HelliReach = true;
		} else if (transform.position.z > target.position.z) {
			GameManagerScript.HelliReach = false;
			transform.position = RotatePointAroundPivot (transform.position , target.position , Quaternion.Euler(0,positionMoveSpeed * Time.deltaTime,0));
		}
		else{
			GameManagerScript.HelliReach = false;
			transform.position = RotatePointAroundPivot (transform.position , target.position , Quaternion.Euler(0,-positionMoveSpeed * Time.deltaTime,0));
		}
	}

	void HeliMoveToPosition3 ()
	{
			transform.LookAt (target);
		
			// Arrival is on the +z side, with the truncated x values matching.
			if ((int)transform.position.x == (int)target.position.x && transform.position.z > target.position.z) {
			print ("position3 acheived");
			positionAcheived = true;
			gunHanddle.CurrentGun.SetActive(true);
			GameManagerScript.HelliReach = true;
			} else if (transform.position.x < target.position.x) {
			GameManagerScript.HelliReach = false;
			transform.position = RotatePointAroundPivot (transform.position , target.position , Quaternion.Euler(0,positionMoveSpeed * Time.deltaTime,0));
		}
		else{
			GameManagerScript.HelliReach = false;
			transform.position = RotatePointAroundPivot (transform.position , target.position , Quaternion.Euler(0,-positionMoveSpeed * Time.deltaTime,0));
			}

	}

	void HeliMoveToPosition4 ()
	{
				transform.LookAt (target);
		
				// Arrival is on the -x side, with the truncated z values matching.
				if ((int)transform.position.z == (int)target.position.z && transform.position.x < target.position.x) {
						print ("position4 acheived");
						positionAcheived = true;
						gunHanddle.CurrentGun.SetActive(true);
						GameManagerScript.HelliReach = true;
				} else if (transform.position.z < target.position.z) {
			GameManagerScript.HelliReach = false;
						transform.position = RotatePointAroundPivot (transform.position, target.position, Quaternion.Euler (0, positionMoveSpeed * Time.deltaTime, 0));
				} else {
			GameManagerScript.HelliReach = false;
						transform.position = RotatePointAroundPivot (transform.position, target.position, Quaternion.Euler (0, -positionMoveSpeed * Time.deltaTime, 0));
				}
	}

}
