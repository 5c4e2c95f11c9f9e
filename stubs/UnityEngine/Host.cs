// Stand-in for the Unity engine's player: a text host for the screen, mouse, keyboard and touch screen.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		// Loads the built scene, runs a second, then takes commands from standard input.
		public static void Run(string[] args)
		{
			int p = Array.IndexOf(args, "--platform");
			Application.platform = p >= 0 && p + 1 < args.Length ? (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[p + 1]) : RuntimePlatform.LinuxPlayer;
			Scene.Load();
			Run(1);
			PrintScreen();
			string line;
			while (!Scene.ended && (line = Console.ReadLine()) != null)
			{
				Do(line.Trim());
				if (!Scene.ended)
				{
					PrintScreen();
				}
			}
			if (!Scene.ended)
			{
				Application.Quit();
			}
		}

		static void Do(string line)
		{
			Console.WriteLine("> " + line);
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
			string command = w.Length == 0 ? "" : w[0];
			if (command == "click" && n.Length == 2 && !n.Contains(float.NaN))
			{
				Press(n[0], n[1], 0);
			}
			else if (command == "click" && w.Length > 1)
			{
				string name = line.Substring(6).Trim();
				var button = GUI.buttons.FirstOrDefault(b => b.content.text == name || b.content.tooltip == name || (b.content.image != null && b.content.image.name == name));
				if (button.content == null)
				{
					Console.WriteLine("No button " + name + " on the screen.");
					return;
				}
				Press(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2, 0);
			}
			else if (command == "hold" && n.Length == 3 && !n.Contains(float.NaN))
			{
				Press(n[0], n[1], n[2]);
			}
			else if (command == "touch" && n.Length == 3 && !n.Contains(float.NaN))
			{
				Touch(n[0], n[1], n[2]);
			}
			else if ((command == "left" || command == "right") && n.Length == 1 && !float.IsNaN(n[0]))
			{
				Input.horizontal = command == "left" ? -1 : 1;
				Run(n[0]);
				Input.horizontal = 0;
			}
			else if (command == "wait" && n.Length == 1 && !float.IsNaN(n[0]))
			{
				Run(n[0]);
			}
			else if (command == "quit")
			{
				Application.Quit();
			}
			else
			{
				Console.WriteLine("Unknown command: " + line);
			}
		}

		// Runs frames for that many seconds of frame time, or until the run ends.
		static void Run(float seconds)
		{
			for (int i = 0; i < (int)Math.Round(seconds / Scene.FrameTime) && !Scene.ended; i++)
			{
				Scene.Frame();
				Input.pressed = Input.released = false;
			}
		}

		static void Frame()
		{
			Run(Scene.FrameTime);
		}

		// Press at a design point (origin top left), hold, release, and one frame more.
		static void Press(float x, float y, float seconds)
		{
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
			Input.held = Input.pressed = true;
			Frame();
			Run(seconds);
			Input.held = false;
			Input.released = true;
			Frame();
			Frame();
		}

		// A finger also works the mouse, as the engine simulates the mouse with touches.
		static void Touch(float x, float y, float seconds)
		{
			Vector2 at = new Vector2(x, Screen.height - y);
			Input.touches = new[] { new UnityEngine.Touch { position = at, phase = TouchPhase.Began } };
			Input.mousePosition = at;
			Input.held = Input.pressed = true;
			Frame();
			Input.touches[0].phase = TouchPhase.Stationary;
			Run(seconds);
			Input.touches[0].phase = TouchPhase.Ended;
			Input.held = false;
			Input.released = true;
			Frame();
			Input.touches = new UnityEngine.Touch[0];
			Frame();
		}

		static void PrintScreen()
		{
			Console.WriteLine("--- screen at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s ---");
			foreach (string d in GUI.drawn)
			{
				Console.WriteLine(d);
			}
			Camera camera = Camera.Find();
			var shown = Scene.Live()
				.Select(go => go.GetComponent<Renderer>())
				.Where(r => r != null && r.enabled && camera != null && camera.InView(r.transform.position))
				.Select(r => string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.0}, {2:0.0}) {3}", r.gameObject.name, r.transform.position.x, r.transform.position.y, r.material.mainTexture == null ? "none" : r.material.mainTexture.name));
			Console.WriteLine("world: " + string.Join(", ", shown));
		}
	}
}
