/*
 * Survives scene loads and copies the static checkLevel, set by the menu before loading, into
 * currStage. Start runs only once, so later loads do not update currStage.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {

	public static int checkLevel;
	public int currStage;

	void Start () {

		DontDestroyOnLoad (gameObject);
		currStage = checkLevel;
	
	}

	void Update () {
	
	}
}
