/*
 * Walks this object in an endless loop through targets, turning to face the current waypoint and
 * moving toward it. It also plays stagSound every soundAfterSeconds, because the sound coroutine
 * starts a fresh copy of itself after each play.
 */
using UnityEngine;
using System.Collections;

public class MainMenuStag : MonoBehaviour {
	public AudioClip stagSound;
	public float walkSpeed = 1.5f;
	public float minDistance = 1.0f;
	AnimationClip currAnim;
	public float soundAfterSeconds = 12.0f;
	public Transform[] targets;
	int targetIndex;
	float localSpeed;

	void Start () {
		localSpeed = walkSpeed;
		targetIndex = 0;
		StartCoroutine(StagSoundAfterSeconds(soundAfterSeconds));
	}
	
	void Update () {
		float localMaxSpeed = localSpeed * Time.deltaTime;
		GetComponent<Transform>().animation.Play ("walk");
		transform.LookAt (targets [targetIndex]);
		if (Vector3.Distance (transform.position , targets [targetIndex].position) <= minDistance) {
			// On the frame a waypoint is reached the object does not move, and the index wraps:
			// with 3 targets, 2 becomes 0.
			targetIndex = (targetIndex + 1) % targets.Length;
		}
		else
		{
			// MoveTowards never overshoots, and each step is walkSpeed times the frame time.
			transform.position = Vector3.MoveTowards(transform.position,targets[targetIndex].position,localMaxSpeed);
		}
	}
	
	IEnumerator StagSoundAfterSeconds (float seconds)
	{
		yield return new WaitForSeconds (seconds);
		audio.PlayOneShot (stagSound,0.7F);
		StartCoroutine(StagSoundAfterSeconds(soundAfterSeconds));
	}
}
