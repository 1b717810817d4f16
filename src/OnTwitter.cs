/*
 * Wires the inherited social check and publish hooks to AdMobPlugin's Twitter calls.
 */
using UnityEngine;

public class OnTwitter : OnAbstractSocial {
	
	void Awake() {
		socialCheck = delegate { return AdMobPlugin.HasTwitter(); };
		socialPublish = delegate(string title, string msg, string url) {		
			// Only msg is posted; title and url are ignored.
			AdMobPlugin.PostOnTwitter(msg);};
	}
}
