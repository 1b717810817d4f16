/*
 * Rotates interstitial and banner ads from several providers through one state machine, with the
 * shared state field choosing which provider the next request targets and what gets shown.
 * RequestAd waits a delay, then asks the plugin for that state's ad. Its callback stores the
 * success flag in loadedAd; on failure it switches state and retries sooner. ConsumeAd shows a
 * loaded fullscreen ad, and ShowAds and HideAds drive the banner states, using durationAdPlayback
 * as the deadline for retiring a banner. Each finished ad resets state and schedules the next
 * request adFequency seconds later; Start begins the cycle through BeginLogic.
 */
using UnityEngine;
using System;
using Chartboost;

public class Ads : MyMono
{
	private bool testingMode = false;
	public bool useBanners = false;
	public bool useAppleAds = false;
	public bool useChartboost = false;
	
	public float adFequency = 45f;
	/// <summary>
	/// Time.time after which HideAds retires the current banner; -1 means no banner timing has
	/// started yet.
	/// </summary>
	private float durationAdPlayback;
	
	public int adTreshhold = 5;

	protected string testingDeviceId = "YOUR_TEST_DEVICE_ID";
	
	protected string androidAdId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
	protected string iosAdId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
	protected string wp8AdId = "YOUR_WP8_INTERSTITIAL_AD_UNIT_ID";
	
	protected string androidBannerId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
	protected string iosBannerId = "YOUR_IOS_BANNER_AD_UNIT_ID";
	protected string wp8BannerId = "YOUR_WP8_BANNER_AD_UNIT_ID";

	/// <summary>
	/// Set by every request callback to its success flag and cleared after an ad is shown, so it
	/// always refers to the ad of the current state.
	/// </summary>
	private bool loadedAd = false;
	
	public bool adsEnabled = true;
	
	private AdState state;
	
	
	private enum AdState
	{
		SHOW_CHARTBOOST,
		SHOW_ADMOB,
		SHOW_BANNER,
		SHOW_IAD_BANNER,
		SHOW_IAD_FULLSCREEN
	}
	
