/*
 * Start clones the first child AudioSource's object ten times; Play cycles through the clones, so
 * overlapping poofs can sound together.
 */
using UnityEngine;

public class PoofSoundMgr : MyMgr {
    private int index;
    private AudioSource[] sounds;

	void Start() {
        sounds = new AudioSource[10];

        AudioSource audio = this.GetComponentInChildren<AudioSource>();

        for (int i=0; i<this.sounds.Length; i++) {
            GameObject cloned = GameObject.Instantiate(audio.gameObject) as GameObject;
            sounds[i] = cloned.GetComponent<AudioSource>();
        }
	}

    public void Play() {
        // The 13th call has index 12, so it uses clone 12 % 10 = 2.
        this.sounds[this.index++ % this.sounds.Length].Play();
    }
}
