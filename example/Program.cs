/*
 * Drives the game from text commands, one a line. The Session constructor resets the engine,
 * routes every log line into its buffer, registers the scenes and loads "load". Each Run turns one
 * command into engine input or a direct call, advances frames, appends a dump of the screen, and
 * returns the buffer with repeated lines merged before emptying it. Main reads standard input
 * until it ends or the game quits. Engine.Output and Engine.Loading are static, so the latest
 * Session owns them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// A run of the game: builds scene "load" and takes the player's commands, one a line, answering each
/// with its log lines and the screen.
/// </summary>
public class Session
{
	/// <summary>
	/// Messages whose listeners take exact types, so Send uses these types instead of guessing.
	/// Without this entry, "resultJob 3 true 1" would be read as int, bool, int and sent to
	/// Messenger&lt;int,bool,int&gt;. Listeners are stored per delegate type, so those of
	/// Action&lt;float,bool,int&gt; would never hear it.
	/// </summary>
	static readonly Dictionary<string, Type[]> signatures = new Dictionary<string, Type[]>
	{
		["beginJob"] = new[] { typeof(int) },
		["resultJob"] = new[] { typeof(float), typeof(bool), typeof(int) },
		["guipause"] = new[] { typeof(bool) },
		["sitInCar?"] = new[] { typeof(GameObject), typeof(bool) },
		["mute"] = new[] { typeof(bool) },
	};
	readonly List<string> lines = new List<string>();

	public Session()
	{
		Engine.Reset();
		// Set before LoadScene so that the log of building the menu lands in the first Run's
		// output.
		Engine.Output = lines.Add;
		// At a level load the screen is dumped while the old scene still stands, and only then the
		// marker line, so the output shows the last frame before the change.
		Engine.Loading = name =>
		{
			lines.AddRange(Screen());
			lines.Add("-- loading scene " + name);
		};
		Scenes.Register();
		Engine.LoadScene("load");
	}

	public bool Quit => Engine.QuitRequested;

	/// <summary> Carries out one command and returns what it printed and the screen after it. </summary>
	public string Run(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = string.Join(" ", words.Skip(1));
		switch (words.FirstOrDefault())
		{
			case "frames":
				Frames(int.Parse(words[1]));
				break;
			case "click":
				// A button is preferred; failing that, any drawn item with that text or style name
				// is used. The last drawn match wins, and the click lands on its center in the
				// next frame.
				var button = Engine.Drawn.LastOrDefault(i => i.Kind == "Button" && (i.Text == rest || i.Style == rest))
					?? Engine.Drawn.LastOrDefault(i => i.Text == rest || i.Style == rest);
				if (button == null)
					lines.Add("no button " + rest);
				else
				{
					Engine.Click(button.Rect.center);
					// In the first frame OnGUI lets the button take the click, and any level load
					// it asks for happens at that frame's end. The second frame runs Start on new
					// behaviours and draws the result.
					Frames(2);
				}
				break;
			case "key":
				Engine.Press(Enum.Parse<KeyCode>(words[1]));
				Frames(2);
				break;
			case "touch":
				float[] t = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
				Engine.AddTouch(new Touch { phase = TouchPhase.Moved, position = new Vector2(t[0], t[1]), deltaPosition = new Vector2(t[2], t[3]) });
				Frames(1);
				break;
			case "pointer":
				var target = Find(words[2]);
				if (!target)
				{
					lines.Add("no pedal " + words[2]);
					break;
				}
				// Any word but "down" is taken as up. The handlers are called directly with a
				// fresh event.
				if (words[1] == "down")
					foreach (var handler in target.GetComponents<IPointerDownHandler>())
						handler.OnPointerDown(new PointerEventData());
				else
					foreach (var handler in target.GetComponents<IPointerUpHandler>())
						handler.OnPointerUp(new PointerEventData());
				Frames(1);
				break;
			case "send":
				Send(words[1], words.Skip(2).ToArray());
				Frames(1);
				break;
			case "answer":
				AndroidRateUsPopUp.Current?.Answer(Enum.Parse<AndroidDialogResult>(words[1]));
				Frames(1);
				break;
			case "skip":
				Advertisement.SkipNextVideo = true;
				break;
			default:
				lines.Add("commands: frames N, click TEXT|STYLE, key Escape, touch X Y DX DY, pointer down|up NAME, send MESSAGE ARGS, answer RATED|REMIND|DECLINED, skip");
				break;
		}
		lines.AddRange(Screen());
		// The screen is dumped last so it shows the state after the command. Clearing the buffer
		// afterwards makes the next Run start empty.
		var output = string.Join("", Collapse(lines).Select(l => l + "\n"));
		lines.Clear();
		return output;
	}

	void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Only objects active in the hierarchy are found. With duplicate names, the first in creation
	/// order wins.
	/// </summary>
	static GameObject Find(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);

	/// <summary> Broadcasts what the rest of the game would: arguments typed by the message, or read as they look. </summary>
	static void Send(string message, string[] args)
	{
		// A message not listed above gets one type per argument, tried in this order: "true" is
		// bool, "3" is int, "2.5" is float, the name of an active object is GameObject, and
		// anything else is string.
		Type[] types = signatures.TryGetValue(message, out var known) ? known : args.Select(a =>
			bool.TryParse(a, out _) ? typeof(bool) : int.TryParse(a, out _) ? typeof(int) : float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? typeof(float) : Find(a) ? typeof(GameObject) : typeof(string)).ToArray();
		object[] values = args.Select((a, i) => types[i] == typeof(GameObject) ? Find(a) : Convert.ChangeType(a, types[i], CultureInfo.InvariantCulture)).ToArray();
		// The generic Messenger is picked by argument count. Four or more arguments reach the
		// three-parameter form, where MakeGenericType throws.
		Type messenger = types.Length switch
		{
			0 => typeof(Messenger),
			1 => typeof(Messenger<>).MakeGenericType(types),
			2 => typeof(Messenger<,>).MakeGenericType(types),
			_ => typeof(Messenger<,,>).MakeGenericType(types),
		};
		messenger.GetMethod("Broadcast").Invoke(null, new object[] { message }.Concat(values).ToArray());
	}

	/// <summary> What the last frame drew, the dashboard's labels, the camera that renders, what is applied and the pedals. </summary>
	static IEnumerable<string> Screen()
	{
		yield return $"== scene {Application.loadedLevelName}, time scale {Time.timeScale} ==";
		foreach (var item in Engine.Drawn)
			yield return $"{item.Kind} \"{item.Text}\" [{item.Style}] ({item.Rect.x:0},{item.Rect.y:0} {item.Rect.width:0}x{item.Rect.height:0})";
		foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
			yield return $"Text {text.gameObject.name}: {text.text}";
		var camera = UnityEngine.Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
		if (camera)
			yield return $"Camera {camera.gameObject.name} {camera.transform.position} angles {camera.transform.eulerAngles} fov {camera.fieldOfView:0.0}";
		var muted = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.mute).Select(a => a.gameObject.name).DefaultIfEmpty("none");
		// Reads the "dl" light and the bloom that Scenes.Lights adds to every scene. The walker
		// part appears only where a MesManager exists, which Scenes builds only in a level.
		yield return $"Applied: shadows {GameObject.FindGameObjectWithTag("dl").GetComponent<Light>().shadows}, bloom {(UnityEngine.Object.FindObjectOfType<BloomOptimized>().enabled ? "on" : "off")}, "
			+ $"quality {QualitySettings.GetQualityLevel()}, muted {string.Join(", ", muted)}"
			+ (UnityEngine.Object.FindObjectOfType<SmartLocalization.MesManager>() ? ", walker " + (GameObject.FindGameObjectWithTag("fpc") ? "shown" : "hidden") : "");
		foreach (var pedal in UnityEngine.Object.FindObjectsOfType<RCCUIController>())
			yield return $"Pedal {pedal.gameObject.name}: input {pedal.input:0.00}";
		if (Engine.QuitRequested)
			yield return "-- the game quit";
	}

	/// <summary> Runs of the same line become one line with a count. </summary>
	static IEnumerable<string> Collapse(List<string> all)
	{
		// Only neighbouring equal lines merge: "a", "a", "b", "a" gives "a (x2)", "b", "a".
		for (int i = 0; i < all.Count;)
		{
			int n = 1;
			while (i + n < all.Count && all[i + n] == all[i])
				n++;
			yield return n > 1 ? $"{all[i]} (x{n})" : all[i];
			i += n;
		}
	}
}

public static class Program
{
	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var session = new Session();
		// One frame runs first, so the menu's Start and OnGUI have run and its buttons are listed
		// before any command.
		Console.Write(session.Run("frames 1"));
		string line;
		while (!session.Quit && (line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0)
				Console.Write("> " + line + "\n" + session.Run(line));
	}
}