	private void OnEnable ()
	{
		// Unity runs OnEnable before Start, so this test sees the inspector value of adsEnabled,
		// not the one Start later reads from prefs.
		if (adsEnabled) AdMobPlugin.InitChartboost("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
	}

	
	private void OnApplicationPause(bool paused) 
	{
		// Pause and resume are forwarded to the Chartboost binding only when Chartboost is in use.
		if(useChartboost) Chartboost.CBBinding.pause(paused);
	}
	
	private void OnDisable ()
	{
		if (adsEnabled) AdMobPlugin.RemoveChartboost();
	}

	
	public void ClearnUp ()
	{
		// Runs whatever adsEnabled holds, unlike the other entry points.
		AdMobPlugin.RemoveChartboost();

		if(useBanners) AdMobPlugin.HideBannerView();
		AdMobPlugin.HideiAdBanner();
	}
	
	public void BeginLogic ()
	{
		// The long tick count is cast to int, which keeps only its low 32 bits.
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		state = useChartboost ? AdState.SHOW_CHARTBOOST : AdState.SHOW_ADMOB;
		
		durationAdPlayback = -1;
		
		// Pref "rft" defaults to 1, so the first launch waits adFequency/3 (15 s at the default
		// 45) before requesting; later launches wait 1.25 s.
		bool firstLoad = MyPrefs.GetInt("rft", 1) == 1;
		if (firstLoad)
		{
			RequestAd(adFequency/3);
			MyPrefs.SetInt("rft", 0);
		}
		else
		{
			RequestAd(5f/4f);
		}
	}
	
	
	void Start ()
	{
		if (testingMode)
		{
			Debug.Log("WARNING! Make sure the game has the proper settings!");
		}
		
		// A stored "rak" of 0 disables ads, and then no request is ever scheduled.
		adsEnabled = MyPrefs.GetInt("rak", 1) == 1;
		
		if (adsEnabled) BeginLogic();
	}
	
	public void ShowAds ()
	{
		if (!adsEnabled) return;
		
		if (state == AdState.SHOW_BANNER)
		{
			if (loadedAd)
			{
				// The deadline is set only on the first show, so at the default 45 the banner
				// stays in rotation until 45 s after it first appeared.
				if(durationAdPlayback == -1) durationAdPlayback = Time.time + adFequency;
				
				// The clicked flag is ignored; once the banner finishes, state goes back to a
				// fullscreen source and a new request is queued.
				AdMobPlugin.ShowBannerView((bool clicked) => {loadedAd = false;
					state = useChartboost ? AdState.SHOW_CHARTBOOST : AdState.SHOW_ADMOB;
					AdMobPlugin.HideBannerView();
					
					RequestAd(adFequency);
				});
				
			}
		}
		else if (state == AdState.SHOW_IAD_BANNER)
		{
			if(loadedAd)
			{
				if(durationAdPlayback == -1) durationAdPlayback = Time.time + adFequency;
				
				AdMobPlugin.ShowiAdBanner((bool clicked) => {loadedAd = false;
					state = AdState.SHOW_BANNER;
					AdMobPlugin.HideiAdBanner();
					
					RequestAd(adFequency);
				});
			}
		}
	}
	
	public void HideAds ()
	{
		if (!adsEnabled) return;
		
		if (state == AdState.SHOW_BANNER)
		{
			if(durationAdPlayback != -1)
			{
				AdMobPlugin.HideBannerView();
				// The banner is hidden on every call but retired only once its deadline has
				// passed; before that, state stays put and the next ShowAds displays it again.
				if (durationAdPlayback < Time.time)
				{
					durationAdPlayback = -1;
					loadedAd = false;
					state = useChartboost ? AdState.SHOW_CHARTBOOST : AdState.SHOW_ADMOB;
					RequestAd(adFequency);
				}
			}
		}
		else if (state == AdState.SHOW_IAD_BANNER)
		{
			if(durationAdPlayback != -1)
			{
				AdMobPlugin.HideiAdBanner();
				
				if (durationAdPlayback < Time.time)
				{
					durationAdPlayback = -1;
					loadedAd = false;
					state = AdState.SHOW_BANNER;
					RequestAd(adFequency);
				}
			}
		}
	}
	
	public void CreateFullscreenView ()
	{
		AdMobPlugin.CreateBannerView(androidAdId,AdMobPlugin.AdSize.Interstitial,false);
	}
	
	public void CreateBannerView ()
	{
		AdMobPlugin.CreateBannerView(androidBannerId,AdMobPlugin.AdSize.SmartBanner,false);
	}
	
	public void RequestAd (float delayLoadingBy)
	{
		if (!adsEnabled) return;
		
		// State is read when the delay fires, not when it is scheduled, so a state change in
		// between alters which request is made.
		delay(delayLoadingBy,()=>{
			switch (state)
			{
			case AdState.SHOW_ADMOB:
				CreateFullscreenView();
				// On failure the retry comes after half the interval, 22.5 s at the default 45,
				// and the banner deadline is cleared.
				AdMobPlugin.RequestBannerAd(this, testingMode, testingDeviceId, (bool s)=>{loadedAd = s; if(!s) {if (useBanners) state = useAppleAds && !IsWeakHardware () ? AdState.SHOW_BANNER : AdState.SHOW_BANNER; else state =  useChartboost ? AdState.SHOW_CHARTBOOST : AdState.SHOW_ADMOB; durationAdPlayback = -1; RequestAd(adFequency/2f);}});
				break;
			case AdState.SHOW_BANNER:
				CreateBannerView();
				AdMobPlugin.RequestBannerAd(this, testingMode, testingDeviceId, (bool s)=>{loadedAd = s; if(!s) {state = useChartboost ? AdState.SHOW_CHARTBOOST : AdState.SHOW_ADMOB; RequestAd(adFequency/2f);}});
				break;
			case AdState.SHOW_CHARTBOOST:
				// A failed Chartboost load falls back to AdMob with a fixed 10 s retry.
				AdMobPlugin.RequestChartboostAd(this, (bool s)=>{loadedAd = s; if(!s) {state = useAppleAds && !IsWeakHardware() ? AdState.SHOW_ADMOB : AdState.SHOW_ADMOB; RequestAd(10f);}});
				break;
			case AdState.SHOW_IAD_FULLSCREEN:
				AdMobPlugin.RequestiAdInterstitial(this, (bool s)=>{loadedAd = s; if(!s) {state = AdState.SHOW_ADMOB; RequestAd(10f);}});
				break;
			case AdState.SHOW_IAD_BANNER:
				AdMobPlugin.RequestiAdBanner(this, (bool s)=>{loadedAd = s; if(!s) {state = AdState.SHOW_BANNER; RequestAd(10f);}});
				break;
			default:
				break;
			}
		});
	}
	
	/// <summary>
	/// Banners never count as ready; they are shown through ShowAds instead.
	/// </summary>
	public bool HasReadyAd ()
	{
		if (!adsEnabled) return false;
		
		return state != AdState.SHOW_BANNER && loadedAd;
	}
	
	public bool ConsumeAd ()
	{
		if (!adsEnabled) return false;
		
		// Returns true as soon as the show call is issued, before its completion callback runs.
		if (state != AdState.SHOW_BANNER && loadedAd)
		{
			switch (state)
			{
			case AdState.SHOW_CHARTBOOST:
				AdMobPlugin.ShowChartboostAd((bool clicked) => {loadedAd = false;
					state = useAppleAds && !IsWeakHardware() ? AdState.SHOW_ADMOB : AdState.SHOW_ADMOB;
					
					durationAdPlayback = -1;
					RequestAd(adFequency);
				});
				
				break;
			case AdState.SHOW_IAD_FULLSCREEN:
				AdMobPlugin.ShowiAdBanner((bool clicked) => {loadedAd = false;
					state = AdState.SHOW_ADMOB;
					
					durationAdPlayback = -1;
					RequestAd(adFequency);
				});
				break;
			case AdState.SHOW_ADMOB:
				AdMobPlugin.ShowBannerView((bool clicked) => {loadedAd = false;
					if (useBanners) state = useAppleAds && !IsWeakHardware() ? AdState.SHOW_BANNER : AdState.SHOW_BANNER;
					else state =  useChartboost ? AdState.SHOW_CHARTBOOST : AdState.SHOW_ADMOB;
					
					durationAdPlayback = -1;
					RequestAd(adFequency);
				});
				break;
				
			default:
				break;
			}
			
			return true;
		}
		return false;
	}
}
