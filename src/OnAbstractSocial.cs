using UnityEngine;

/// <summary>
/// A share button: a tap publishes the player's high score when socialCheck says the network can
/// be used.
/// </summary>
public class OnAbstractSocial : MyMgr
{
	public delegate bool SocialCheck();
	public delegate void SocialPublish(string title, string msg, string url);

	public SocialCheck socialCheck;
	public SocialPublish socialPublish;

	void OnMouseDown ()
	{
		if (OnTap.isConsumed()) return;
		OnTap.consume();

		if (socialCheck()) {
			socialPublish("High Score", "My high score is " + points.GetHighScore() + " points!", null);
		}
	}
}
