/*
 * Stands in for the Unity engine's GUI, text, texture, sprite, animator and audio classes. Nothing
 * is drawn or heard: what would reach the screen or the speakers is printed instead, one line for
 * each change (buttons and labels drawn, a GUIText's text, a sound played, a trigger set).
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static int depth { get; set; }
		public static Color color { get; set; } = new Color(1, 1, 1, 1);

		internal static string pendingClick;
		static string click;
		static bool clicked;
		static List<string> drawn = new List<string>();
		static string shown = "";

		internal static void Begin()
		{
			click = pendingClick;
			pendingClick = null;
			clicked = false;
			drawn.Clear();
		}

		internal static void End()
		{
			string now = string.Join(" ", drawn);
			if (now != shown) Engine.Print("gui: " + now);
			shown = now;
			if (click != null && !clicked) Engine.Print("no button " + click);
		}

		internal static void Reset()
		{
			pendingClick = null;
			shown = "";
			color = new Color(1, 1, 1, 1);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add("[" + text + "]");
			if (clicked || text != click) return false;
			clicked = true;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add("\"" + text + "\"");
		}
	}

	public class GUISkin
	{
		public GUIStyle button { get; set; } = new GUIStyle();
		public GUIStyle label { get; set; } = new GUIStyle();
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class GUIText : Component
	{
		private string shown = "";

		public Color color { get; set; }
		public int fontSize { get; set; }

		public string text
		{
			get { return shown; }
			set
			{
				if (value == shown) return;
				shown = value;
				Engine.Print("text " + gameObject.name + ": " + value);
			}
		}
	}

	public class GUITexture : Component
	{
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
	}

	public class SpriteRenderer : Component
	{
		public bool enabled { get; set; } = true;
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public class Animator : Component
	{
		public void SetTrigger(string name)
		{
			Engine.Print("anim " + gameObject.name + " " + name);
		}

		// Nothing plays the animations, so a reset trigger changes nothing that shows.
		public void ResetTrigger(string name)
		{
		}
	}

	public class AudioClip : Object
	{
		public float length { get; }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioListener : Component
	{
	}

	public class AudioSource : Component
	{
		private bool playing;
		private float began;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1;

		public bool isPlaying
		{
			get { return playing && (loop || clip == null || Time.time < began + clip.length); }
		}

		public void Play()
		{
			playing = true;
			began = Time.time;
			if (clip != null) Engine.Print("sound " + clip.name);
		}

		public void Stop()
		{
			playing = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Engine.Print("sound " + clip.name);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
