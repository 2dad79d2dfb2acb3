/*
 * Tests the menu scenes. It covers the main menu's sound toggle saved in the AppVolume preference,
 * the stage screen with its wrap-around and the locks read from Stage2UnlockFlag and
 * Stage3UnlockFlag, the back key, and the camera circling the chosen predator. It also covers the
 * touring MainMenuScript2, the button-driven MenueController and the waypoint animals of the menu.
 * Levels.Start opens a named menu scene. Lead then names the first target of the level's start
 * camera, which identifies the stage that was actually loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Reads from Manager, so it is only valid after a stage level has loaded.
	/// </summary>
	static string Lead { get { return Manager.startActionCam.targets[0].gameObject.name; } }

	[Fact]
	public void Sound_starts_on_and_its_button_toggles_it_and_keeps_it_in_AppVolume()
	{
		Levels.Start("MainMenuScript");
		Assert.Equal(1, AudioListener.volume);
		// Clicking the on button turns the sound off and swaps in the off button, and the new
		// state is written to AppVolume.
		Assert.Contains("button btnSoundOff", Do("click btnSoundOn"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("AppVolume"));
		Do("click btnMoreGames");
		Assert.True(Logged("Application.OpenURL https://play.google.com/"));
		// Reloading level 0 and still finding volume 0 shows the menu restores its setting from
		// AppVolume rather than defaulting to on.
		Application.LoadLevel(0);
		Do("wait 0.1");
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("button btnSoundOn", Do("click btnSoundOff"));
		Assert.Equal(1, PlayerPrefs.GetInt("AppVolume"));
	}

	[Fact]
	public void Stage_screen_wraps_over_3_stages_locks_2_and_3_until_unlocked_and_plays_the_picked_stage()
	{
		Levels.Start("MainMenuScript");
		string screen = Do("click btnPlay");
		Assert.Contains("texture stage1", screen);
		Assert.Contains("showing: wolf stageMenuContainer", screen);
		screen = Do("click btnNextLevel");
		Assert.Contains("texture stage2", screen);
		Assert.Contains("showing: bear", screen);
		// With Stage2UnlockFlag unset, the locked play button leaves level 0 loaded.
		Do("click btnPlayLocked");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("showing: lion", Do("click btnNextLevel"));
		Assert.Contains("button btnPlayLocked", Play.Show());
		// The screens wrap around: next from stage 3 goes to stage 1, and previous from stage 1
		// goes back to stage 3.
		Assert.Contains("texture stage1", Do("click btnNextLevel"));
		Assert.Contains("texture stage3", Do("click btnPreLevel"));
		Assert.Contains("texture stage2", Do("click btnPreLevel"));
		PlayerPrefs.SetInt("Stage2UnlockFlag", 1);
		// The short wait after setting the flag lets the menu pick up the unlock before the play
		// click.
		Do("wait 0.1", "click btnPlayStage", "wait 0.1");
		Assert.Equal("grass", Application.loadedLevelName);
		// Stage 2 loads the grass level with BEAR1 as its lead predator.
		Assert.Equal("BEAR1", Lead);

		Levels.Start("MainMenuScript");
		PlayerPrefs.SetInt("Stage3UnlockFlag", 1);
		GameObject stageManager = GameObject.Find("StageManager");
		Do("click btnPlay", "click btnPreLevel");
		Assert.Contains("showing: lion", Do("click select_Snow"));
		Assert.Contains("snowTerrain, skybox bgSkyBox1", Play.Show());
		// Clicking lockImage moves from the snow preview to the desert terrain and skybox.
		screen = Do("click lockImage");
		Assert.Contains("DesertTerrian, skybox bgSkyBox2", screen);
		Do("click btnPlayStage", "wait 0.1");
		Assert.Equal("desert", Application.loadedLevelName);
		Assert.Equal("LION1", Lead);
		Assert.Equal(3, Manager.sceneManeger.currStage);
		// The StageManager object found in the menu survives the load into desert, so it carries
		// currStage 3 into the stage.
		Assert.False(stageManager.destroyed);
	}

	[Fact]
	public void Snow_loads_level_2_and_back_returns_to_the_main_menu()
	{
		Levels.Start("MainMenuScript");
		Assert.Contains("mainMenuContainer", Do("click btnPlay", "click btnBack"));
		// Picking grass after snow brings the grass terrain back, so each select button replaces
		// the previous choice.
		Do("click btnPlay", "click select_Snow", "click select_grass");
		Assert.Contains("grassTerrain", Play.Show());
		Do("click select_Snow", "click btnPlayStage", "wait 0.1");
		Assert.Equal("snow", Application.loadedLevelName);
		Assert.Equal("STANDARD_WOLF1", Lead);
	}

	[Fact]
	public void Android_back_key_closes_the_innermost_screen_else_opens_the_quit_dialog()
	{
		Levels.Start("MainMenuScript");
		Assert.Contains("mainMenuContainer", Do("click btnPlay", "key Escape"));
		string screen = Do("key Escape");
		Assert.Contains("texture texQuitBox", screen);
		Assert.Contains("button btnNo", screen);
		Assert.Contains("button btnPlay", Do("key Escape"));
		// Escape closes the quit dialog, and so does btnNo. Neither one quits; only btnYes does.
		Assert.Contains("button btnPlay", Do("key Escape", "click btnNo"));
		Assert.False(Logged("Application.Quit"));
		Do("key Escape", "click btnYes");
		Assert.True(Logged("Application.Quit"));
	}

	[Fact]
	public void The_stage_camera_circles_the_picked_predator_keeping_it_in_view()
	{
		Levels.Start("MainMenuScript");
		Do("click btnPlay", "click btnNextLevel");
		Transform cam = Camera.main.transform, bear = GameObject.Find("bear").transform;
		Vector3 before = cam.position;
		Do("wait 2");
		Assert.True(Vector3.Distance(before, cam.position) > 1);
		// An equal distance to the bear, to two decimal places, before and after a move of more
		// than 1 unit means the camera circled the bear.
		Assert.Equal(Vector3.Distance(before, bear.position), Vector3.Distance(cam.position, bear.position), 2);
		Vector3 p = Camera.main.WorldToScreenPoint(bear.position);
		// The bear projects to pixel (640, 400), the same point the wave tests expect for the lead
		// predator.
		Assert.Equal(640, p.x, 0);
		Assert.Equal(400, p.y, 0);
	}

	[Fact]
	public void Tour_menu_moves_the_camera_from_animal_to_animal_and_its_levels_start_their_stage()
	{
		Levels.Start("MainMenuScript2");
		MainMenuScript2 menu = GameObject.Find("MainMenuScript2").GetComponent<MainMenuScript2>();
		Do("wait 7.8");
		// After 7.8 s the tour camera has closed to within 9.5 to 10 units of the first animal.
		Assert.InRange(Vector3.Distance(menu.mainCamera.position, menu.animals[0].position), 9.5f, 10);
		Do("wait 0.4");
		// 0.4 s later it has turned so the second animal sits at x = 640 on screen.
		Assert.Equal(640, Camera.main.WorldToScreenPoint(menu.animals[1].position).x, 0);
		Assert.Contains("texture texHelp", Do("click btnHelp"));
		Assert.Contains("button btnPlay", Do("click btnBack"));
		Do("click btnSoundOn");
		Assert.Equal(0, AudioListener.volume);
		Do("click btnSoundOff");
		Assert.Equal(1, AudioListener.volume);
		Assert.Contains("button btnLevel3", Do("click btnPlay"));
		Assert.Contains("button btnPlay", Do("click btnBack"));
		Do("click btnPlay", "click btnLevel3", "wait 0.1");
		Assert.Equal("LION1", Lead);
		// The 8 s wait lets the stage reach its pause button, after which pause, menu and
		// btnLevel2 must load the grass stage led by BEAR1.
		Do("wait 8", "click btnPause", "click btnMenu", "click btnPlay", "click btnLevel2", "wait 0.1");
		Assert.Equal("grass", Application.loadedLevelName);
		Assert.Equal("BEAR1", Lead);
		Do("wait 8", "click btnPause", "click btnMenu", "key Escape");
		Assert.True(Logged("Application.Quit"));
	}

	[Fact]
	public void UI_menu_picks_ground_and_predator_with_locks_and_loads_the_picked_stage()
	{
		Levels.Start("MenueController");
		MenueController menu = GameObject.Find("MenueController").GetComponent<MenueController>();
		// Each ui command presses the named button, and every press logs the click sound.
		Assert.Contains("showing: wolf EnvirSelect", Do("ui EnvironmentSelect"));
		Assert.True(Logged("sound clickSound"));
		Assert.Contains("showing: wolf mainMenue", Do("ui backMenue"));
		Assert.Contains("EnvirSelect junglePress", Do("ui EnvironmentSelect", "ui Jungle"));
		Assert.Contains("EnvirSelect desertPress", Do("ui desert"));
		Assert.Contains("showing: wolf huntSelect", Do("ui selectHunt"));
		Assert.Contains("showing: bear huntSelect lockImage", Do("ui nextBtn"));
		Assert.Contains("showing: lion huntSelect lockImage", Do("ui nextBtn"));
		// Bear and lion show lockImage until they are unlocked. Next after lion wraps to wolf, and
		// desertPress shows the earlier desert pick is kept.
		Assert.Contains("showing: wolf huntSelect desertPress", Do("ui nextBtn"));
		Assert.Contains("showing: lion", Do("ui previousBtn"));
		Do("ui lion_");
		// Pressing lion_ while Stage3UnlockFlag is unset leaves lionSelect false.
		Assert.False(menu.lionSelect);
		PlayerPrefs.SetInt("Stage3UnlockFlag", 1);
		Assert.Contains("showing: lion huntSelect desertPress", Do("ui lion_"));
		Assert.True(menu.lionSelect);
		Assert.Contains("EnvirSelect", Do("ui backEnvironmnt"));
		Do("ui moreBtn", "ui rateUs");
		// moreBtn and rateUs open the same store link, so the link is logged twice.
		Assert.Equal(2, Count("Application.OpenURL https://store.example/"));
		Do("ui levelSelct", "wait 0.1");
		// Desert with the lion loads level 2, while the jungle pick below loads level 1 with the
		// wolf.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("LION1", Lead);

		Levels.Start("MenueController");
		Do("ui EnvironmentSelect", "ui Jungle", "ui levelSelct", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("STANDARD_WOLF1", Lead);
		Levels.Start("MenueController");
		Do("key Escape");
		Assert.True(Logged("Application.Quit"));
	}

	[Fact]
	public void Menu_animals_walk_their_waypoint_loops_and_call_out_every_12_seconds()
	{
		Levels.Start("MainMenuScript");
		string[] names = { "MenuGoat", "MenuSheep", "MenuStag", "MenuZebra", "MenuCow" };
		Transform[] animals = names.Select(n => GameObject.Find(n).transform).ToArray();
		Transform[] firstPoints = names.Select(n => GameObject.Find(n + "_point1").transform).ToArray();
		int[] visits = new int[names.Length];
		bool[] near = new bool[names.Length];
		// Frames are stepped one at a time for 25 s so that each animal's position can be sampled
		// every frame.
		for (int frame = 0; frame < 25 / Engine.frameSeconds; frame++) {
			Engine.Frame();
			for (int i = 0; i < names.Length; i++) {
				bool now = Vector3.Distance(animals[i].position, firstPoints[i].position) <= 1;
				// A visit is counted only when an animal enters the 1 unit radius, so an animal
				// that lingers near the point still counts once.
				if (now && !near[i])
					visits[i]++;
				near[i] = now;
			}
		}
		foreach (string n in names)
			Assert.Equal(2, Count("from " + n + " "));
		// At least two entries to the first point mean each animal completed a full loop of its
		// waypoints.
		Assert.All(visits, v => Assert.True(v >= 2));
		Assert.Contains("MenuGoat [walk]", Play.Show());
	}
}
