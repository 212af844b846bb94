/*
 * Plays the part that Unity plays for a built game, for example/ and the tests: scene builders
 * registered by name, the platform and the screen size, the first scene, frames, keys, buttons,
 * axes and GUI clicks, the input script, and a reset of the whole world between runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<string> Log = new List<string>();
		public static TextWriter Output = Console.Out;

		public static bool Quit
		{
			get { return Engine.quit; }
		}

		public static void RegisterScene(string name, Action build)
		{
			Engine.scenes[name] = build;
		}

		public static void SetPlatform(RuntimePlatform platform)
		{
			Application.platform = platform;
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void LoadFirstScene(string name)
		{
			Engine.Load(name);
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
		}

		public static void Wait(float seconds)
		{
			Step((int)Math.Round(seconds / Time.deltaTime));
		}

		public static void PressKey(KeyCode key)
		{
			Input.pending.Add("key " + key);
			Step();
		}

		public static void PressButton(string name)
		{
			Input.pending.Add("button " + name);
			Step();
		}

		public static void SetAxis(string name, float value)
		{
			Input.axes[name] = value;
		}

		public static void Click(string text)
		{
			GUI.pendingClick = text;
			Step();
		}

		public static void ShowScreen()
		{
			foreach (GameObject go in Engine.objects)
			{
				SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
				if (go.activeInHierarchy && sprite != null && sprite.enabled) Engine.Print("sprite " + go.name + " " + go.transform.position);
			}
			foreach (GameObject go in Engine.objects)
			{
				GUIText text = go.GetComponent<GUIText>();
				if (go.activeInHierarchy && text != null) Engine.Print("text " + go.name + ": " + text.text);
			}
		}

		public static void RunScript(TextReader input)
		{
			string line;
			while (!Engine.quit && (line = input.ReadLine()) != null)
			{
				int comment = line.IndexOf('#');
				string[] words = (comment < 0 ? line : line.Substring(0, comment)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) continue;
				try
				{
					switch (words[0])
					{
						case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
						case "key": PressKey(Enum.Parse<KeyCode>(words[1])); break;
						case "button": PressButton(words[1]); break;
						case "axis": SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
						case "click": Click(string.Join(" ", words, 1, words.Length - 1)); break;
						case "screen": ShowScreen(); break;
						default: Engine.Print("unknown command: " + line.Trim()); break;
					}
				}
				catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
				{
					Engine.Print("bad command: " + line.Trim());
				}
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in Engine.objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			Engine.objects.Clear();
			Engine.scripts.Clear();
			Engine.invokes.Clear();
			Engine.routines.Clear();
			Engine.destroys.Clear();
			Engine.scenes.Clear();
			Engine.loads.Clear();
			Engine.pendingLoad = null;
			Engine.frame = 0;
			Engine.quit = false;
			Time.time = 0;
			Input.pending.Clear();
			Input.down.Clear();
			Input.axes.Clear();
			GUI.Reset();
			Random.generator = new System.Random(Random.Seed);
			Application.loadedLevelName = null;
			Application.platform = RuntimePlatform.WindowsPlayer;
			SetScreen(1600, 900);
			Log.Clear();
		}
	}
}
