/*
 * Moves a goat model toward one target Transform through the Rigidbody on this object, holds it
 * idle inside posDistance, and plays the die clip once another component sets isHit. After
 * runAfterSeconds a coroutine swaps in the run clip and run speed. GoatMove reads that swap back
 * when the goat leaves the radius.
 */
using UnityEngine;
using System.Collections;

public class GoatScript : MonoBehaviour
{
	public float walkSpeed = 1.5f;
	public float runSpeed = 3.0f;
	public float posDistance = 1.0f;
	public float runAfterSeconds = 8.0f;

	public Transform position1;
	public Transform model; //child model variable in unity(used for rotation)

	//Animations for goat
	public AnimationClip walkAnim;
	public AnimationClip idleAnim;
	public AnimationClip runAnim;
	public AnimationClip dieAnim;
	
	AnimationClip currAnim;
	float localSpeed;
	/// <summary>
	/// Only GoatHit sets this, so the die clip starts on a single frame and later frames fall
	/// through to the empty GoatDead.
	/// </summary>
	bool isDead = false;
	
	[HideInInspector]
	public bool isHit = false;
	
	// Use this for initialization
	void Start () {
		localSpeed = walkSpeed;
		Debug.Log("wait start");
		StartCoroutine(RunAfterSeconds(runAfterSeconds));
		Debug.Log("This gets called after starting the Coroutine");
	}
	
	// Update is called once per frame
	void Update () {
		if(isHit == false && isDead == false) {
			GoatMove();
		}
		else if (isHit == true && isDead == false) {
			GoatHit();
		}
		else {
			GoatDead();
		}
	}
	
	IEnumerator RunAfterSeconds(float seconds)
	{
		Debug.Log("waiting");
		yield return new WaitForSeconds(seconds);
		Debug.Log("wait end");	
		// Overwriting walkAnim makes every later move frame play the run clip, and GoatMove
		// compares walkAnim with runAnim to tell that the run phase has begun.
		walkAnim = runAnim;
		localSpeed = runSpeed;
		currAnim = runAnim;
	}
	
	void GoatMove() {
		if(Vector3.Distance(model.position, position1.position) <= posDistance)
		{
			// Zeroing localSpeed holds the goat; leaving the radius again takes back its speed.
			localSpeed = 0;
			model.animation.Play(idleAnim.name);
		}
		else
		{
			if (localSpeed == 0)
				localSpeed = (walkAnim == runAnim)? runSpeed : walkSpeed;
			model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(position1.position-model.position), Time.deltaTime * 9f);
			model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
			// Eulers are flattened to yaw first, so the goat moves level; at speed 1.5 and 0.02 s
			// frames it advances 0.03 units.
			Vector3 forwardMove = model.TransformDirection (0, 0, localSpeed);
			rigidbody.MovePosition(rigidbody.position + forwardMove*Time.deltaTime);
			
			model.animation.Play(walkAnim.name);
		}
	}
	
	void GoatHit() {
		model.animation.Play(dieAnim.name);
		isDead = true;
	}
	
	void GoatDead() {
		
	}
}
