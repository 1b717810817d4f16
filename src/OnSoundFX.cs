using UnityEngine;

public class OnSoundFX : OnOffSwitcher
{
	void Awake ()
	{
		// Empty handler: toggling sound effects adds no behaviour beyond what the base switcher
		// does.
		action += delegate (bool x,bool instant) {
		};
	}
}
