// Stand-ins for the two ad plug-ins, AdMob (GoogleMobileAds) and nend (NendUnityPlugin): no ad
// service is reached; each call that would show, hide or release an ad is printed.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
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
		private readonly AdPosition m_Position;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { m_Position = position; }

		public void LoadAd(AdRequest request) { }
		public void Show() { Console.WriteLine("[ad] AdMob banner shown at the " + m_Position); }
		public void Hide() { Console.WriteLine("[ad] AdMob banner hidden at the " + m_Position); }
		public void Destroy() { Console.WriteLine("[ad] AdMob banner at the " + m_Position + " released"); }
	}

	public class InterstitialAd
	{
		private bool m_bLoaded;

		public InterstitialAd(string adUnitId) { }

		// Raised when the player closes the ad; this stand-in's ads are never on screen to close.
		public event EventHandler<EventArgs> AdClosed;

		public void LoadAd(AdRequest request) { m_bLoaded = true; }
		public bool IsLoaded() { return m_bLoaded; }
		public void Show() { Console.WriteLine("[ad] AdMob interstitial shown"); }
		public void Destroy() { Console.WriteLine("[ad] AdMob interstitial released"); }
	}
}

namespace NendUnityPlugin.Common
{
	public class NendAdInterstitialLoadEventArgs : System.EventArgs { }
	public class NendAdInterstitialShowEventArgs : System.EventArgs { }
	public class NendAdInterstitialClickEventArgs : System.EventArgs { }
}

namespace NendUnityPlugin.AD
{
	using NendUnityPlugin.Common;

	public class NendAdBanner : UnityEngine.MonoBehaviour
	{
		public void Show() { Console.WriteLine("[ad] nend banner " + gameObject.name + " shown"); }
		public void Hide() { Console.WriteLine("[ad] nend banner " + gameObject.name + " hidden"); }
		public void Pause() { }
		public void Resume() { }
	}

	public class NendAdInterstitial
	{
		public static readonly NendAdInterstitial Instance = new NendAdInterstitial();

		// Raised by the ad service, which this stand-in does not reach.
		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;
		public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;
		public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked;

		public void Load(string apiKey, string spotId) { }
		public void Show() { Console.WriteLine("[ad] nend interstitial shown"); }
		public void Dismiss() { Console.WriteLine("[ad] nend interstitial dismissed"); }
	}
}
