// Stand-in for Google's AdMob: there is no ad network here, so a load fills the view with a
// blank placeholder ad at once, and nobody watches an interstitial, so showing one closes it.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition
	{
		Bottom
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class Reward : EventArgs
	{
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public bool Loaded { get; private set; }
		public bool Showing { get; private set; }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			Loaded = true;
			if(OnAdLoaded != null)
			{
				OnAdLoaded(this, EventArgs.Empty);
			}
		}

		public void Show()
		{
			Showing = true;
		}

		public void Hide()
		{
			Showing = false;
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		private bool loaded;
		public int ShownCount { get; private set; }

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			if(OnAdLoaded != null)
			{
				OnAdLoaded(this, EventArgs.Empty);
			}
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if(!loaded)
			{
				return;
			}
			loaded = false;
			ShownCount++;
			if(OnAdClosed != null)
			{
				OnAdClosed(this, EventArgs.Empty);
			}
		}
	}

	//GPGSMng never creates a native ad or a reward video: these only need to exist
	public class NativeExpressAdView
	{
		public void Show()
		{
		}

		public void Hide()
		{
		}
	}

	public class RewardBasedVideoAd
	{
		public bool IsLoaded()
		{
			return false;
		}

		public void Show()
		{
		}
	}
}
