using UnityEngine;
using Xunit;

public class AroundTheGameTests
{
	[Fact]
	public void TheFpsCounterShowsFrameTimeAndRate()
	{
		Play.NewPet();
		// 33.3 ms is 1000 / 30, so the counter reports a frame time that matches 30 fps.
		Assert.Contains("GUI: 33.3 ms (30 fps)", Play.Do("wait 3", "look"));
	}

	[Fact]
	public void AnInterstitialShowsFromTheSecondLaunchOn()
	{
		// No ad on a first run. A saved pet gives a second launch, which shows one. Continuing
		// dismisses it.
		Play.NewRun();
		Assert.DoesNotContain("interstitial", Play.Do("wait 2", "look"));
		Play.NewPet();
		Play.NewRun(clearPrefs: false);
		Assert.Contains("Ad: interstitial", Play.Look());
		Play.Do("wait 2", "click MainMenu.ContinueGame", "wait 1");
		Assert.DoesNotContain("Ad: interstitial", Play.Look());
	}
}
