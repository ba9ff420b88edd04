using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: `Start.exe SCENE &lt; inputs.txt` builds the scene, then runs frames while it reads typed commands,
/// one a line (# starts a comment). Screen pixels count from the bottom left. Every command but wait takes frames:
///   wait SECONDS            run the game that long, then show the scene
///   key NAME down|up        a key ("left", "space", "a", ...) goes down or up
///   click X Y               the mouse clicks there
///   tap X Y                 a finger taps there
///   swipe left|right|up|down  a quick finger stroke from the middle of the screen
///   drag X1 Y1 X2 Y2 [SECONDS]  a finger drags from one point to the other (half a second by default)
///   tilt X                  the device tilts: Input.acceleration.x
///   press BUTTON            the button object with that name is pressed
/// What the game logs (Debug.Log) and shows is printed.
/// </summary>
public static class Program
{
	static readonly Dictionary<string, Scene> scenes = new Dictionary<string, Scene>(StringComparer.OrdinalIgnoreCase);

	public static int Main(string[] args)
	{
		return Run(args.Length > 0 ? args[0] : "", Console.In, Console.Out);
	}

	/// <summary>Starts the named scene and runs the commands; the tests start the game this way too.</summary>
	public static int Run(string scene, TextReader commands, TextWriter output)
	{
		Engine.Reset();
		Engine.Output = output;
		scenes.Clear();
		foreach (Type type in typeof(Program).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Scene)) && !t.IsAbstract))
		{
			var s = (Scene)Activator.CreateInstance(type);
			scenes[s.Name] = s;
			Engine.RegisterScene(s.Name, s.Build);
		}
		if (!scenes.ContainsKey(scene))
		{
			output.WriteLine("usage: Start.exe SCENE < inputs.txt   (scenes: " + string.Join(", ", scenes.Keys.OrderBy(k => k)) + ")");
			return 1;
		}
		Engine.LoadScene(scene);
		string line;
		while ((line = commands.ReadLine()) != null)
			Execute(line);
		return 0;
	}

	static void Execute(string line)
	{
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		Engine.Print("> " + line.Trim());
		try
		{
			switch (w[0].ToLowerInvariant())
			{
				case "wait":
					Engine.Run(F(w[1]));
					Scene shown;
					if (scenes.TryGetValue(Application.loadedLevelName, out shown)) shown.Show();
					return;
				case "key":
					Engine.Key(w[1], w[2].ToLowerInvariant() == "down");
					Engine.Step();
					return;
				case "click":
					Engine.Mouse(F(w[1]), F(w[2]), true);
					Engine.Step();
					Engine.Mouse(F(w[1]), F(w[2]), false);
					Engine.Step();
					return;
				case "tap":
					Stroke(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[1]), F(w[2])), 0);
					return;
				case "swipe":
					var middle = new Vector2(Screen.width / 2f, Screen.height / 2f);
					var way = new Dictionary<string, Vector2> { { "left", new Vector2(-1, 0) }, { "right", new Vector2(1, 0) }, { "up", new Vector2(0, 1) }, { "down", new Vector2(0, -1) } };
					Stroke(middle, middle + way[w[1].ToLowerInvariant()] * (Screen.height / 4f), 4);
					return;
				case "drag":
					Stroke(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])), Math.Max(1, (int)Math.Round((w.Length > 5 ? F(w[5]) : 0.5f) / Engine.FrameTime)));
					return;
				case "tilt":
					Engine.Tilt(F(w[1]));
					Engine.Step();
					return;
				case "press":
					Engine.Press(line.Trim().Substring(5).Trim());
					Engine.Step();
					return;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is KeyNotFoundException)
		{
		}
		Engine.Print("unknown command: " + line.Trim());
	}

	/// <summary>A finger goes down at one point, moves to the other over some frames, and lifts.</summary>
	static void Stroke(Vector2 from, Vector2 to, int moves)
	{
		Engine.Touch(from.x, from.y, TouchPhase.Began);
		Engine.Step();
		for (int i = 1; i <= moves; i++)
		{
			Vector2 at = from + (to - from) * ((float)i / moves);
			Engine.Touch(at.x, at.y, TouchPhase.Moved);
			Engine.Step();
		}
		Engine.Touch(to.x, to.y, TouchPhase.Ended);
		Engine.Step();
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
