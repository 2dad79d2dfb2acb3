/*
 * Runs the main menu through OnGUI: showStages, showHelp and showQuit choose which screen draws,
 * and Update switches the two menu containers to match. On the stage screen, prev and next cycle
 * currStage, and StageManeger shows that stage's predator and sets the lock. The environment
 * buttons swap terrain and skybox and set the flags that pick the scene Play loads. PlayerPrefs
 * hold the volume and unlock flags, and the chosen stage travels through SceneManager.checkLevel.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	public  Texture2D texLevelsBox, texQuitBox, texTitle, texHelp, level_Selection;
	public Texture2D stage1, stage2, stage3,loadingSnow;
	public GUIStyle select_grass,select_Snow,select_Jungle,lockImage;
	public GameObject mainMenuContainer;
	public GameObject stageMenuContainer;
	public CameraRotate stageCam;
	public GUIText txtStage;
	public GameObject wolf, bear, lion;
	public SceneManager sceneManeger;
	public GUISkin guiSkin;
	/// <summary>
	/// True picks scene 1 when Play is pressed; the snow and desert choices clear it.
	/// </summary>
	bool levelGrass=true;
	
	public GameObject grassTerrain, snowTerrain,DesertTerrian;

	
	bool showStages;
	bool showLevelSelection;
	bool showHelp;
	bool showQuit;

	/// <summary>
	/// Start reads the screen size once, and every rect is a fraction of it; at 1280 wide the Play
	/// button sits at x 512 and is 256 across.
	/// </summary>
	float scwidth;
	float scheight;
	
	/// <summary>
	/// Runs from 1 to MaxStages and changes only through the prev and next buttons.
	/// </summary>
	int currStage;
	/// <summary>
	/// StageManeger recomputes this on each Update while the stage screen shows; it picks the
	/// locked or the working Play button.
	/// </summary>
	bool isLocked;
	
	public bool showSnowEnv, showDesertEnv;
	public Material bgSkyBox1,bgSkyBox2;
	
	// Use this for initialization

	void Start () 
	{
		 scwidth = Screen.width;
		 scheight = Screen.height;
		levelGrass = true;
		// Start rewrites this each time, so the prev and next wrap uses 3.
		PlayerPrefs.SetInt("MaxStages", 3);

		// A missing AppVolume counts as 1, and any stored value other than 0 turns sound on.
		AudioListener.volume = (PlayerPrefs.GetInt("AppVolume", 1) == 0)? 0 : 1;
		// The flags are created as 0 only when absent, so an unlock already saved is kept.
		if (!PlayerPrefs.HasKey ("Stage2UnlockFlag")) {
			PlayerPrefs.SetInt ("Stage2UnlockFlag", 0);
		}
		if (!PlayerPrefs.HasKey ("Stage3UnlockFlag")) {
			PlayerPrefs.SetInt ("Stage3UnlockFlag", 0);
		}
		showStages = false;
		showLevelSelection=false;
		showHelp = false;
		showQuit = false;
		currStage = 1;
		mainMenuContainer.SetActive(true);
		stageMenuContainer.SetActive (false);

		showDesertEnv = false;
		showSnowEnv = false;
	}

	void Update()
	{
		// Setting the containers every frame keeps them in step with showStages, whichever button
		// or key changed it.
		if (showStages) 
		{
			mainMenuContainer.SetActive(false);
			stageMenuContainer.SetActive (true);
			StageManeger();
		}
		else
		{
			mainMenuContainer.SetActive(true);
			stageMenuContainer.SetActive (false);
		}
		// On Android, Back closes the innermost screen in the order stages, help, quit; on the
		// bare main menu it opens the quit dialog.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				if(showStages == true)
				{
					showStages = false;
					showLevelSelection = false;
				}
				else if(showHelp == true)
				{
					showHelp = false;
				}
				else if(showQuit == true)
				{
					showQuit = false;
				}
				else
				{
					showQuit = true;
				}
				return;
			}
		}
	}

	void OnGUI()
	{
		// The title draws only off the stage screen; the branches below are exclusive, and stages
		// take precedence.
		if (!showStages) 
		{
			GUI.DrawTexture(new Rect(scwidth*0.2f, scheight*0.1f, scwidth*0.6f, scheight*0.35f), texTitle);
		}
		if(showStages == true)
		{
			ShowStagesMenu();
			// This draws nothing unless showLevelSelection is set, and in that case ShowStagesMenu
			// draws nothing instead.
			showLevelSelectionMethod();
			
		}
		else if(showHelp == true)
		{
			ShowHelpScreen();
		}
		else if(showQuit == true)
		{
			ShowQuitDialogue();
		}	
		else
		{
			ShowMainMenu();
		}

	}
	void StageManeger()
	{
		// Only one predator is active at a time, the camera follows it, and the stage number goes
		// to SceneManager.checkLevel. Stage 1 is never locked; the others need their flag equal to 1.
		switch (currStage) {
		case 1:
			stageCam.camTarget = wolf.transform;
			wolf.SetActive(true);
			bear.SetActive(false);
			lion.SetActive(false);
			SceneManager.checkLevel = 1;
			isLocked = false;
			break;
		case 2:
			stageCam.camTarget = bear.transform;
			bear.SetActive(true);
			wolf.SetActive(false);
			lion.SetActive(false);
			SceneManager.checkLevel = 2;
			// The stage stays locked unless its flag is exactly 1, so a stored 0 shows the locked
			// Play button.
			isLocked = (PlayerPrefs.GetInt("Stage2UnlockFlag") == 1)? false : true;
			
			break;
		case 3:
			stageCam.camTarget = lion.transform;
			lion.SetActive(true);
			wolf.SetActive(false);
			bear.SetActive(false);
			SceneManager.checkLevel = 3;
			isLocked = (PlayerPrefs.GetInt("Stage3UnlockFlag") == 1)? false : true;
			break;
		}
	}


	void ShowMainMenu()
	{
		if(GUI.Button(new Rect(scwidth*0.4f, scheight*0.5f, scwidth*0.2f, scwidth*0.2f), "", guiSkin.GetStyle ("btnPlay") ))
		{
			showStages = true;
		}

		// With the volume at 0 or 1, only one sound button draws, because the && skips GUI.Button
		// for the other. The choice is saved to AppVolume for the next Start.
		if(AudioListener.volume == 1.0 && GUI.Button(new Rect(scwidth*0.29f, scheight*0.8f, scwidth*0.08f, scwidth*0.08f), "", guiSkin.GetStyle ("btnSoundOn") ))
		{
			AudioListener.volume = 0;
			PlayerPrefs.SetInt("AppVolume", 0);
		} 
		else if(AudioListener.volume == 0.0 && GUI.Button(new Rect(scwidth*0.29f, scheight*0.8f, scwidth*0.08f, scwidth*0.08f), "", guiSkin.GetStyle ("btnSoundOff")))
		{
			AudioListener.volume = 1;
			PlayerPrefs.SetInt("AppVolume", 1);
		}

		if(GUI.Button(new Rect(scwidth*0.63f, scheight*0.8f, scwidth*0.08f, scwidth*0.08f), "", guiSkin.GetStyle ("btnMoreGames")))
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Callania+Technology");
		}

	}
	void ShowStagesMenu()
	{
		if(!showLevelSelection){
			// Thumbnail for the current stage; a currStage outside 1 to 3 draws none.
			if (currStage == 1) {
				GUI.DrawTexture (new Rect (scwidth * 0.53f, scheight * 0.83f, scwidth * 0.16f, scwidth * 0.09f * 152f / 252f), stage1);
							
						} else if (currStage == 2) {
				GUI.DrawTexture (new Rect (scwidth * 0.53f, scheight * 0.83f, scwidth * 0.16f, scwidth * 0.09f * 152f / 252f), stage2);
			}
			 else if(currStage == 3){
				GUI.DrawTexture (new Rect (scwidth * 0.53f, scheight * 0.83f, scwidth * 0.16f, scwidth * 0.09f * 152f / 252f), stage3);
			}
			GUI.DrawTexture(new Rect(scwidth*0.01f, scheight*0.01f, scwidth*0.25f, scheight*0.97f),level_Selection);
			// Each environment button sets one of levelGrass, showSnowEnv and showDesertEnv true
			// and the other two false, and activates only its own terrain.
			if(GUI.Button(new Rect(scwidth*0.027f, scheight*0.08f, scwidth*0.23f, scheight*0.29f),"",select_grass))
			{
				Debug.Log("GrassEnvironment");
				RenderSettings.skybox = bgSkyBox1;
				DesertTerrian.SetActive(false);
				snowTerrain.SetActive(false);
				grassTerrain.SetActive(true);
				showSnowEnv = false;
				showDesertEnv = false;
				levelGrass=true;
			}
			if(GUI.Button(new Rect(scwidth*0.027f, scheight*0.375f, scwidth*0.23f, scwidth*0.12f),"",select_Snow))
			{
				RenderSettings.skybox = bgSkyBox1;
				Debug.Log("snowEnvironment");
				DesertTerrian.SetActive(false);
				grassTerrain.SetActive(false);
				snowTerrain.SetActive(true);
				levelGrass = false;
				showDesertEnv = false;
				showSnowEnv = true;
			}
			// This button, styled by lockImage, selects the desert and is the only one that uses
			// bgSkyBox2.
			if(GUI.Button(new Rect(scwidth*0.08f, scheight*0.67f, scwidth*0.1f, scwidth*0.11f),"",lockImage))
			{
				RenderSettings.skybox = bgSkyBox2;
				snowTerrain.SetActive(false);
				grassTerrain.SetActive(false);
				DesertTerrian.SetActive(true);
				levelGrass = false;
				showSnowEnv = false;
				showDesertEnv = true;
				Debug.Log("patanai");
			}
		
			if(GUI.Button(new Rect(scwidth*0.27f, scheight*0.83f, scwidth*0.17f, scwidth*0.06f), "", guiSkin.GetStyle ("btnBack")))
			{
				showStages = false;
			}

			if(GUI.Button(new Rect(scwidth*0.27f, scheight*0.4f, scwidth*0.06f, scwidth*0.1f*152f/252f), "", guiSkin.GetStyle ("btnPreLevel"))){
				// Wraps down: stage 1 goes to MaxStages, so 1 becomes 3 and 3 becomes 2.
				currStage = (currStage == 1)? PlayerPrefs.GetInt("MaxStages") : currStage-1;
			}
			if(isLocked){
				// Pressing the locked Play button does nothing.
				if(GUI.Button(new Rect(scwidth*0.79f, scheight*0.83f, scwidth*0.17f, scwidth*0.1f*152f/252f), "", guiSkin.GetStyle ("btnPlayLocked")))
				{
					
				}
			}else{
				if(GUI.Button(new Rect(scwidth*0.79f, scheight*0.83f, scwidth*0.17f, scwidth*0.1f*152f/252f), "", guiSkin.GetStyle ("btnPlayStage")))
				{
					// Grass loads scene 1, snow loads scene 2, and the separate desert check loads
					// scene 3. After any environment button on this screen, only one of them
					// fires.
					if(levelGrass){
					Application.LoadLevel(1);
					
					}
					else if( showSnowEnv){
					Application.LoadLevel(2);
					}

				if (showDesertEnv)
				{
					 Application.LoadLevel(3);
				}
				}

			}
			if(GUI.Button(new Rect(scwidth*0.9f, scheight*0.4f, scwidth*0.06f, scwidth*0.1f*152f/252f), "", guiSkin.GetStyle ("btnNextLevel"))){
				// Wraps up: with MaxStages at 3, stage 3 goes back to 1.
				currStage = (currStage == PlayerPrefs.GetInt("MaxStages"))? 1 : currStage+1;
				Debug.Log(currStage);
			}

			}
		}
	/// <summary>
	/// A second environment panel that swaps only the grass and snow terrains and loads scene 1 or
	/// 2 from levelGrass alone. Its prev and next buttons pick grass and snow, and the jungle
	/// button only logs.
	/// </summary>
	void showLevelSelectionMethod()
	{
		if(showLevelSelection)
		{
			txtStage.text = "Select Environment";
			GUI.DrawTexture(new Rect(scwidth*0.02f, scheight*0.01f, scwidth*0.25f, scheight*0.97f),level_Selection);
			if(GUI.Button(new Rect(scwidth*0.027f, scheight*0.08f, scwidth*0.23f, scheight*0.29f),"",select_grass))
			{
				Debug.Log("GrassEnvironment");
				snowTerrain.SetActive(false);
				grassTerrain.SetActive(true);
				levelGrass=true;
			}
			if(GUI.Button(new Rect(scwidth*0.027f, scheight*0.375f, scwidth*0.23f, scwidth*0.12f),"",select_Snow))
			{
				Debug.Log("snowEnvironment");
				snowTerrain.SetActive(true);
				grassTerrain.SetActive(false);
				levelGrass = false;
			}
			if(GUI.Button(new Rect(scwidth*0.027f, scheight*0.67f, scwidth*0.23f, scwidth*0.12f),"",select_Jungle))
			{
				Debug.Log("patanai");
			}
			if(GUI.Button(new Rect(scwidth*0.27f, scheight*0.83f, scwidth*0.17f, scwidth*0.06f), "", guiSkin.GetStyle ("btnBack")))
			{
				showLevelSelection = false;
			}

			if(GUI.Button(new Rect(scwidth*0.27f, scheight*0.4f, scwidth*0.06f, scwidth*0.1f*152f/252f), "", guiSkin.GetStyle ("btnPreLevel"))){
				Debug.Log("junglEniv");
				snowTerrain.SetActive(false);
				grassTerrain.SetActive(true);
				levelGrass = true;
			}
			
			// Scene 1 for grass, otherwise scene 2, whatever showDesertEnv holds.
			if(GUI.Button(new Rect(scwidth*0.79f, scheight*0.84f, scwidth*0.17f, scwidth*0.1f*152f/252f), "", guiSkin.GetStyle ("btnPlayStage")))
			{
				if(levelGrass){
				Application.LoadLevel(1);
				}
				else{
					Application.LoadLevel(2);
				}
			}
			if(GUI.Button(new Rect(scwidth*0.9f, scheight*0.4f, scwidth*0.06f, scwidth*0.1f*152f/252f), "", guiSkin.GetStyle ("btnNextLevel"))){
				Debug.Log("snowEnv");
				snowTerrain.SetActive(true);
				grassTerrain.SetActive(false);
				
				levelGrass = false;
			}
			
				
		}
	}
	void ShowHelpScreen()
	{
		GUI.DrawTexture(new Rect(scwidth*0f, scheight*0f, scwidth*1f, scheight*1f), texHelp);
		if(GUI.Button(new Rect(scwidth*0.0f, scheight*0.0f, scwidth*0.08f, scwidth*0.08f), "", guiSkin.GetStyle ("btnBack") ))
		{
			showHelp = false;
		}
	}

	void ShowQuitDialogue()
	{
		// The box spans the full screen width, takes a height derived from that width, and is
		// centred vertically; the x offset works out to 0.
		GUI.DrawTexture(new Rect((scwidth - scwidth*1f)/2f, (scheight - scwidth*1f*720f/1280f)/2f, scwidth*1f, scwidth*1f*720f/1280f), texQuitBox);

		if(GUI.Button(new Rect(scwidth*0.2f, scheight*0.53f, scwidth*0.15f, scwidth*0.15f), "", guiSkin.GetStyle ("btnYes") ))
		{
			// Yes quits the application; No, below, returns to the main menu.
			Application.Quit();
		}

		if(GUI.Button(new Rect(scwidth*0.6f, scheight*0.53f, scwidth*0.15f, scwidth*0.15f), "", guiSkin.GetStyle ("btnNo") ))
		{
			showQuit = false;
		}
		
	}

}
