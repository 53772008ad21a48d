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
	public static bool interstitialShown;
	public static List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();

	// No real ad network: there is nothing to set up and nothing to fetch before an ad is shown.
	public static void Init() { }
	public static void LoadInterstitialAd() { }
	public static void StartInterstitialAd() { ShowInterstitialAd(); }

	public static void ShowInterstitialAd()
	{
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

	public static void Reset() { interstitialShown = false; banners.Clear(); }
}
