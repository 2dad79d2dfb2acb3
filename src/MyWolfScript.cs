/*
 * Chases a single target. The wolf walks toward it, switches to running after runAfterSeconds, and
 * howls once after howlAfterSeconds, standing still while the howl clip plays. Inside minDistance
 * it plays the attack clip and sound and calls the hit method that matches the target's tag, on
 * every frame it stays in range. WolfHit stops the wolf, plays its death and destroys the object
 * after 3 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**************  MyWolfScript ******************/

[RequireComponent(typeof(AudioSource))]
public class MyWolfScript : MonoBehaviour {
	public AnimationClip howlAnim;
	public AnimationClip walkAnim;
	public AnimationClip idleAnim;
	public AnimationClip runAnim;
	public AnimationClip attackAnim;
	public AnimationClip dieAnim;
	AnimationClip currAnim;
	public AudioClip howlSound;
	public AudioClip attackSound;
	public AudioClip dieSound;
	public Transform target;
	public float walkSpeed = 1.5f;
	public float runSpeed = 4.0f;
	float localSpeed;
	public float minDistance = 1.0f;
	bool isHit;
	public float runAfterSeconds;
	public float howlAfterSeconds;
	bool paused;

	void Start () {
		paused = false;
		currAnim = walkAnim;
		localSpeed = walkSpeed;
		StartCoroutine (WolfHowlAfterSeconds (howlAfterSeconds));
		StartCoroutine (RunAfterSeconds (runAfterSeconds));
	}

	void Update () {
		// Frames where the howl clip is playing skip WolfMove, so the wolf waits until the howl
		// ends.
		if (isHit || animation.IsPlaying (howlAnim.name) || paused)
			return;

		WolfMove ();
	}

	void OnPauseGame ()
	{
		paused = true;
	}

	void OnResumeGame ()
	{
		paused = false;
	}

/* ----------- Coroutine to howl After seconds -------------- */

	IEnumerator WolfHowlAfterSeconds (float seconds)
	{
		yield return new WaitForSeconds (seconds);
		audio.PlayOneShot (howlSound,0.7F);
		// Wrap mode Once keeps the howl from looping, so IsPlaying turns false when it finishes
		// and movement resumes.
		GetComponent<Transform>().animation.wrapMode = WrapMode.Once;
		GetComponent<Transform>().animation.Play (howlAnim.name);
	}
	
	/* --------------- Coroutine for run after seconds ------------*/

	IEnumerator RunAfterSeconds (float seconds)
	{
		yield return new WaitForSeconds (seconds);
		walkAnim = runAnim;
		localSpeed = runSpeed;
	}

	/* ------------ Wolf move -------------*/

	void WolfMove ()
	{
		float localMaxSpeed = localSpeed * Time.deltaTime;
		GetComponent<Transform>().animation.Play (currAnim.name);
		transform.LookAt (target);
		if (Vector3.Distance (transform.position , target.position) <= minDistance) {
			currAnim = attackAnim;
			// The attack sound starts only when the source is silent, so staying in range does not
			// restart it on every frame.
			if(!audio.isPlaying)
				MyPlayOneShot(attackSound,0.7F);
			
			GameObject hitObj = target.gameObject;
		
			// Tag matching is case sensitive, and a target with an unlisted tag is attacked
			// without any hit call. The Goat, Stag and Sheep hit methods ignore every call after
			// the first.
			switch (hitObj.tag) {
			case "Goat":
				MyGoatScript goatPS = hitObj.GetComponent<MyGoatScript>();
				goatPS.GoatHit();
				break;
			case "Stag":
				StagScript stagPS = hitObj.GetComponent<StagScript>();
				stagPS.StagHit();
				break;
			case "Sheep":
				SheepScript SheepPS = hitObj.GetComponent<SheepScript>();
				SheepPS.SheepHit();
				break;
			case "zebra":
				zebraScrpt zebraPS=hitObj.GetComponent<zebraScrpt>();
				zebraPS.zebreHit();
				break;
			case "cow":
				cowScript cowPS=hitObj.GetComponent<cowScript>();
				cowPS.cowHit();
				break;
			}
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position,target.position,localMaxSpeed);
			currAnim = walkAnim;
		}
	}

	public void WolfHit ()
	{
		
		isHit = true;
		audio.PlayOneShot (dieSound,1.0F);
		currAnim = dieAnim;
		GetComponent<Transform>().animation.Play (currAnim.name);
		// Destroy is delayed 3 seconds so the die clip and sound can play first.
		Destroy (gameObject,3.0f);
		GetComponent<Collider>().enabled = false;
	}

	/* My Custom PlayOneShot Audio Function */
	public void MyPlayOneShot (AudioClip clip, float volume)
	{
				
		// Unlike PlayOneShot, this sets the source's own clip and volume and restarts it, so
		// audio.isPlaying reflects this clip.
		audio.clip = clip;
		audio.volume = volume;
		audio.Play ();
	}


}
