/*
 * Handles the camera fades around gameplay changes: InterposeFade dims the camera, runs callbacks
 * at the midpoint, then brightens again. cameraFadePlaying blocks overlapping fades.
 */
using UnityEngine;

public class GameplayLogic : MyMgr {
	public enum State {
		INTRO,
		READY,
		GO,
		GAME_OVER
	}
	
	public State gameState;
	
	private float cameraFadePlaying;
	
	void Awake ()
	{
		iTween.CameraFadeAdd();
		
		AdMobPlugin.Login();
	}
	
	public void InterposeFade (delayFunc onTime)
	{
		InterposeFade(null,onTime);
	}
	
	public void InterposeFade (delayFunc onFadeOut, delayFunc onTime)
	{
		// A call made while a fade is running is dropped, not queued.
		if (cameraFadePlaying < Time.time)
		{
			// Blocks new fades for 1.25 s: a 0.5 s fade out, onFadeOut at 0.5 s, onTime at 1 s,
			// then a 0.25 s fade back.
			HoldOn(0.75f);
			iTween.CameraFadeTo(0.5f,0.5f);
			
			if (onFadeOut != null) delay(0.5f,()=>{onFadeOut();});
			
			delay(1f,()=>{onTime(); iTween.CameraFadeTo(0f,0.25f);});
			
			
		}
	}
	
	public void HoldOn (float time)
	{
		time = time + 0.5f;
		cameraFadePlaying = Time.time + time;
	}
	
	// Use this for initialization
	void Start ()
	{
		points.Up();
		
		// The return value is discarded.
		ads.HasReadyAd();
		
		iTween.CameraFadeFrom(0.5f,1.5f);
	}
}
