/*
 * Tests the wave flow run by GameManagerScript. The stage opens with a view of the lead predator
 * for about 5 s, the helicopter flies in, and the gun arrives at about 8 s, after which taps can
 * kill. The kill counter and timer must meet the wave target before time runs out, and each
 * cleared wave hands over to the next 5 s later. Stages end with completion and unlocks after wave
 * 6, or game over on timeout. The tests also cover the pause button, which stops time, and the
 * back key, which pauses scripts while time keeps running.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests : GameTest
{
	[Fact]
	public void Stage_start_shows_the_lead_predator_then_the_heli_flies_in_and_the_timer_runs()
	{
		GameManagerScript gm = Hunt(1);
		Assert.True(gm.isViewMode);
		Assert.False(gm.heliPlayer.activeSelf);
		Assert.False(Gun.activeSelf);
		// The start camera must target the wave 1 instance of STANDARD_WOLF1, not some other
		// object with that name.
		Assert.Same(gm.stage1Wave1.transform.FindChild("STANDARD_WOLF1"), gm.startActionCam.targets[0]);
		Do("wait 2");
		Vector3 lead = Camera.main.WorldToScreenPoint(gm.startActionCam.targets[0].position);
		// At 2 s the lead predator sits within 10 pixels of screen point (640, 400).
		Assert.InRange(lead.x, 630, 650);
		Assert.InRange(lead.y, 390, 410);
		// At 5.1 s the view has ended and the HUD is up, but the gun has not yet appeared.
		string screen = Do("wait 3.1");
		Assert.False(gm.isViewMode);
		Assert.False(gm.startActionCam.gameObject.activeSelf);
		Assert.Contains("button btnPause", screen);
		Assert.Contains("label \"Wave 1\"", screen);
		Assert.DoesNotContain("Gun", screen);
		Do("wait 3");
		Assert.True(Gun.activeSelf);
		Assert.Contains("label \"Timer 28", Do("wait 1"));
		// The "Wave 1" label is gone by 10.1 s.
		Assert.DoesNotContain("\"Wave 1\"", Do("wait 1"));
	}

	[Fact]
	public void A_tap_on_a_wolf_kills_it_and_counts_it_and_a_miss_changes_nothing()
	{
		Hunt(1);
		WaitFor(() => Gun.activeSelf);
		// A tap at (5, 795) hits nothing, so the count stays at 0 of the wave's target of 3.
		Assert.Contains("label \"Killed: 0/3\"", Do("tap 5 795"));
		GameObject wolf = GameObject.Find("STANDARD_WOLF1");
		Assert.Contains("label \"Killed: 1/3\"", Tap(wolf));
		Assert.Contains("STANDARD_WOLF1 [die]", Play.Show());
		Assert.False(wolf.GetComponent<Collider>().enabled);
		// Tapping the dead wolf again is ignored, because its collider is now disabled.
		Assert.Contains("label \"Killed: 1/3\"", Tap(wolf));
		Do("wait 3");
		// The dead wolf is removed from the scene within 3 s.
		Assert.Null(GameObject.Find("STANDARD_WOLF1"));
	}

	[Fact]
	public void The_gun_holds_fire_while_paused_and_before_the_heli_arrives()
	{
		GameManagerScript gm = Hunt(3);
		GameObject lion = GameObject.Find("LION1");
		// At 5.1 s the view is over but the gun has not arrived yet, so this tap must not count as
		// a kill.
		Do("wait 5.1");
		Tap(lion);
		Assert.Equal(0, gm.kills);
		WaitFor(() => Gun.activeSelf);
		Do("click btnPause");
		Tap(lion);
		Assert.Equal(0, gm.kills);
		Do("click btnResume");
		Assert.Contains("label \"Killed: 1/3\"", Tap(lion));
	}

	[Fact]
	public void Meeting_the_target_clears_the_wave_and_the_next_starts_5_seconds_later()
	{
		GameManagerScript gm = Hunt(1);
		GameObject wave1 = gm.stage1Wave1;
		ClearWave();
		string screen = Do("wait 0.1");
		Assert.Contains("label \"Wave1 Cleared\"", screen);
		// ClearWave ends the wave without counting any kills.
		Assert.Contains("Killed: 0/3", screen);
		Do("wait 4.8");
		Assert.False(gm.isViewMode);
		screen = Do("wait 0.2");
		// The next wave starts between 4.9 s and 5.1 s after the clear. By then wave 1 is
		// destroyed and the view is on STANDARD_WOLF2.
		Assert.True(gm.isViewMode);
		Assert.True(wave1.destroyed);
		Assert.True(gm.stage1Wave2.activeSelf);
		Assert.Equal("STANDARD_WOLF2", gm.startActionCam.targets[0].gameObject.name);
		// The wave 2 timer starts at 40.
		Assert.InRange(gm.countDown, 39, 40);
		Do("wait 5.1");
		// Wave 2 needs 5 kills.
		Assert.Contains("Killed: 0/5", Do("wait 0.1"));
	}

	[Theory]
	[InlineData(1)]
	[InlineData(3)]
	public void After_wave_6_the_level_is_complete_and_the_next_stage_unlocks(int stage)
	{
		GameManagerScript gm = Hunt(stage);
		for (int wave = 1; wave <= 6; wave++) {
			Assert.Equal(wave, gm.currWave);
			ClearWave();
			Assert.Equal(wave + 1, gm.currWave);
		}
		Do("wait 5.1");
		string screen = Play.Show();
		Assert.Contains("texture texLevelCompleteBox", screen);
		Assert.Contains("button btnRetry", screen);
		Assert.Contains("button btnMenu", screen);
		Assert.True(Logged("AdController (stand-in): loadAd"));
		// Finishing stage 1 unlocks stage 2, while finishing stage 3 sets neither flag.
		Assert.Equal(stage == 1 ? 1 : 0, PlayerPrefs.GetInt("Stage2UnlockFlag"));
		Assert.Equal(0, PlayerPrefs.GetInt("Stage3UnlockFlag"));
		Do("click btnRetry");
		// Retry restarts the same stage at wave 1.
		Assert.Equal(1, Manager.currWave);
		Assert.Equal(stage, Manager.sceneManeger.currStage);
	}

	[Fact]
	public void The_timer_running_out_short_of_the_target_is_game_over_and_retry_or_menu_leave_it()
	{
		GameManagerScript gm = Hunt(2);
		WaitFor(() => Gun.activeSelf);
		Tap(GameObject.Find("BEAR1"));
		// One kill is short of the target, and 30.1 s after the gun appears the timer has run out.
		string screen = Do("wait 30.1");
		Assert.Contains("texture texGameOverBox", screen);
		Assert.DoesNotContain("btnPause", screen);
		Assert.True(Logged("Chartboost (stand-in): showInterstitial"));
		Do("click btnRetry");
		// Retry builds a new manager, which starts again in view mode on stage 2.
		Assert.NotSame(gm, Manager);
		Assert.True(Manager.isViewMode);
		Assert.Equal(2, Manager.sceneManeger.currStage);
		WaitFor(() => Gun.activeSelf);
		Do("wait 30.2");
		GameObject stageManager = GameObject.Find("StageManager");
		Do("click btnMenu");
		Assert.Equal(0, Application.loadedLevel);
		// Going to the menu from game over destroys StageManager, unlike the stage selection that
		// keeps it alive.
		Assert.True(stageManager.destroyed);
	}

	[Fact]
	public void Pause_stops_time_and_every_script_and_its_dialog_resumes_retries_or_leaves()
	{
		GameManagerScript gm = Hunt(1);
		WaitFor(() => Gun.activeSelf);
		Transform wolf = GameObject.Find("STANDARD_WOLF1").transform;
		string screen = Do("click btnPause");
		Vector3 held = wolf.position;
		// The pause button stops time, shows the pause box, and logs an ad show line and a Failed
		// line.
		Assert.Contains("time stopped", screen);
		Assert.Contains("texture texPausedBox", screen);
		Assert.True(Logged("Unity Ads (stand-in): Show default placement"));
		Assert.True(Logged("Failed"));
		Do("wait 2");
		Assert.Equal(held, wolf.position);
		Do("click btnResume");
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.5");
		Assert.NotEqual(held, wolf.position);
		// Retrying from pause restarts the stage, and 5.2 s later the view has ended and the
		// helicopter is active.
		Do("click btnPause", "click btnRetry", "wait 5.2");
		Assert.False(Manager.isViewMode);
		Assert.True(Manager.heliPlayer.activeSelf);
		Do("click btnPause", "click btnMenu");
		// Leaving for the menu restores the time scale to 1 before level 0 loads.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void The_android_back_key_pauses_and_resumes_every_script_without_stopping_time()
	{
		GameManagerScript gm = Hunt(1);
		WaitFor(() => Gun.activeSelf);
		Transform wolf = GameObject.Find("STANDARD_WOLF1").transform;
		Assert.Contains("texture texPausedBox", Do("key Escape"));
		Vector3 held = wolf.position;
		float timer = gm.countDown;
		Do("wait 1");
		Assert.Equal(held, wolf.position);
		// The back key freezes the countdown as well as the animals, even though Time.timeScale is
		// not changed.
		Assert.Equal(timer, gm.countDown);
		Assert.Contains("button btnPause", Do("key Escape"));
		Do("wait 0.5");
		Assert.NotEqual(held, wolf.position);
		timer = gm.countDown;
		Do("click btnPause", "key Escape", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		// After the pause button, Escape resumes with the time scale back at 1 and the countdown
		// running again.
		Assert.True(gm.countDown < timer);
	}
}
