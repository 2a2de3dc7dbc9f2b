// Stand-in for the ad service: it keeps whether the banner shows and prints each change.
using System;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();
	bool bannerShown = true;

	public void HideAdMobBannerAd()
	{
		ShowBanner(false);
	}

	public void ShowAdMobBannerAd()
	{
		ShowBanner(true);
	}

	void ShowBanner(bool shown)
	{
		bannerShown = shown;
		Console.WriteLine("[Ads] banner " + (bannerShown ? "shown" : "hidden"));
	}
}
