// Stand-in for iTween, the tweening library, which can't be had here: a small replacement written
// from the game's calls. Each tween is a component on its object and advances with the engine's
// frames (unscaled time with "ignoretimescale"). It waits out its "delay"; when it starts, it ends a
// running tween of the same kind on that object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only these two curves exist here, and Ease reads "easetype" only as this enum; iTween offers
	/// many more curves and also takes a curve's name as a string.
	/// </summary>
	public enum EaseType { easeOutExpo, easeInOutExpo }

	private static GameObject cameraFade;

	public string kind;
	public Hashtable args;
	public float elapsed, lastReal;
	public bool running, done;
	public Vector3 from, to;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable h = new Hashtable();
		// An odd trailing key is dropped quietly here; iTween's Hash logs an error when given an
		// odd number of arguments.
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, "move", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Add(target, "moveby", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Add(target, "fade", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Add(target, "rotate", args); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Add(target, "scale", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Add(target, "shake", args); }

	/// <summary>Ends every tween on the object, started or waiting.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.End();
	}

	/// <summary>One full-screen fade, clear at first, whose alpha CameraFadeTo and CameraFadeFrom move.</summary>
	public static void CameraFadeAdd()
	{
		cameraFade = new GameObject("iTween Camera Fade");
		cameraFade.AddComponent<MeshRenderer>().material.color = new Color(0f, 0f, 0f, 0f);
	}

	public static void CameraFadeTo(float amount, float time)
	{
		FadeTo(cameraFade, Hash("alpha", amount, "time", time));
	}

	public static void CameraFadeFrom(float amount, float time)
	{
		Color c = cameraFade.renderer.material.color;
		float now = c.a;
		c.a = amount;
		cameraFade.renderer.material.color = c;
		FadeTo(cameraFade, Hash("alpha", now, "time", time));
	}

	private static void Add(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.lastReal = Time.realtimeSinceStartup;
	}

	private float Get(string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	private bool SameKind(iTween other)
	{
		return other != this && other.running && (other.kind == kind || other.kind.StartsWith("move") && kind.StartsWith("move"));
	}

	private void End()
	{
		done = true;
		Destroy(this);
	}

	private void Update()
	{
		if (done) return;
		elapsed += args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"] ? Time.realtimeSinceStartup - lastReal : Time.deltaTime;
		lastReal = Time.realtimeSinceStartup;
		float delay = Get("delay", 0f), time = Get("time", 1f);
		if (elapsed < delay) return;
		if (!running)
		{
			foreach (iTween other in GetComponents<iTween>()) if (SameKind(other)) other.End();
			running = true;
			Begin();
		}
		float t = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		Apply(t >= 1f ? 1f : Ease(t));
		if (t >= 1f) End();
	}

	private float Ease(float t)
	{
		if (kind == "shake") return t;
		if (args.ContainsKey("easetype") && (EaseType)args["easetype"] == EaseType.easeInOutExpo)
			return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, 10 - 20 * t)) / 2f;
		return 1f - (float)Math.Pow(2, -10 * t);
	}

	private bool ToSpriteAlign { get { return args.ContainsKey("isSpriteToText") && (bool)args["isSpriteToText"]; } }

	private void Begin()
	{
		if (kind.StartsWith("move"))
		{
			from = ToSpriteAlign ? (Vector3)GetComponent<SpriteAlign>().position : transform.position;
			to = from;
			if (kind == "move") { to.x = Get("x", from.x); to.y = Get("y", from.y); }
			else { to.x += Get("x", 0f); to.y += Get("y", 0f); }
		}
		else if (kind == "fade")
		{
			Renderer r = GetComponentInChildren<Renderer>();
			from.x = r == null ? 1f : r.material.color.a;
			to.x = Get("alpha", Get("amount", 0f));
		}
		else if (kind == "rotate")
		{
			from.z = transform.localEulerAngles.z;
			to.z = Get("z", from.z);
		}
		else if (kind == "scale")
		{
			to = transform.localScale;
			from = new Vector3(Get("x", to.x), Get("y", to.y), to.z);
		}
		else if (kind == "shake")
		{
			from = transform.position;
			to = (Vector3)args["amount"];
		}
	}

	/// <summary>The value at t, exactly the target at the end.</summary>
	private Vector3 At(float t)
	{
		return t >= 1f ? to : from + (to - from) * t;
	}

	private void Apply(float t)
	{
		if (kind.StartsWith("move"))
		{
			Vector3 v = At(t);
			if (!ToSpriteAlign) { transform.position = v; return; }
			SpriteAlign align = GetComponent<SpriteAlign>();
			align.position = v;
			align.RefreshPosition(false);
		}
		else if (kind == "fade")
		{
			foreach (Renderer r in GetComponentsInChildren<Renderer>())
			{
				Color c = r.material.color;
				c.a = At(t).x;
				r.material.color = c;
			}
		}
		else if (kind == "rotate") transform.localEulerAngles = At(t);
		else if (kind == "scale") transform.localScale = At(t);
		else if (kind == "shake")
		{
			float left = 1f - t;
			transform.position = from + new Vector3(UnityEngine.Random.Range(-to.x, to.x) * left, UnityEngine.Random.Range(-to.y, to.y) * left, 0f);
		}
	}
}
