/*
 * Loops this object through the targets waypoints, facing and stepping toward one at a time, and
 * repeats zebraaSound every baaAfterSeconds. The repeat works because each run of
 * ZebraSoundAfterSeconds starts the next one after it plays.
 */
using UnityEngine;
using System.Collections;

public class MainmenueZebra : MonoBehaviour {
	public AudioClip zebraaSound;
	public float walkSpeed = 1.5f;
	public float minDistance = 1.0f;
	AnimationClip currAnim;
	public float baaAfterSeconds = 12.0f;
	public Transform[] targets;
	int targetIndex;
	float localSpeed;

	void Start () {
		localSpeed = walkSpeed;
		targetIndex = 0;
		StartCoroutine(ZebraSoundAfterSeconds(baaAfterSeconds));
	}
	
	void Update () {
		float localMaxSpeed = localSpeed * Time.deltaTime;
		GetComponent<Transform>().animation.Play ("walk");
		transform.LookAt (targets [targetIndex]);
		if (Vector3.Distance (transform.position , targets [targetIndex].position) <= minDistance) {
			// Reaching a waypoint only advances the index, which wraps modulo the array length.
			// For example, with 4 targets, 3 becomes 0.
			targetIndex = (targetIndex + 1) % targets.Length;
		}
		else
		{
			// The step is capped at walkSpeed times the frame time, and MoveTowards stops exactly
			// at the waypoint.
			transform.position = Vector3.MoveTowards(transform.position,targets[targetIndex].position,localMaxSpeed);
		}
	}
	
	IEnumerator ZebraSoundAfterSeconds (float seconds)
	{
		yield return new WaitForSeconds (seconds);
		audio.PlayOneShot (zebraaSound,0.7F);
		StartCoroutine(ZebraSoundAfterSeconds(baaAfterSeconds));
	}
}
