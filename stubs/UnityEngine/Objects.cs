// Stand-in for Unity's engine (UnityEngine), which can't be had here: objects, components,
// transforms and the scripts' messages. Written from the scripts' calls, not from Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = go.CloneTree(null, map);
			clone.name = go.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component) ((Component)pair.Value).CopyFields((Component)pair.Key, map);
			clone.transform.position = go.transform.position;
			if (Host.started)
				foreach (object made in map.Values) if (made is GameObject) ((GameObject)made).Wake();
			return original is GameObject ? clone : (Object)map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is GameObject ? ((GameObject)clone).transform : ((Component)clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float delay) { Host.destroyAt.Add(new KeyValuePair<float, Object>(Time.time + delay, obj)); }

		public static T FindObjectOfType<T>() where T : Component
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.objects.ToArray()) found.AddRange(go.GetComponents<T>());
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			components.Add(c);
			// Before Host.started, a script's Awake and OnEnable wait for the host; Unity runs
			// Awake (and OnEnable) inside AddComponent itself.
			if (Host.started && c is MonoBehaviour) ((MonoBehaviour)(Component)c).Wake();
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return c as T;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) found.Add(c as T);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		/// <summary>Null when no object of the scene has that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects) if (go.name == name) return go;
			return null;
		}

		public void SendMessage(string method)
		{
			// A message that no script defines passes silently here, whereas Unity's SendMessage
			// by default logs an error that the message had no receiver.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) ((MonoBehaviour)c).Call(method);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
		{
			GameObject clone = new GameObject(name);
			map[this] = clone;
			map[transform] = clone.transform;
			clone.transform.parentTransform = parent;
			if (parent != null) parent.children.Add(clone.transform);
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = clone;
				clone.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in transform.children) child.gameObject.CloneTree(clone.transform, map);
			return clone;
		}

		/// <summary>Awake and OnEnable for each script, then the sounds that play on awake.</summary>
		internal void Wake()
		{
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour) ((MonoBehaviour)c).Wake();
			foreach (AudioSource a in GetComponents<AudioSource>()) if (a.playOnAwake) a.Play();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponents<T>() where T : class { return go.GetComponents<T>(); }
		public Renderer renderer { get { return go.renderer; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public AudioSource audio { get { return go.audio; } }
		public GUIText guiText { get { return go.guiText; } }

		/// <summary>
		/// Instantiate's copy: a script keeps its public fields, an engine component its whole state;
		/// a reference into the cloned hierarchy points at the clone.
		/// </summary>
		internal void CopyFields(Component from, Dictionary<object, object> map)
		{
			bool engine = GetType().Namespace == "UnityEngine";
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
			{
				BindingFlags which = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
				if (engine) which |= BindingFlags.NonPublic;
				foreach (FieldInfo f in t.GetFields(which))
				{
					if (f.Name == "children" || f.Name == "parentTransform") continue;
					object value = f.GetValue(from);
					object mapped;
					if (value != null && map.TryGetValue(value, out mapped)) value = mapped;
					else if (value is Material) value = new Material { color = ((Material)value).color };
					f.SetValue(this, value);
				}
			}
		}
	}

	public class Behaviour : Component
	{
	}

	/// <summary>
	/// Messages (Awake, OnEnable, Start, Update, OnMouseDown) are found by name whatever their
	/// visibility, the most derived first.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		private bool awake;
		internal bool started;
		private List<Routine> routines = new List<Routine>();

		private class Routine
		{
			public IEnumerator body;
			public int frame;
		}

		private static Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal void Call(string message)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(GetType(), message);
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
			{
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = m;
			}
			if (m != null) m.Invoke(this, null);
		}

		internal void Wake()
		{
			if (awake) return;
			awake = true;
			Call("Awake");
			Call("OnEnable");
		}

		public Coroutine StartCoroutine(IEnumerator body)
		{
			Routine r = new Routine { body = body, frame = Time.frameCount };
			if (body.MoveNext()) routines.Add(r);
			return new Coroutine();
		}

		public void StopAllCoroutines() { routines.Clear(); }

		/// <summary>Resumes each coroutine that yielded in an earlier frame and whose wait is over.</summary>
		internal void StepRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r) || r.frame == Time.frameCount) continue;
				// Any yield other than WaitForSeconds resumes on a later frame; Unity waits for a
				// yielded Coroutine or nested iterator to finish first.
				WaitForSeconds wait = r.body.Current as WaitForSeconds;
				if (wait != null && Time.time < wait.until) continue;
				r.frame = Time.frameCount;
				if (!r.body.MoveNext()) routines.Remove(r);
			}
		}
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal float until;
		/// <summary>
		/// The deadline is fixed when the object is made, so a wait built early or reused is
		/// already over; Unity times the wait from the yield, so one cached WaitForSeconds can
		/// serve many yields there.
		/// </summary>
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}

	/// <summary>Position, scale and a rotation about z, each local to the parent.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		private float angle;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				// Only the world position survives reparenting here; Unity's parent setter also
				// keeps the world rotation and scale.
				position = world;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return new Vector3(0f, 0f, angle); }
			set { angle = value.z; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(0f, 0f, angle + (parentTransform == null ? 0f : parentTransform.rotation.eulerAngles.z)); }
			set { angle = value.eulerAngles.z - (parentTransform == null ? 0f : parentTransform.rotation.eulerAngles.z); }
		}

		/// <summary>
		/// x and y are ignored, as everywhere in this Transform; Unity rotates about all three
		/// axes.
		/// </summary>
		public void Rotate(float x, float y, float z) { angle += z; }

		public Vector3 TransformPoint(Vector3 p)
		{
			float s = Mathf.Sin(angle * Mathf.Deg2Rad), c = Mathf.Cos(angle * Mathf.Deg2Rad);
			float x = p.x * localScale.x, y = p.y * localScale.y;
			Vector3 q = localPosition + new Vector3(x * c - y * s, x * s + y * c, p.z * localScale.z);
			return parentTransform == null ? q : parentTransform.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
			p = p - localPosition;
			float s = Mathf.Sin(-angle * Mathf.Deg2Rad), c = Mathf.Cos(-angle * Mathf.Deg2Rad);
			return new Vector3(Divide(p.x * c - p.y * s, localScale.x), Divide(p.x * s + p.y * c, localScale.y), Divide(p.z, localScale.z));
		}

		private static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }
	}
}
