using UnityEngine;

/// <summary>
/// Cow prey: walks its waypoints, runs and calls as SheepScript does, and dies once on cowHit.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class cowScript : SheepScript {

	public void cowHit ()
	{
		SheepHit ();
	}
}
