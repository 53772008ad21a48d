/*
 * Initializes GoogleMobileAd once, keeps this object across scenes, and starts an interstitial
 * only when the FirstLaunch pref equals 1. The static banner helpers do nothing while the banner
 * is null.
 */
using UnityEngine;

public class StanAdmobAgent : MonoBehaviour {
	public static bool isInterstitialReady;
	public static GoogleMobileAdBanner banner;
	private int firstLaunch;

	void Start () 
	{
		DontDestroyOnLoad (this);
		firstLaunch = PlayerPrefs.GetInt("FirstLaunch");
		GoogleMobileAd.Init();
		if (firstLaunch == 1)
		{
			GoogleMobileAd.StartInterstitialAd();
		}
	}

	public static void ShowBanner ()
	{
		if (banner != null)
		{
			banner.Show();
		}
	}

	public static void HideBanner ()
	{
		if (banner != null)
		{
			banner.Hide();
		}
	}

}
