/*
 * Turning it off mutes every AudioSource except "music", and turning it on unmutes them.
 */
using UnityEngine;

public class OnSoundFX : OnOffSwitcher
{
	void Awake ()
	{
		action += delegate (bool on,bool instant) {
			AudioSource music = MyMono.Find<AudioSource>("music");
			// Only sources that exist when the switch is toggled are changed.
			foreach (AudioSource sound in FindObjectsOfType<AudioSource>())
				if (sound != music) sound.mute = !on;
		};
	}
}
