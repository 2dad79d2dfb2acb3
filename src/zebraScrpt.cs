using UnityEngine;

/// <summary>
/// Zebra prey: walks its waypoints, runs and calls as SheepScript does, and dies once on zebreHit.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class zebraScrpt : SheepScript {

	public void zebreHit ()
	{
		SheepHit ();
	}
}
