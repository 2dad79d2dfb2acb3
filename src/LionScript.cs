/*
 * Drives a lion that walks toward a target, roars and starts running on timers, attacks whatever
 * it reaches, and dies when LionHit is called. Update skips movement while the lion is hit, paused
 * or roaring. LionMove picks the clip, moves, and on contact plays the attack sound and calls the
 * hit method that matches the target's tag. Start's coroutines share walkAnim and localSpeed with
 * LionMove.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class LionScript : MonoBehaviour {
	public float walkSpeed = 1.5f;
	public float runSpeed = 4.0f;
	public float minDistance = 1.0f;
	
	public AnimationClip roarAnim;
	public AnimationClip walkAnim;
	public AnimationClip idleAnim;
	public AnimationClip runAnim;
	public AnimationClip attackAnim;
	public AnimationClip dieAnim;
	
	AnimationClip currAnim;
	
	public AudioClip roarSound;
	public AudioClip attackSound;
	public AudioClip dieSound;
	
	public Transform target;
	float localSpeed;
	bool isHit = false;
	
	public float runAfterSeconds, roarAfterSeconds;
	
	bool paused;
	
	// Use this for initialization
	void Start () {
		paused = false;
		currAnim = walkAnim;
		localSpeed = walkSpeed;
		StartCoroutine(LionRoarAfterSeconds(roarAfterSeconds));
		StartCoroutine(RunAfterSeconds(runAfterSeconds));
	}
	
	// Update is called once per frame
	void Update () {
		if( isHit == true || animation.IsPlaying(roarAnim.name) == true || paused == true) {
			return;
		}
		
		LionMove();
	}
	
	void OnPauseGame() {
		paused = true;
	}
	
	void OnResumeGame() {
		paused = false;
	}
	
	IEnumerator LionRoarAfterSeconds(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		audio.PlayOneShot(roarSound, 0.7f);
		// WrapMode.Once lets the roar end, and Update holds the lion still for as long as the roar
		// clip is playing.
		transform.animation.wrapMode = WrapMode.Once;
		transform.animation.Play(roarAnim.name);
	}
	
	IEnumerator RunAfterSeconds(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		walkAnim = runAnim;
		localSpeed = runSpeed;
		
	}
	
	void LionMove(){
		
		float step = localSpeed * Time.deltaTime; 
		// This plays the clip chosen on the previous frame, so a switch to attack or walk shows
		// one frame later.
		transform.animation.Play(currAnim.name);
		transform.LookAt(target);
		if(Vector3.Distance (transform.position, target.position) <= minDistance)
		{
			currAnim = attackAnim;		
			// Skipping while audio plays keeps the attack sound from restarting every frame;
			// MyPlayOneShot uses Play so that isPlaying sees it.
			if(!audio.isPlaying){
				MyPlayOneShot(attackSound, 0.7f);
			}

			GameObject g = target.gameObject;
			// Tags match exactly. An unlisted tag leaves the target untouched, and a listed one
			// gets its hit call on every frame the lion stays in range.
			switch (g.tag) {
				case "Goat":
					MyGoatScript goat =	g.GetComponent<MyGoatScript>();
					goat.GoatHit();
					break;

				case "Stag":
					StagScript stag = g.GetComponent<StagScript>();
					stag.StagHit();
					break;

				case "Sheep":
					SheepScript sheep = g.GetComponent<SheepScript>();
					sheep.SheepHit();
					break;

				case "zebra":
					zebraScrpt zebra = g.GetComponent<zebraScrpt>();
					zebra.zebreHit();
					break;

				case "cow":
					cowScript cow = g.GetComponent<cowScript>();
					cow.cowHit();
					break;

				default:
					break;

			}

		} 

		else
		{
				transform.position = Vector3.MoveTowards(transform.position, target.position, step);
				// After RunAfterSeconds this is the run clip.
				currAnim = walkAnim;
		}
	}

	
	/// <summary>
	/// isHit stops Update from moving the lion or replaying clips, and disabling the collider stops
	/// further contacts during the 3 s before the object is destroyed.
	/// </summary>
	public void LionHit() {
		isHit = true;
		audio.PlayOneShot(dieSound, 1.0f);
		currAnim = dieAnim;
		transform.animation.Play(currAnim.name);
		Destroy(this.gameObject, 3.0f);
		collider.enabled = false;
	}
	
	public void MyPlayOneShot(AudioClip clip, float volume) {
		    audio.clip = clip;
		    audio.volume = volume;
		    audio.Play();
	}
}
