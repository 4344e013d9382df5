/*
 * Checks GPGSMng's ads against the AdMob stubs, reading its private bannerView and interstitialAd
 * fields by reflection after a fresh scene has run DataBase's Start. The cases cover showing and
 * hiding the banner, making no ad on Windows or with the AdOff pref set, the interstitial clearing
 * DataBase's two ad counters, and the reward video never being ready.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests
{
	[Fact]
	public void BannerShowsOnceLoadedAndHides()
	{
		Scene.Reset();
		Scene.Start();
		GPGSMng gpgs = GPGSMng.GetInstance;
		BannerView banner = Scene.Field<BannerView>(gpgs, "bannerView");

		Assert.True(banner.Loaded);
		Assert.True(banner.Showing);
		gpgs.AdmobOff();
		Assert.False(banner.Showing);
		gpgs.AdmobOn();
		Assert.True(banner.Showing);
		// AdOff is set after the banner has loaded and still stops AdmobOn, so the pref is read on
		// each call.
		PlayerPrefs.SetInt("AdOff", 1);
		gpgs.AdmobOn();
		Assert.False(banner.Showing);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, true)]
	[InlineData(RuntimePlatform.WindowsPlayer, false)]
	public void NoAdIsMadeWithAdOffOrOnWindows(RuntimePlatform platform, bool adOff)
	{
		Scene.Reset();
		Application.platform = platform;
		if(adOff)
		{
			PlayerPrefs.SetInt("AdOff", 1);
		}
		Scene.Start();
		GPGSMng gpgs = GPGSMng.GetInstance;

		Assert.Null(Scene.Field<BannerView>(gpgs, "bannerView"));
		Assert.Null(Scene.Field<InterstitialAd>(gpgs, "interstitialAd"));
	}

	[Fact]
	public void InterstitialShowsAndResetsTheCounts()
	{
		Scene.Reset();
		DataBase dataBase = Scene.Start();
		GPGSMng gpgs = GPGSMng.GetInstance;
		InterstitialAd ad = Scene.Field<InterstitialAd>(gpgs, "interstitialAd");
		dataBase.adClearCount = 4;

		gpgs.ShowInterstitialAd();

		Assert.Equal(1, ad.ShownCount);
		Assert.Equal(0, dataBase.adClearCount);
		Assert.Equal(0, dataBase.adTimeCount);
		// The stub's Show clears its loaded flag, so true here means a new load ran after the ad
		// was shown.
		Assert.True(ad.IsLoaded());

		PlayerPrefs.SetInt("AdOff", 1);
		dataBase.adClearCount = 4;
		dataBase.adTimeCount = 100;
		gpgs.ShowInterstitialAd();

		Assert.Equal(1, ad.ShownCount);
		Assert.Equal(4, dataBase.adClearCount);
		Assert.Equal(100, dataBase.adTimeCount);
	}

	[Fact]
	public void NativeAdAndVideoHaveNoView()
	{
		Scene.Reset();
		Scene.Start();
		GPGSMng gpgs = GPGSMng.GetInstance;

		gpgs.NativeAdOn();
		gpgs.NativeAdOff();
		gpgs.ShowRewardBasedVideo();

		Assert.False(gpgs.GetRewardBasedVideoReady());
	}
}
