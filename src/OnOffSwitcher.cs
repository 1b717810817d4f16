using UnityEngine;

/// <summary>
/// A switch kept on or off in MyPrefs under its object's name, shown by its sprite. action gets the
/// state at start (instant) and after each tap.
/// </summary>
public class OnOffSwitcher : MyMgr
{
	public delegate void Action(bool on, bool instant);

	public Action action;
	public Sprite onSprite, offSprite;
	private bool on;

	void Start ()
	{
		on = MyPrefs.GetInt(name, 1) == 1;
		Show(true);
	}

	void OnMouseDown ()
	{
		if (OnTap.isConsumed()) return;
		OnTap.consume();

		on = !on;
		MyPrefs.SetInt(name, on ? 1 : 0);
		Show(false);
	}

	private void Show (bool instant)
	{
		spriteRenderer.sprite = on ? onSprite : offSprite;
		if (action != null) action(on, instant);
	}
}
