// Stand-in for the Google Mobile Ads plugin: there is no ad network. Each call prints a line,
// and a shown interstitial closes at once, as a player closing it would.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class BannerView
	{
		string id;
		public BannerView (string adUnitId, AdSize size, AdPosition position) { id = adUnitId; }
		public void LoadAd (AdRequest request) { Console.WriteLine ("ad: banner " + id + " loaded"); }
		public void Show () { Console.WriteLine ("ad: banner shown"); }
		public void Hide () { Console.WriteLine ("ad: banner hidden"); }
	}

	public class InterstitialAd
	{
		string id;
		bool loaded;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd (string adUnitId) { id = adUnitId; }
		public bool IsLoaded () { return loaded; }

		public void LoadAd (AdRequest request)
		{
			loaded = true;
			Console.WriteLine ("ad: interstitial " + id + " loaded");
		}

		public void Show ()
		{
			loaded = false;
			Console.WriteLine ("ad: interstitial shown");
			Console.WriteLine ("ad: interstitial closed");
			AdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}

namespace GoogleMobileAds.iOS {}
