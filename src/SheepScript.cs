/*
 * Walks the sheep through its targets loop, choosing the idle clip on arrival at a waypoint and
 * the walk clip while moving. A timed coroutine later swaps walking for the run clip and runSpeed,
 * and another plays the sheep sound once. SheepHit ends movement permanently, plays the die clip
 * at full volume and disables the collider.
 */
using UnityEngine;
using System.Collections;

public class SheepScript : MonoBehaviour {
	public AnimationClip walkAnim;
	public AnimationClip idleAnim;
	public AnimationClip runAnim;
	public AnimationClip dieAnim;
	public GameObject heliPlayer;
	public GameObject deadCam;
	public Camera asActionCam;
	public AudioClip sheepSound;
	public float walkSpeed = 1.5f;
	public float runSpeed = 3f;
	public float minDistance = 1.0f;
	AnimationClip currAnim;
	public float runAfterSeconds = 12.0f;
	public float soundAfterSeconds = 12.0f;
	public Transform[] targets;
	float localSpeed;
	int targetIndex;
	bool isHit;
	bool isPaused;

	void Start () {
		currAnim = walkAnim;
		localSpeed = walkSpeed;
		targetIndex = 0;
		StartCoroutine(RunAfterSeconds(runAfterSeconds));
		StartCoroutine(SheepSoundAfterSeconds(soundAfterSeconds));
	}
	
	void Update () {
		// This early return keeps Update from replacing the die clip or moving the body after a
		// hit.
		if (isHit || isPaused) 
			return;
		
		float localMaxSpeed = localSpeed * Time.deltaTime;
		GetComponent<Transform>().animation.Play (currAnim.name);
		transform.LookAt (targets [targetIndex]);
		if (Vector3.Distance (transform.position , targets [targetIndex].position) <= minDistance) {
			currAnim = idleAnim;
			// Wraps the index: with 5 targets, 4 becomes 0.
			targetIndex = (targetIndex + 1) % targets.Length;
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position,targets[targetIndex].position,localMaxSpeed);
			currAnim = walkAnim;
		}
	}
	
	void OnPauseGame ()
	{
		isPaused = true;
	}

	void OnResumeGame ()
	{
		isPaused = false;
	}

	IEnumerator SheepSoundAfterSeconds (float seconds)
	{
		yield return new WaitForSeconds (seconds);
		audio.PlayOneShot (sheepSound,0.7F);
	}

	IEnumerator RunAfterSeconds (float seconds)
	{
		yield return new WaitForSeconds (seconds);
		// Replacing walkAnim means the walk branch in Update plays the run clip from now on.
		walkAnim = runAnim;
		localSpeed = runSpeed;
	}

	IEnumerator WaittToDie (float seconds)
	{
		yield return new WaitForSeconds (seconds);
	}

	public void SheepHit ()
	{
		// A wolf calls this on every frame it stays in range, so only the first call has any
		// effect.
		if (isHit)
			return;
		
		isHit = true;
		audio.PlayOneShot (sheepSound,1.0F);
		currAnim = dieAnim;
		GetComponent<Transform>().animation.Play (currAnim.name);
		GetComponent<Collider>().enabled = false;
		StartCoroutine (WaittToDie (currAnim.length));
	}
}
