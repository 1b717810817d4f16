using UnityEngine;

public class OnMusic : OnOffSwitcher
{
	void Awake ()
	{
		// Empty handler: toggling music adds no behaviour beyond what the base switcher does.
		action += delegate (bool x,bool instant) {
		};
	}
}
