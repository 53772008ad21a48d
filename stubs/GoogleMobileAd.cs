// Stand-in for the GoogleMobileAd plug-in: no real ad; it keeps what is shown and prints a line when an ad is shown or hidden.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { BANNER, SMART_BANNER }

public class GoogleMobileAdBanner
{
	public bool IsOnScreen { get; private set; }
	public void Show() { if (!IsOnScreen) Console.WriteLine("Ad: banner shown"); IsOnScreen = true; }
	public void Hide() { if (IsOnScreen) Console.WriteLine("Ad: banner hidden"); IsOnScreen = false; }
}

public static class GoogleMobileAd
{
	public static bool initialized, interstitialLoaded, interstitialShown;
	public static List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();

	public static void Init() { initialized = true; }
	public static void LoadInterstitialAd() { interstitialLoaded = true; }
	public static void StartInterstitialAd() { LoadInterstitialAd(); ShowInterstitialAd(); }

	public static void ShowInterstitialAd()
	{
		interstitialLoaded = false;
		interstitialShown = true;
		Console.WriteLine("Ad: interstitial shown");
	}

	// An interstitial covers the screen until the player closes it; here it closes when the next scene loads.
	internal static void CloseInterstitial()
	{
		if (interstitialShown) Console.WriteLine("Ad: interstitial closed");
		interstitialShown = false;
	}

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		var banner = new GoogleMobileAdBanner();
		banners.Add(banner);
		return banner;
	}

	public static IEnumerable<string> Shown()
	{
		if (interstitialShown) yield return "interstitial";
		foreach (GoogleMobileAdBanner b in banners) if (b.IsOnScreen) yield return "banner";
	}

	public static void Reset() { initialized = interstitialLoaded = interstitialShown = false; banners.Clear(); }
}
