/*
 * Tests the animals of a running hunt stage and the cameras that circle them: predators
 * approaching, calling and killing, prey following waypoints and dying once, the goat's path, and
 * the orbits of the helicopter and CameraRotation. Each test starts a stage with Hunt and then
 * advances time with Do waits, taps and key presses. It reads results back from object positions,
 * the clip each Animation reports as playing, and lines in the engine log. Clip and At look the
 * object up by name on every call, so they always see its current state rather than a cached one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CreatureTests : GameTest
{
	static string Clip(string name) { return GameObject.Find(name).GetComponent<Animation>().playing; }
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	/// <summary>The call's clip and sound play, and the animal stands while the 2 s clip lasts.</summary>
	static Vector3 CallsStanding(string name, string clip)
	{
		Assert.Equal(clip, Clip(name));
		Assert.True(Logged("sound " + clip + "Sound from " + name));
		// The position is taken as soon as the call starts. After a 1.5 s wait the 2 s clip is
		// still playing, so an unchanged position shows the animal stood still while calling.
		Vector3 calling = At(name);
		Do("wait 1.5");
		Assert.Equal(calling, At(name));
		// The caller gets the standing position back so it can check that the animal moves again
		// once the clip ends.
		return calling;
	}

	[Fact]
	public void A_wolf_walks_to_its_prey_howls_standing_runs_and_kills_it_once_in_range()
	{
		Hunt(1);
		Vector3 from = At("STANDARD_WOLF1");
		float start = Vector3.Distance(from, At("Goat1"));
		Do("wait 2");
		Assert.Equal("walk", Clip("STANDARD_WOLF1"));
		// In 2 s the wolf covers 3 units, which is 1.5 units per second. The precision of 0 rounds
		// both values to whole numbers before comparing them.
		Assert.Equal(3, Vector3.Distance(from, At("STANDARD_WOLF1")), 0);
		Assert.True(Vector3.Distance(At("STANDARD_WOLF1"), At("Goat1")) < start);
		// The test is now 3.1 s in, and by this point the wolf must have switched from walking to
		// its howl.
		Do("wait 1.1");
		Vector3 howling = CallsStanding("STANDARD_WOLF1", "howl");
		// The 1.5 s waited inside CallsStanding plus 1 s here takes the test past the 2 s howl, so
		// the wolf must have moved on.
		Do("wait 1");
		Assert.NotEqual(howling, At("STANDARD_WOLF1"));
		WaitFor(() => Clip("STANDARD_WOLF1") == "run");
		WaitFor(() => Clip("Goat1") == "die");
		Do("wait 1.5");
		Assert.Equal("attack", Clip("STANDARD_WOLF1"));
		// Repeated attack sounds show the wolf keeps attacking, while the goat's death sound must
		// appear exactly once.
		Assert.True(Count("sound attackSound from STANDARD_WOLF1") >= 2);
		Assert.Equal(1, Count("sound goatSound from Goat1 (volume 1.0)"));
		Assert.False(GameObject.Find("Goat1").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void A_lion_roars_standing_then_kills_its_prey_and_dies_once_when_shot()
	{
		Hunt(3);
		// At 3.1 s the lion is expected to be in its roar.
		Do("wait 3.1");
		CallsStanding("LION1", "roar");
		WaitFor(() => Clip("Goat1") == "die");
		Assert.Equal(1, Count("sound goatSound from Goat1 (volume 1.0)"));
		GameObject lion = GameObject.Find("LION1");
		WaitFor(() => Gun.activeSelf);
		// The second tap hits a lion that is already dead, so the single die sound and single kill
		// below show a repeat hit is ignored.
		Tap(lion);
		Tap(lion);
		Assert.Equal("die", Clip("LION1"));
		Assert.Equal(1, Count("sound dieSound from LION1"));
		Assert.Equal(1, Manager.kills);
	}

	[Fact]
	public void In_range_attacks_hit_each_prey_by_its_tag_and_every_prey_dies_once()
	{
		GameManagerScript gm = Hunt(1);
		ClearWave();
		WaitFor(() => gm.stage1Wave2.activeSelf);
		string[] prey = { "Goat1", "Sheep2", "Stag3", "zebra4", "cow5" };
		// The second argument raises the wait limit to 40, because all five prey have to finish
		// dying.
		WaitFor(() => prey.All(p => Clip(p) == "die"), 40);
		Do("wait 1");
		foreach (string p in prey) {
			// Each prey is expected to log exactly one sound at volume 1.0, whichever tag it
			// carries.
			Assert.Equal(1, Engine.log.Count(l => l.StartsWith("sound") && l.Contains("from " + p + " (volume 1.0)")));
			Assert.False(GameObject.Find(p).GetComponent<Collider>().enabled);
		}
	}

	[Fact]
	public void Prey_walk_their_waypoints_run_after_12_s_call_once_and_hold_while_paused()
	{
		Hunt(1);
		Transform sheep = GameObject.Find("Sheep2").transform, point = GameObject.Find("Sheep2_point1").transform;
		float start = Vector3.Distance(sheep.position, point.position);
		Do("wait 1");
		// The sheep closes 1.5 units on its first waypoint in 1 s, compared to one decimal place.
		Assert.Equal(1.5f, start - Vector3.Distance(sheep.position, point.position), 1);
		WaitFor(() => Gun.activeSelf);
		Tap(GameObject.Find("STANDARD_WOLF2"));
		// The gun appears about 8 s into the stage, so this 5 s wait passes the 12 s mark at which
		// the sheep calls once and starts running.
		Do("wait 5");
		Assert.Equal(1, Count("sound sheepSound from Sheep2 (volume 0.7)"));
		Assert.Equal("run", Clip("Sheep2"));
		Do("key Escape");
		Vector3 held = sheep.position;
		Do("wait 1");
		Assert.Equal(held, sheep.position);
		// Escape resumes play, and 12 s more must still leave a single call logged.
		Do("key Escape", "wait 12");
		Assert.Equal(1, Count("sound sheepSound from Sheep2 (volume 0.7)"));
	}

	[Fact]
	public void The_goat_walks_to_position1_through_its_rigidbody_runs_idles_there_and_dies_once_hit()
	{
		Hunt(1);
		GoatScript goat = GameObject.Find("Goat").GetComponent<GoatScript>();
		Do("wait 1");
		Assert.Equal("walk", Clip("GoatModel"));
		// After 1 s of walking the model is 18.5 units from position1, compared after rounding to
		// whole numbers.
		Assert.Equal(18.5f, Vector3.Distance(goat.model.position, goat.position1.position), 0);
		Do("wait 7.1");
		Assert.Equal("run", Clip("GoatModel"));
		WaitFor(() => Clip("GoatModel") == "idle", 10);
		Assert.True(Vector3.Distance(goat.model.position, goat.position1.position) <= 1);
		// isHit is set directly, so this checks the death path without tapping the goat with the
		// gun.
		goat.isHit = true;
		Do("wait 0.1");
		Assert.Equal("die", Clip("GoatModel"));
		Do("wait 2");
		Assert.Equal("die", Clip("GoatModel"));
	}

	[Fact]
	public void The_heli_orbits_its_target_flies_to_each_wave_spot_and_holds_while_paused()
	{
		GameManagerScript gm = Hunt(1);
		Transform heli = gm.heliPlayer.transform;
		WaitFor(() => Gun.activeSelf);
		Vector3 arrived = heli.position;
		Do("wait 2");
		Assert.True(Vector3.Distance(arrived, heli.position) > 1);
		// The same distance from the world origin, to one decimal place, shows the helicopter
		// moved along a circle around the origin rather than drifting away.
		Assert.Equal(arrived.magnitude, heli.position.magnitude, 1);
		Do("click btnPause");
		Vector3 held = heli.position;
		Do("wait 1");
		Assert.Equal(held, heli.position);
		Do("click btnResume");
		for (int wave = 2; wave <= 5; wave++) {
			ClearWave();
			WaitFor(() => gm.isViewMode);
			WaitFor(() => Gun.activeSelf);
			Vector3 p = heli.position;
			// Index 0 is the spot on the negative z axis, 1 the positive x axis, 2 the positive z
			// axis and 3 the negative x axis. Wave 2 maps to (2-1)%4 = 1, the positive x spot, and
			// wave 5 maps to 4%4 = 0.
			bool[] spot = { p.x > -1 && p.x < 1 && p.z < 0, p.z > -1 && p.z < 1 && p.x > 0, p.x > -1 && p.x < 1 && p.z > 0, p.z > -1 && p.z < 1 && p.x < 0 };
			Assert.True(spot[(wave - 1) % 4], "wave " + wave + " at " + p);
		}
	}

	[Fact]
	public void CameraRotation_orbits_its_target_and_stops_while_the_game_is_paused()
	{
		Hunt(1);
		Transform cam = GameObject.Find("CameraRotation").transform;
		Do("wait 1");
		Vector3 before = cam.position;
		Do("wait 1");
		Assert.NotEqual(before, cam.position);
		// The camera must stay 10 units from the world origin, checked to three decimal places.
		Assert.Equal(10, cam.position.magnitude, 3);
		WaitFor(() => Gun.activeSelf);
		Do("click btnPause");
		before = cam.position;
		Do("wait 1");
		Assert.Equal(before, cam.position);
	}

	[Fact]
	public void Unity_Ads_start_on_Awake_and_setting_IsGameOver_shows_Heyzap_and_pauses_every_script()
	{
		GameManagerScript gm = Hunt(3);
		Assert.True(Logged("Unity Ads (stand-in): Initialize"));
		Do("wait 1");
		// Setting IsGameOver is enough on its own to log the ad start and show lines and to freeze
		// LION2 in place.
		gm.IsGameOver = true;
		Assert.True(Logged("Heyzap (stand-in): start"));
		Assert.True(Logged("Heyzap (stand-in): interstitial show"));
		Vector3 held = At("LION2");
		Do("wait 1");
		Assert.Equal(held, At("LION2"));
	}

	[Fact]
	public void The_cleared_text_fades_out_over_its_3_seconds()
	{
		Hunt(1);
		ClearWave();
		GUI.Drawn label = GUI.drawn.Single(d => d.text == "Wave1 Cleared");
		Assert.Equal("label", label.style);
		// Alpha is near 1 right after clearing and between 0.4 and 0.6 halfway through, at 1.5 s
		// of 3. That is consistent with a linear fade that is gone by 3 s.
		Assert.InRange(label.alpha, 0.9f, 1);
		Do("wait 1.5");
		Assert.InRange(GUI.drawn.Single(d => d.text == "Wave1 Cleared").alpha, 0.4f, 0.6f);
		Do("wait 1.5");
		Assert.DoesNotContain("Cleared", Play.Show());
	}
}
