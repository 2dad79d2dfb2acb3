using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the game from typed commands, one a line, printing what the screen shows after each:
/// wait S, tap X Y, click STYLE, key Escape, ui METHOD, quit.
/// </summary>
public static class Play
{
	public static void Main(string[] args)
	{
		string menu = args.Length > 0 ? args[0] : Levels.Menus[0];
		if (Array.IndexOf(Levels.Menus, menu) < 0) {
			Console.WriteLine("MENU is one of: " + string.Join(", ", Levels.Menus));
			return;
		}
		Levels.Start(menu);
		Console.WriteLine(Show());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Console.WriteLine("> " + line);
			if (Command(line))
				Console.WriteLine(Show());
		}
	}

	/// <summary>Carries out one command; false when it is not understood. A press is followed by one more frame, which shows its result.</summary>
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		if (w.Length == 2 && w[0] == "wait" && Number(w[1], out x))
			Engine.Run(x);
		else if (w.Length == 3 && w[0] == "tap" && Number(w[1], out x) && Number(w[2], out y))
			Engine.Tap(x, y);
		else if (w.Length == 2 && w[0] == "click") {
			GUI.Drawn button = GUI.drawn.FindLast(d => d.kind == "button" && d.style == w[1]);
			if (button == null) {
				Console.WriteLine("no " + w[1] + " button on the screen");
				return false;
			}
			Engine.Tap(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
		}
		else if (w.Length == 2 && w[0] == "key" && Enum.TryParse(w[1], out KeyCode key))
			Engine.Key(key);
		else if (w.Length == 2 && w[0] == "ui") {
			UnityEngine.Object[] menus = UnityEngine.Object.FindObjectsOfType(typeof(MenueController));
			MethodInfo method = typeof(MenueController).GetMethod(w[1], Type.EmptyTypes);
			if (menus.Length == 0 || method == null) {
				Console.WriteLine("no MenueController button " + w[1]);
				return false;
			}
			method.Invoke(menus[0], null);
			Engine.Frame();
		}
		else {
			Console.WriteLine("commands: wait S | tap X Y | click STYLE | key Escape | ui METHOD | quit");
			return false;
		}
		if (w[0] != "wait")
			Engine.Frame();
		return true;
	}

	static bool Number(string word, out float value)
	{
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>What the last frame drew, which listed objects show, and each animal in the main camera's view.</summary>
	public static string Show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendFormat("-- {0:F1}s, level {1} ({2}){3} --\n", UnityEngine.Time.time, Application.loadedLevel, Application.loadedLevelName,
			UnityEngine.Time.timeScale == 0 ? ", time stopped" : "");
		foreach (GUI.Drawn d in GUI.drawn)
			s.AppendFormat("  {0} {1} at {2}{3}\n", d.kind, d.kind == "label" ? "\"" + d.text + "\"" : d.style ?? d.text, d.rect,
				d.alpha < 1 ? string.Format(" (alpha {0:F1})", d.alpha) : "");
		s.Append("  showing:");
		foreach (GameObject go in Levels.Shown)
			if (go.activeInHierarchy)
				s.Append(" " + go.name);
		if (RenderSettings.skybox != null)
			s.Append(", skybox " + RenderSettings.skybox.name);
		Camera cam = Camera.main;
		if (cam != null)
			foreach (Animation a in UnityEngine.Object.FindObjectsOfType(typeof(Animation))) {
				Vector3 p = cam.WorldToScreenPoint(a.transform.position);
				if (p.z > 0 && p.x >= 0 && p.x < UnityEngine.Screen.width && p.y >= 0 && p.y < UnityEngine.Screen.height)
					s.AppendFormat("\n  {0} [{1}] at ({2:F0},{3:F0})", a.gameObject.name, a.playing ?? "still", p.x, UnityEngine.Screen.height - p.y);
			}
		return s.ToString();
	}
}
