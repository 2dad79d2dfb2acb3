/*
 * Runs a main menu in which a camera tours the animals while OnGUI draws a title and one of the
 * main, levels or help screens. Every camduration seconds a self-restarting coroutine moves
 * animalIndex on and restores localSpeed. Update turns the camera toward that animal and slides it
 * over the ground until it is within 10 units, then zeroes the speed. Each level button writes its
 * stage to SceneManager.checkLevel before loading scene 1.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript2 : MonoBehaviour {

	public Transform mainCamera;
	public Transform[] animals;
	int animalIndex;

	public float camduration;
	public float camSpeed;

	/// <summary>
	/// Arrival zeroes this, and only the coroutine gives back camSpeed, so the camera waits at the
	/// animal until the next switch.
	/// </summary>
	float localSpeed;

	public  Texture2D texLevelsBox;
	public  Texture2D texTitle;
	public  Texture2D texHelp;

	public GUISkin guiSkin;
	
	bool showLevels;
	bool showHelp;

	/// <summary>
	/// Start reads the screen size once and never updates it.
	/// </summary>
	float scwidth;
	float scheight;

	// Use this for initialization
	void Start () 
	{
		scwidth = Screen.width;
		scheight = Screen.height;
		animalIndex = 0;
		localSpeed = camSpeed;
		StartCoroutine(MoveCameraToObject (camduration));
		showLevels = false;
		showHelp = false;
	}

	// Update is called once per frame
	void Update () 
	{
		// animals needs at least one entry, or indexing it throws.
		mainCamera.LookAt(animals[animalIndex]);
		float step = localSpeed * Time.deltaTime; 
		if(Vector3.Distance(mainCamera.position, animals[animalIndex].position) <= 10.0f)
		{
			localSpeed=0;
		}
		else{
			Vector3 tmp = Vector3.MoveTowards(mainCamera.position, animals[animalIndex].position, step);
			// Only x and z follow the target; moving from y 5 toward an animal at y 0, the camera
			// stays at y 5.
			mainCamera.position = new Vector3(tmp.x, mainCamera.position.y, tmp.z);
		}

	}

	void OnGUI()
	{
		GUI.DrawTexture(new Rect(scwidth*0.0f, scheight*0.0f, scwidth*0.6f, scheight*0.35f), texTitle);

		if(showLevels == true)
		{
			ShowLevelsMenu();
		}
		else if(showHelp == true)
		{
			ShowHelpScreen();
		}
		else
		{
			ShowMainMenu();
		}

	}

	IEnumerator MoveCameraToObject(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		// Starting the next run before advancing keeps the tour looping; with 3 animals, index 2
		// wraps to 0.
		StartCoroutine(MoveCameraToObject (camduration));
		animalIndex = (animalIndex +1) % animals.Length;
		localSpeed = camSpeed;
		
	}

	void ShowMainMenu()
	{
		if(GUI.Button(new Rect(scwidth*0.1f, scheight*0.4f, scwidth*0.25f, scwidth*0.25f), "", guiSkin.GetStyle ("btnPlay") ))
		{
			showLevels = true;
		}

		// This toggle is not written to PlayerPrefs, so the next start does not restore it.
		if(AudioListener.volume == 1.0 && GUI.Button(new Rect(scwidth*0.8f, scheight*0.1f, scwidth*0.15f, scwidth*0.15f), "", guiSkin.GetStyle ("btnSoundOn") ))
		{
			AudioListener.volume = 0;
		} 
		else if(AudioListener.volume == 0.0 && GUI.Button(new Rect(scwidth*0.8f, scheight*0.1f, scwidth*0.15f, scwidth*0.15f), "", guiSkin.GetStyle ("btnSoundOff")))
		{
			AudioListener.volume = 1;
		}

		if(GUI.Button(new Rect(scwidth*0.8f, scheight*0.4f, scwidth*0.15f, scwidth*0.15f), "", guiSkin.GetStyle ("btnHelp") ))
		{
			showHelp = true;
		}

		if (Application.platform == RuntimePlatform.Android)
		{
			// This check sits inside ShowMainMenu, so holding Back quits only from the main
			// screen.
			if (Input.GetKey (KeyCode.Escape))
			{
				Application.Quit();
				return;
			}
		}
	}

	void ShowLevelsMenu()
	{
		GUI.DrawTexture(new Rect(scwidth*0.0f, scheight*0.3f, scwidth*1.0f, scheight*0.6f), texLevelsBox);

		if(GUI.Button(new Rect(scwidth*0.13f, scheight*0.35f, scwidth*0.1f, scheight*0.1f), "", guiSkin.GetStyle ("btnBack") ))
		{
			showLevels = false;
		}
		
		// All three level buttons load scene 1 and differ only in the stage they put in checkLevel.
		if(GUI.Button(new Rect(scwidth*0.2f, scheight*0.53f, scwidth*0.15f, scwidth*0.15f), "", guiSkin.GetStyle ("btnLevel1") ))
		{
			SceneManager.checkLevel = 1;
			Application.LoadLevel (1);
		}

		if(GUI.Button(new Rect(scwidth*0.4f, scheight*0.53f, scwidth*0.15f, scwidth*0.15f), "", guiSkin.GetStyle ("btnLevel2") ))
		{
			SceneManager.checkLevel = 2;
			Application.LoadLevel (1);
		}

		if(GUI.Button(new Rect(scwidth*0.6f, scheight*0.53f, scwidth*0.15f, scwidth*0.15f), "", guiSkin.GetStyle ("btnLevel3") ))
		{
			SceneManager.checkLevel = 3;
			Application.LoadLevel (1);
		}
	}

	void ShowHelpScreen()
	{
		GUI.DrawTexture(new Rect(scwidth*0.0f, scheight*0.0f, scwidth*1.0f, scheight*1.0f), texHelp);
		if(GUI.Button(new Rect(scwidth*0.0f, scheight*0.0f, scwidth*0.08f, scwidth*0.08f), "", guiSkin.GetStyle ("btnBack") ))
		{
			showHelp = false;
		}
	}
}
