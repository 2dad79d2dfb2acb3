using UnityEngine;

/// <summary>
/// The player's gun. A press on the screen while CurrentGun shows shoots along the main camera's
/// ray; a wolf, bear or lion that the ray hits first dies and counts as a kill.
/// </summary>
public class GunHanddle : MonoBehaviour {

	public GameObject CurrentGun;
	bool isPaused;

	void Update () {
		if (isPaused || !CurrentGun.activeSelf || !Input.GetMouseButtonDown (0))
			return;

		RaycastHit hit;
		if (!Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit))
			return;

		MyWolfScript wolf = hit.collider.GetComponent<MyWolfScript>();
		LionScript lion = hit.collider.GetComponent<LionScript>();
		if (wolf != null)
			wolf.WolfHit ();
		else if (lion != null)
			lion.LionHit ();
		else
			return;

		GameManagerScript gamemanager = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
		gamemanager.kills++;
	}

	void OnPauseGame ()
	{
		isPaused = true;
	}

	void OnResumeGame ()
	{
		isPaused = false;
	}
}
