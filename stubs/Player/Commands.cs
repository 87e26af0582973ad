// Stand-in for the Unity player: the typed commands that drive the scene (frames, input, clicks) and show what a player sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Commands
{
	const string HELP = "commands: frames N | seconds S | key NAME down|up (left, right, up, down: axes; or a KeyCode such as Escape) | click NAME"
		+ " | touch X Y | drag X1 Y1 X2 Y2 | release | background | foreground | pad NAME | pad none | padbutton B down|up | padaxis A V | show | prefs | quit";

	static readonly Dictionary<string, int> ARGUMENTS = new Dictionary<string, int> {
		{ "frames", 1 }, { "seconds", 1 }, { "key", 2 }, { "click", 1 }, { "touch", 2 }, { "drag", 4 }, { "padbutton", 2 }, { "padaxis", 2 } };

	public static string Execute(string line)
	{
		List<string> output = new List<string>();
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		int needed;
		try
		{
			if (w.Length == 0 || w[0].StartsWith("#"))
				return "";
			if (ARGUMENTS.TryGetValue(w[0], out needed) && w.Length <= needed)
				output.Add("error: " + w[0] + " takes " + needed + " argument(s) (help lists them)");
			else
				Run(w, line.Trim(), output);
		}
		catch (FormatException e)
		{
			output.Add("error: " + e.Message);
		}
		catch (Exception e)
		{
			// A script's exception in a handler the command called is logged as the engine logs those in the frame loop.
			output.Add("Exception: " + e);
		}
		foreach (string o in output)
			Console.WriteLine(o);
		return string.Join("\n", output);
	}

	static void Run(string[] w, string line, List<string> output)
	{
		switch (w[0])
		{
			case "frames": PlayerLoop.RunFrames(int.Parse(w[1])); break;
			case "seconds": PlayerLoop.RunSeconds(Num(w[1])); break;
			case "key": Key(w[1], w[2] == "down", output); break;
			case "click":
				string name = line.Substring(5).Trim();
				// The click goes straight to the object found by name, with no raycast, so it
				// reaches the object even where another one covers it, unlike Unity's event
				// system, which clicks only what the pointer hits first.
				GameObject target = GameObject.Find(name);
				if (target == null)
					output.Add("error: no active object named " + name);
				else
				{
					Input.SetMouse(target.transform.position, false);
					Then(() => ExecuteEvents.Click(target));
				}
				break;
			case "touch": Touch(new Vector3(Num(w[1]), Num(w[2])), TouchPhase.Began, Vector2.zero); break;
			case "drag": Drag(new Vector3(Num(w[1]), Num(w[2])), new Vector3(Num(w[3]), Num(w[4]))); break;
			case "release": Touch(Input.mousePosition, TouchPhase.Ended, Vector2.zero); break;
			case "background": Then(() => PlayerLoop.SendApplicationPause(true)); break;
			case "foreground": Then(() => PlayerLoop.SendApplicationPause(false)); break;
			case "pad":
				string pad = line.Substring(3).Trim();
				Then(() => Input.SetJoystickNames(pad.Length == 0 || pad == "none" ? new string[0] : Input.GetJoystickNames().Concat(new[] { pad }).ToArray()));
				break;
			case "padbutton":
				bool down = w[2] == "down";
				string button = w[1].All(char.IsDigit) ? "joystick 1 button " + w[1] : w[1];
				Input.SetButton(button, down);
				if (w[1] == "0")
					Input.SetKey(KeyCode.JoystickButton0, down);
				PlayerLoop.Frame();
				break;
			case "padaxis": Then(() => Input.SetAxis(w[1].Contains("axis") ? w[1] : "1_" + w[1] + " axis", Num(w[2]))); break;
			case "show": Show(output); break;
			case "prefs":
				if (File.Exists(PlayerPrefs.FilePath))
					output.AddRange(File.ReadAllLines(PlayerPrefs.FilePath));
				break;
			case "quit": break;
			case "help": output.Add(HELP); break;
			default: output.Add("error: unknown command " + w[0] + " (help lists them)"); break;
		}
	}

	// A command that feeds the game runs one frame after it, so its effect shows.
	static void Then(Action action)
	{
		action();
		PlayerLoop.Frame();
	}

	static void Key(string name, bool down, List<string> output)
	{
		switch (name.ToLowerInvariant())
		{
			case "left": Then(() => Input.SetAxis("Horizontal", down ? -1f : 0f)); return;
			case "right": Then(() => Input.SetAxis("Horizontal", down ? 1f : 0f)); return;
			case "up": Then(() => Input.SetAxis("Vertical", down ? 1f : 0f)); return;
			case "down": Then(() => Input.SetAxis("Vertical", down ? -1f : 0f)); return;
		}
		KeyCode key;
		if (Enum.TryParse(name, true, out key))
			Then(() => Input.SetKey(key, down));
		else
			output.Add("error: unknown key " + name);
	}

	static GameObject s_pressed;

	// Touch and mouse button 0 together: the ship carousel reads the mouse, other code the touches. As the event system does,
	// the press goes to the last made active handler under the finger (a world item: tap or swipe), the release to the pressed one.
	static void Touch(Vector3 position, TouchPhase phase, Vector2 delta)
	{
		Input.SetMouse(position, phase != TouchPhase.Ended);
		Then(() =>
		{
			Input.SetTouches(new UnityEngine.Touch { position = position, phase = phase, deltaPosition = delta });
			if (phase == TouchPhase.Began)
				ExecuteEvents.PointerDown(s_pressed = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b is IPointerDownHandler && b.gameObject.activeInHierarchy
					&& RectTransformUtility.RectangleContainsScreenPoint(b.GetComponent<RectTransform>(), position, null)).Select(b => b.gameObject).LastOrDefault());
			else if (phase == TouchPhase.Ended)
				ExecuteEvents.PointerUp(s_pressed);
		});
	}

	// Presses at the start, moves in ten frames (dragging the ScrollRects under the start point), and holds until release.
	static void Drag(Vector3 from, Vector3 to)
	{
		// Every ScrollRect under the start point is moved by each step's delta, with no drag
		// threshold and no begin or end drag call, while Unity's event system drags only the one
		// object the press went to.
		List<ScrollRect> scrolls = Object.FindObjectsOfType<ScrollRect>().Where(s => RectTransformUtility.RectangleContainsScreenPoint(s.GetComponent<RectTransform>(), from, null)).ToList();
		Touch(from, TouchPhase.Began, Vector2.zero);
		Vector3 last = from;
		for (int i = 1; i <= 10; i++)
		{
			Vector3 position = Vector3.Lerp(from, to, i / 10f);
			Vector2 delta = position - last;
			foreach (ScrollRect scroll in scrolls)
				scroll.Drag(delta);
			Touch(position, TouchPhase.Moved, delta);
			last = position;
		}
	}

	static void Show(List<string> output)
	{
		PlayerControl player = GameManager.Player;
		string ship = GameManager.ShipsInfo == null ? "-" : GameManager.ShipsInfo.activeShip.ToString();
		output.Add("state: " + GameManager.CurrentState + " | screens: " + Names(Object.FindObjectsOfType<MenuScreen>()) + " | world: " + GameManager.SelectedWorldID + " | ship: " + ship);
		output.Add("credits: " + GameManager.TotalCredits
			+ " | distance: " + (GameManager.LevelManager == null ? 0f : GameManager.LevelManager.TotalDistance)
			+ " | energy: " + (player == null ? "-" : player.GetComponent<PlayerEnergy>().GetEnergyAmount().ToString("0.00", CultureInfo.InvariantCulture))
			+ " | multiplier: x" + PowerupManager.GetCreditMultiplier());
		if (player != null)
			output.Add("player: " + (player.gameObject.activeInHierarchy ? "" : "(off) ") + "x " + Fmt(player.transform.position.x) + " z " + Fmt(player.transform.position.z)
				+ " tilt " + Fmt(player.GetHorizontalTilt()) + (player.isInvincible ? " invincible" : ""));
		foreach (Text text in Object.FindObjectsOfType<Text>())
			if (text.isActiveAndEnabled && !string.IsNullOrEmpty(text.text) && text.transform.lossyScale.x * text.transform.lossyScale.y != 0f)
				output.Add("  " + text.name + ": " + text.text.Replace("\n", " / "));
		// SoundManager's sources: effects first, then the looping music.
		AudioSource[] audio = SoundManager.soundMan.GetComponents<AudioSource>();
		AudioSource music = audio.Single(a => a.loop);
		output.Add("audio: music " + (music.clip == null ? "none" : music.clip.name + (music.isPlaying ? "" : " (paused)"))
			+ " | music volume " + music.volume.ToString("0.00", CultureInfo.InvariantCulture) + " | sound volume " + audio[0].volume.ToString("0.00", CultureInfo.InvariantCulture));
		output.Add("sliders: " + string.Join(", ", Object.FindObjectsOfType<Slider>().Where(s => s.gameObject.activeInHierarchy)
			.Select(s => s.name + " " + s.value.ToString("0.00", CultureInfo.InvariantCulture))));
		// Buttons and the other objects that take pointer events (option toggles, carousel items); sliders are left out.
		// A name shown twice (the upgrade slots' "ButtonInfo") gets its parent's, as click takes it: "Parent/Name"; "(pad)" marks the pad's highlight.
		List<IGrouping<GameObject, MonoBehaviour>> shown = Object.FindObjectsOfType<MonoBehaviour>()
			.Where(b => b.gameObject.activeInHierarchy && b is IEventSystemHandler && (b is Button || !(b is Selectable))).GroupBy(b => b.gameObject).ToList();
		output.Add("buttons: " + string.Join(", ", shown.Select(g => (shown.Count(o => o.Key.name == g.Key.name) > 1 ? g.Key.transform.parent.name + "/" : "")
			+ g.Key.name + (g.OfType<Button>().Any(b => !b.enabled || !b.interactable) ? " (off)" : "")
			+ (g.Key.transform.Cast<Transform>().Any(t => t.gameObject.activeSelf && t.tag == "Highlight") ? " (pad)" : ""))));
	}

	static string Names(IEnumerable<Component> components)
	{
		return string.Join(", ", components.Where(c => c.gameObject.activeInHierarchy).Select(c => c.name));
	}

	static string Fmt(float value)
	{
		return value.ToString("0.0", CultureInfo.InvariantCulture);
	}

	static float Num(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
