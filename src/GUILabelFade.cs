using UnityEngine;

/// <summary>
/// A label drawn with the skin's label style for duration seconds of game time from its first
/// Render; with fade set it fades out over that time.
/// </summary>
public class GUILabelFade {

	float duration;
	string text;
	Rect rect;
	GUISkin skin;
	bool fade;
	float startTime = -1;

	public GUILabelFade(float duration, string text, Rect rect, GUISkin skin, bool fade)
	{
		this.duration = duration;
		this.text = text;
		this.rect = rect;
		this.skin = skin;
		this.fade = fade;
	}

	public void Render(Color color)
	{
		if (startTime < 0)
			startTime = Time.time;
		float elapsed = Time.time - startTime;
		if (elapsed >= duration)
			return;
		if (fade)
			color.a *= 1 - elapsed / duration;
		Color oldColor = GUI.color;
		GUI.color = color;
		GUI.Label(rect, text, skin.label);
		GUI.color = oldColor;
	}
}
