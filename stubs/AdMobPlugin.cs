// Stand-in for AdMobPlugin, the native bridge to the ad networks (AdMob, Chartboost, iAd), Twitter
// and the Google Play sign-in, which can't be had here. Each call prints one line. Requests answer
// "loaded" on a later frame, or "failed" once a test has set refuseAds; a shown full-screen ad
// answers "closed, not clicked"; a banner stays until it is hidden.
using System;
using System.Collections;
using UnityEngine;

public class AdMobPlugin
{
	public enum AdSize { SmartBanner, Interstitial }

	public static bool refuseAds = false;
	public static bool twitterPresent = true;
	private static AdSize created;

	public static void Login() { Debug.Log("sign-in asked"); }
	public static bool HasTwitter() { return twitterPresent; }
	public static void PostOnTwitter(string msg) { Debug.Log("twitter post: " + msg); }

	public static void InitChartboost(string appId, string signature) { Debug.Log("ads: chartboost started"); }
	public static void RemoveChartboost() { Debug.Log("ads: chartboost removed"); }

	public static void CreateBannerView(string adUnitId, AdSize size, bool top)
	{
		created = size;
		Debug.Log("ads: " + size + " view made");
	}

	public static void RequestBannerAd(MonoBehaviour owner, bool testing, string deviceId, Action<bool> loaded) { Request(owner, created.ToString(), loaded); }
	public static void RequestChartboostAd(MonoBehaviour owner, Action<bool> loaded) { Request(owner, "chartboost", loaded); }
	public static void RequestiAdInterstitial(MonoBehaviour owner, Action<bool> loaded) { Request(owner, "iAd interstitial", loaded); }
	public static void RequestiAdBanner(MonoBehaviour owner, Action<bool> loaded) { Request(owner, "iAd banner", loaded); }

	private static void Request(MonoBehaviour owner, string what, Action<bool> loaded)
	{
		Debug.Log("ads: " + what + " requested");
		owner.StartCoroutine(Answer(what, loaded));
	}

	private static IEnumerator Answer(string what, Action<bool> loaded)
	{
		yield return null;
		Debug.Log("ads: " + what + (refuseAds ? " failed" : " loaded"));
		loaded(!refuseAds);
	}

	public static void ShowBannerView(Action<bool> closed)
	{
		Debug.Log("ads: " + created + " shown");
		if (created == AdSize.Interstitial) closed(false);
	}

	public static void ShowChartboostAd(Action<bool> closed)
	{
		Debug.Log("ads: chartboost shown");
		closed(false);
	}

	public static void ShowiAdBanner(Action<bool> closed) { Debug.Log("ads: iAd banner shown"); }
	public static void HideBannerView() { Debug.Log("ads: banner hidden"); }
	public static void HideiAdBanner() { Debug.Log("ads: iAd banner hidden"); }
}
