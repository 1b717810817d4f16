using UnityEngine;

public class OnMusic : OnOffSwitcher
{
	void Awake ()
	{
		action += delegate (bool x,bool instant) {
			MyMono.Find<AudioSource>("music").mute = !x;
		};
	}
}
