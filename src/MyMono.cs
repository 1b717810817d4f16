using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the game's scripts: delayed calls, visibility, lookups and screen-to-world helpers.
/// </summary>
public class MyMono : MonoBehaviour
{
	public delegate void delayFunc();

	/// <summary>
	/// Calls func after seconds of scaled time.
	/// </summary>
	public void delay(float seconds, delayFunc func)
	{
		delay(seconds, false, func);
	}

	public void delay(float seconds, bool ignoreTimeScale, delayFunc func)
	{
		StartCoroutine(delayed(seconds, ignoreTimeScale, func));
	}

	private IEnumerator delayed(float seconds, bool ignoreTimeScale, delayFunc func)
	{
		if (ignoreTimeScale) {
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end) yield return null;
		} else {
			yield return new WaitForSeconds(seconds);
		}
		func();
	}

	/// <summary>
	/// Cancels this object's pending delays.
	/// </summary>
	public void abort()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// Makes the object and its children invisible at once by setting their alpha to 0.
	/// </summary>
	public void hide(GameObject obj)
	{
		foreach (Renderer r in obj.GetComponentsInChildren<Renderer>()) {
			Color col = r.material.color;
			col.a = 0f;
			r.material.color = col;
		}
	}

	public bool visible()
	{
		return this.renderer != null && this.renderer.enabled && this.renderer.material.color.a > 0f;
	}

	public T Find<T>() where T : Component
	{
		return this.GetComponent<T>();
	}

	/// <summary>
	/// A scene object's component by the object's name; null when there is no such object.
	/// </summary>
	public static T Find<T>(string name) where T : Component
	{
		GameObject obj = Find(name);
		return obj == null ? null : obj.GetComponent<T>();
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>
	/// A random index below n.
	/// </summary>
	public static int choose(int n)
	{
		return Random.Range(0, n);
	}

	public Vector3 screenToWorld(float x, float y, float z)
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(x, y, z));
	}

	/// <summary>
	/// Like screenToWorld, with x and y as fractions of the screen.
	/// </summary>
	public Vector3 screenPcToWorld(float x, float y, float z)
	{
		return Camera.main.ViewportToWorldPoint(new Vector3(x, y, z));
	}

	public SpriteRenderer spriteRenderer { get { return this.GetComponent<SpriteRenderer>(); } }
	public TextMesh textMesh { get { return this.GetComponent<TextMesh>(); } }
	public TextPrinter textPrinter { get { return this.GetComponent<TextPrinter>(); } }

	public bool IsWeakHardware()
	{
		return System.Environment.ProcessorCount < 2;
	}
}
