// Stand-in for Unity's engine (UnityEngine), which can't be had here: the camera, renderers, texts,
// colliders, sounds, saved values and the game service. No rendering, physics or sound: state only.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>An orthographic camera; the one whose object is tagged "MainCamera" is the main one.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects)
					if (go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		public float pixelHeight { get { return Screen.height; } }
		private float pixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * pixelsPerUnit + Screen.width / 2f, (p.y - c.y) * pixelsPerUnit + Screen.height / 2f, p.z - c.z);
		}

		/// <summary>z of the screen point is the distance from the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) / pixelsPerUnit, c.y + (p.y - Screen.height / 2f) / pixelsPerUnit, c.z + p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	/// <summary>Missing art: a blank placeholder of the given size in pixels, at 100 pixels a unit.</summary>
	public class Sprite : Object
	{
		public Bounds bounds;
		public Sprite(string name, float width, float height)
		{
			this.name = name;
			bounds = new Bounds(Vector3.zero, new Vector3(width / 100f, height / 100f, 0f));
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's bounds placed at the transform, with its scale.</summary>
		public Bounds bounds
		{
			get
			{
				if (sprite == null) return new Bounds(transform.position, Vector3.zero);
				Vector3 a = transform.TransformPoint(sprite.bounds.min), b = transform.TransformPoint(sprite.bounds.max);
				return new Bounds((a + b) * 0.5f, new Vector3(Math.Abs(b.x - a.x), Math.Abs(b.y - a.y), 0f));
			}
		}
	}

	public class TextMesh : Component
	{
		public string text;
		public float characterSize = 1f;
		public int fontSize;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Collider2D : Behaviour
	{
		public bool enabled = true;
	}

	/// <summary>Prints one line when a sound that isn't muted plays.</summary>
	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool playOnAwake;

		public void Play()
		{
			if (!mute) Debug.Log("sound: " + name);
		}
	}

	/// <summary>Saved values, kept in the file at path as lines of key=value.</summary>
	public static class PlayerPrefs
	{
		public static string path;
		private static Dictionary<string, int> values = new Dictionary<string, int>();

		internal static void Load()
		{
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.LastIndexOf('=');
				if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }

		public static void Save()
		{
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(path, lines);
		}
	}

	/// <summary>The game service's entry, as in Unity: it hands each report to the active platform.</summary>
	public static class Social
	{
		public static SocialPlatforms.Local Active = new SocialPlatforms.Local();
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>Plain stand-in for the sign-in and game service: prints each report and answers success.</summary>
	public class Local
	{
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("achievement: " + achievementID + " " + progress + "%");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("leaderboard: " + board + " " + score);
			callback(true);
		}
	}
}
