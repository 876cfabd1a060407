// A plain stand-in for the Google Mobile Ads SDK for Unity, which can't be had here: no ad is
// requested or drawn. A load always succeeds at once, on the caller's thread; a full-screen ad,
// once shown, is closed by its user and is no longer loaded; a banner's show and hide raise nothing.
namespace GoogleMobileAds.Api
{
	using System;
	using GoogleMobileAds.Common;

	public class AdRequest {

		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder {

			public Builder AddTestDevice (string deviceId) {
				return this;
			}

			public AdRequest Build () {
				return new AdRequest();
			}
		}
	}

	public class AdSize {

		public static readonly AdSize Banner = new AdSize(320, 50);

		public AdSize (int width, int height) {
			Width = width;
			Height = height;
		}

		public int Width { get; private set; }
		public int Height { get; private set; }
		public bool IsSmartBanner { get; private set; }
	}

	// In the order of Plugin.BannerPosition, which the plug-in casts to it.
	public enum AdPosition {
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

	public class AdFailedToLoadEventArgs : EventArgs {

		public string Message { get; set; }
	}

	public class Reward : EventArgs {
	}

	public class BannerView : Ad {

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
		}

		// The stand-in draws no banner: showing, hiding and destroying it raise nothing.
		public void Show () {
		}

		public void Hide () {
		}

		public void Destroy () {
		}
	}

	public class InterstitialAd : Ad {

		public InterstitialAd (string adUnitId) {
		}

		public void Show () {
			Play(delegate {});
		}
	}

	public class RewardBasedVideoAd : Ad {

		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd (AdRequest request, string adUnitId) {
			LoadAd(request);
		}

		public void Show () {
			Play(delegate {
				if (OnAdStarted != null) {
					OnAdStarted(this, EventArgs.Empty);
				}
				if (OnAdRewarded != null) {
					OnAdRewarded(this, new Reward());
				}
			});
		}
	}
}

namespace GoogleMobileAds.Common
{
	using System;
	using GoogleMobileAds.Api;

	// What every ad has: its events, its load.
	public abstract class Ad {

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		private bool m_loaded = false;

		public void LoadAd (AdRequest request) {
			m_loaded = true;
			if (OnAdLoaded != null) {
				OnAdLoaded(this, EventArgs.Empty);
			}
		}

		public bool IsLoaded () {
			return m_loaded;
		}

		// A full-screen ad is seen once: it opens, plays and its user closes it.
		protected void Play (Action playing) {
			m_loaded = false;
			if (OnAdOpening != null) {
				OnAdOpening(this, EventArgs.Empty);
			}
			playing();
			if (OnAdClosed != null) {
				OnAdClosed(this, EventArgs.Empty);
			}
		}
	}
}
