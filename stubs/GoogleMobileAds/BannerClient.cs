// Stands in for the ad service's banner client: it serves no ad, keeps what was asked of it and prints one line
// where a banner would show.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	public class BannerClient : IBannerClient
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public bool created, loaded, shown;
		AdSize size;
		AdPosition position;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			created = true;
			size = adSize;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = created;
			if (loaded && OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public void ShowBannerView()
		{
			if (!loaded) return;
			shown = true;
			Console.WriteLine("ad: a " + size.Width + "x" + size.Height + " banner at the " + position + " of the screen (no ad is served)");
		}

		public void HideBannerView() { shown = false; }

		public void DestroyBannerView() { created = loaded = shown = false; }
	}
}
