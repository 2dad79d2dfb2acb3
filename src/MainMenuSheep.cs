/*
 * Walks a menu sheep along its waypoint loop and bleats every baaAfterSeconds. Within minDistance
 * of the current waypoint, the frame goes to advancing targetIndex instead of moving. targets must
 * hold at least one Transform.
 */
using UnityEngine;
using System.Collections;

public class MainMenuSheep : MonoBehaviour {
	
	public float walkSpeed = 1.5f;
	public float minDistance = 1.0f;
	public float baaAfterSeconds = 12.0f;
	
	AnimationClip currAnim;
	public Transform[] targets;
	int targetIndex;

	float localSpeed;
	
	public AudioClip sheepSound;
	
	// Use this for initialization
	void Start () {
		localSpeed = walkSpeed;
		targetIndex = 0;
		StartCoroutine(SheepBaaAfterSeconds(baaAfterSeconds));
	}
	
	// Update is called once per frame
	void Update () {
			float step = localSpeed * Time.deltaTime; 
			transform.animation.Play("walk");
			transform.LookAt(targets[targetIndex]);
			if(Vector3.Distance (transform.position, targets[targetIndex].position) <= minDistance)
			{
				// Modulo wraps the loop; with 4 targets, index 3 becomes 0.
				targetIndex = (targetIndex + 1) % targets .Length;
				
			} 
			
			else
			{
					transform.position = Vector3.MoveTowards(transform.position, targets[targetIndex].position, step);
			}
	}
	
	IEnumerator SheepBaaAfterSeconds(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		audio.PlayOneShot(sheepSound, 0.7f);
		// Each run schedules the next, so the sound repeats at a fixed interval while the object
		// is active.
		StartCoroutine(SheepBaaAfterSeconds(baaAfterSeconds));
	}
}
