// Stand-in for Unity's player loop (UnityEngine), which can't be had here: it holds the scene,
// runs frames of simulated time and delivers taps. The host program builds the scene, then calls it.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public const float step = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<float, Object>> destroyAt = new List<KeyValuePair<float, Object>>();
		internal static bool started;
		private static GameObject tapped;
		private static bool reached;

		/// <summary>Empties the scene and turns the clock back, as a new start of the player does; frames go on counting.</summary>
		public static void Reset()
		{
			objects.Clear();
			destroyAt.Clear();
			started = false;
			Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			PlayerPrefs.Load();
		}

		/// <summary>Wakes the scene's objects in the order they were made: every Awake and OnEnable first.</summary>
		public static void StartScene()
		{
			started = true;
			foreach (GameObject go in objects.ToArray()) go.Wake();
		}

		/// <summary>A touch on the object in the next frame: after that frame's Start calls, OnMouseDown reaches it only while it has an enabled Collider2D.</summary>
		public static bool Tap(GameObject go)
		{
			tapped = go;
			Frame();
			return reached;
		}

		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / step); i > 0; i--) Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += step;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			StartNew(scripts);
			reached = tapped != null && tapped.collider2D != null && tapped.collider2D.enabled && objects.Contains(tapped);
			if (reached) tapped.SendMessage("OnMouseDown");
			tapped = null;
			while (StartNew(scripts)) { }
			foreach (MonoBehaviour m in scripts) if (!m.destroyed) m.Call("Update");
			foreach (MonoBehaviour m in scripts) if (!m.destroyed) m.StepRoutines();
			foreach (KeyValuePair<float, Object> d in destroyAt.ToArray())
			{
				if (d.Key > Time.time) continue;
				destroyAt.Remove(d);
				Remove(d.Value);
			}
		}

		/// <summary>Adds the scene's scripts that the list doesn't hold yet and starts them; false when there were none.</summary>
		private static bool StartNew(List<MonoBehaviour> scripts)
		{
			HashSet<MonoBehaviour> known = new HashSet<MonoBehaviour>(scripts);
			int count = scripts.Count;
			foreach (GameObject go in objects.ToArray())
				foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>()) if (known.Add(m)) scripts.Add(m);
			for (int i = count; i < scripts.Count; i++)
				if (!scripts[i].started && !scripts[i].destroyed) { scripts[i].started = true; scripts[i].Call("Start"); }
			return scripts.Count > count;
		}

		private static void Remove(Object obj)
		{
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if (go == null) { ((Component)obj).gameObject.components.Remove((Component)obj); return; }
			objects.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width = 540;
		public static int height = 960;
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
	}

	public static class Debug
	{
		/// <summary>Prints the line behind the simulated time.</summary>
		public static void Log(object message) { System.Console.WriteLine(Time.time.ToString("0.00") + " " + message); }
	}
}
