// A plain stand-in for the Google Mobile Ads plug-in: it fetches and shows nothing.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd {
		bool loaded;

		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { loaded = true; }

		public bool IsLoaded() { return loaded; }

		// As if the player closed the ad at once.
		public void Show() { AdClosed?.Invoke(this, EventArgs.Empty); }

		public void Destroy() { AdClosed = null; }
	}

	public class BannerView {
		public bool IsHidden { get; private set; }

		public void Hide() { IsHidden = true; }
	}
}
