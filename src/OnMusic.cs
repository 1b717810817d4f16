/*
 * Hooks the inherited switch action so that turning it off mutes the "music" AudioSource.
 */
using UnityEngine;

public class OnMusic : OnOffSwitcher
{
	void Awake ()
	{
		action += delegate (bool on,bool instant) {
			MyMono.Find<AudioSource>("music").mute = !on;
		};
	}
}
