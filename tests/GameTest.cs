using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the levels that the example builds, through its commands and the engine's frames.</summary>
public abstract class GameTest
{
	/// <summary>Runs the commands as typed and returns the screen after the last.</summary>
	protected static string Do(params string[] commands)
	{
		foreach (string c in commands)
			Assert.True(Play.Command(c), c);
		return Play.Show();
	}

	/// <summary>Starts the game and loads the hunting level with the stage set as the menus set it.</summary>
	protected static GameManagerScript Hunt(int stage, int level = 1)
	{
		Levels.Start("MainMenuScript");
		SceneManager.checkLevel = stage;
		Application.LoadLevel(level);
		Engine.Frame();
		Engine.Frame();
		return Manager;
	}

	protected static GameManagerScript Manager { get { return GameObject.Find("GameManager").GetComponent<GameManagerScript>(); } }
	protected static GameObject Gun { get { return Manager.gunHanddle.CurrentGun; } }

	/// <summary>Runs frames until the condition holds, failing after the given seconds.</summary>
	protected static void WaitFor(Func<bool> condition, float seconds = 60)
	{
		for (int frames = (int)(seconds / Engine.frameSeconds); !condition(); frames--) {
			Assert.True(frames > 0, "timed out");
			Engine.Frame();
		}
	}

	/// <summary>Taps the object's point on the screen.</summary>
	protected static string Tap(GameObject target)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
		return Do(FormattableString.Invariant($"tap {p.x:F0} {UnityEngine.Screen.height - p.y:F0}"));
	}

	/// <summary>The wave's predators still standing.</summary>
	protected static Component[] Predators()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(MyWolfScript)).Concat(UnityEngine.Object.FindObjectsOfType(typeof(LionScript)))
			.Cast<Component>().Where(p => p.collider.enabled).ToArray();
	}

	/// <summary>Waits for the gun and a wave's predators, then shoots every one.</summary>
	protected static void ClearWave()
	{
		WaitFor(() => Gun.activeSelf && Predators().Length > 0);
		foreach (Component p in Predators())
			Tap(p.gameObject);
	}

	protected static bool Logged(string text) { return Engine.log.Any(l => l.Contains(text)); }
	protected static int Count(string text) { return Engine.log.Count(l => l.Contains(text)); }
}
