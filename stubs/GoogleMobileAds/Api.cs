// Stands in for the ad SDK's request and event types that its client interfaces use; the ad service is not rebuilt.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public int Width, Height;

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public class AdRequest { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
