/*
 * Hides the object at once, then one second later Play fades it in. It spins the object and
 * shrinks it from ten times its scale, and shakes the camera near the end. A splash follows at two
 * seconds if the game is still in its intro.
 */
using UnityEngine;

public class SubtitleLogic : MyMgr
{
	private void Start()
	{
		iTween.FadeTo(this.gameObject, iTween.Hash(
			"amount",
			0f,
			"time",
			0f
		));
		this.delay(1f, delegate
		{
			this.Play();
		});
	}

	public void Play()
	{
		iTween.FadeTo(this.gameObject, iTween.Hash(
			"amount",
			1f,
			"time",
			0.7f,
			"delay",
			1f
		));
		// 1830 degrees is five full turns plus 30.
		iTween.RotateTo(this.gameObject, iTween.Hash(
			"z",
			1830f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.easeInOutExpo,
			"delay",
			1f
		));
		iTween.ScaleFrom(this.gameObject, iTween.Hash(
			"x",
			10f,
			"y",
			10f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.easeInOutExpo,
			"delay",
			1f
		));
		// The shake starts at 1.9 seconds, just before the rotation and scale end at 2.
		iTween.ShakePosition(Camera.main.gameObject, iTween.Hash(
			"amount",
			Vector3.one * 0.02f,
			"time",
			0.1f,
			"delay",
			1.9f
		));
		this.delay(2f, delegate
		{
			// The splash is skipped unless the game is still in its intro when the delay expires.
			if (this.gameplay.gameState == GameplayLogic.State.INTRO)
			{
				this.splash.Splash(this.transform, 0.3f, 0.5f);
			}
		});
	}
}
