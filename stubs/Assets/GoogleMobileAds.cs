// Stand-in for Google Mobile Ads: ads load at once, showing and hiding keep their state and print a
// line; no network.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public bool IsShown { get; private set; }
		public BannerView(string adUnitId, AdSize size, AdPosition position) { }
		public void LoadAd(AdRequest request) { }
		public void Show() { IsShown = true; Debug.Log("Ad: banner shown"); }
		public void Destroy() { IsShown = false; Debug.Log("Ad: banner destroyed"); }
	}

	public class InterstitialAd
	{
		bool loaded;
		public bool IsShown { get; private set; }
		public InterstitialAd(string adUnitId) { }
		/// <summary>
		/// The ad counts as loaded at once here; the real InterstitialAd fetches it over the
		/// network before IsLoaded turns true.
		/// </summary>
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		public void Show() { if (!loaded) return; IsShown = true; loaded = false; Debug.Log("Ad: full-screen ad shown"); }
		public void Destroy() { IsShown = false; loaded = false; Debug.Log("Ad: full-screen ad destroyed"); }
	}
}
