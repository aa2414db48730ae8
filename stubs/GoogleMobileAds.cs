// Stand-in for the Google Mobile Ads plug-in: no network; an ad loads at once and shows as one line.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class InterstitialAd {
		string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd (AdRequest request) { loaded = true; }
		public bool IsLoaded () { return loaded; }
		public void Show () { Console.WriteLine ("ad " + adUnitId); }
		public void Destroy () { Console.WriteLine ("ad destroyed"); }
	}
}
