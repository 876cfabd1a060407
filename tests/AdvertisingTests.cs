// The adapters share the engine's singletons and the SDK's one rewarded video, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using GoogleMobileAds.Api;
	using UnityEngine;
	using Xunit;

	/// <summary>
	/// The Ad classes used here raise their events at once on the calling thread, so each test
	/// checks exact event orders with no waiting.
	/// </summary>
	public class AdvertisingTests {

		// Reaches the handlers of the paths that the SDK's stand-in never takes
		public class TestAdMobile : AdvertisingAdMobile {

			public void FailToLoadInterstitial () {
				AdFailedToLoadInterstitial(null, new AdFailedToLoadEventArgs());
			}

			public void LeaveApplicationInterstitial () {
				AdLeftApplicationInterstitial(null, EventArgs.Empty);
			}

			public void CloseInterstitial () {
				AdClosedInterstitial(null, EventArgs.Empty);
			}

			public void FailToLoadBanner () {
				AdFailedToLoadBanner(null, new AdFailedToLoadEventArgs());
			}
		}

		// A scene as the example builds it: both adapters on one GameObject, their inspector fields set, Start sent
		private static T Scene<T> (Action<T> inspector = null) where T : AdvertisingAdMobile {
			GameObject gameObject = new GameObject("Advertising");
			T adMobile = gameObject.AddComponent<T>();
			adMobile.actived = true;
			adMobile.enabledInterstitial = true;
			adMobile.enabledVideo = true;
			adMobile.enabledBanner = true;
			adMobile.AdMobileEnabledTestDevice = true;
			adMobile.AdMobileTestDevices = new string[] { "test-device" };
			// AdColony is added after the AdMobile adapter. This keeps the Start order, and it
			// sets AdvertisingAdColony.Instance to this scene's component.
			gameObject.AddComponent<AdvertisingAdColony>().actived = true;
			// The inspector runs after the defaults so it can override them, and before Start so
			// that Start sees the change.
			if (inspector != null) {
				inspector(adMobile);
			}
			gameObject.SendMessage("Start");
			return adMobile;
		}

		private static AdvertisingEvent Listener (List<EventTypes> events) {
			// Events are appended in the order they are raised, so the tests can compare whole
			// sequences.
			return new AdvertisingEvent() { CallbackResult = delegate (EventResult e) { events.Add(e.EventType); } };
		}

		// Its automatic fetch disabled, the interstitial is not loaded; a failed show gives it the listener
		private static TestAdMobile NotLoadedInterstitial (List<EventTypes> events) {
			TestAdMobile adMobile = Scene<TestAdMobile>(a => a.disabledAutomaticFetchInterstitial = true);
			adMobile.ShowInterstitial(Listener(events));
			// This drops the Failed event from the show so that tests see only what follows.
			events.Clear();
			return adMobile;
		}

		/// <summary>
		/// No time passes: each yield is skipped. This never returns if the coroutine never ends.
		/// </summary>
		private static void RunToEnd (IEnumerator coroutine) {
			while (coroutine.MoveNext()) {
			}
		}

		[Fact]
		public void Start_LoadsInterstitialAndVideo_AndShowsBanner () {
			AdvertisingAdMobile adMobile = Scene<AdvertisingAdMobile>();

			Assert.True(adMobile.isAvailableInterstitial());
			Assert.True(adMobile.isAvailableVideo());
			Assert.True(Advertising.Instance.isShowBanner(Advertising.ADMOBILE));
		}

		[Fact]
		public void Start_BannerFollowsEnabledBannerAndShowBannerInStart () {
			// A banner disabled before Start is never configured.
			Assert.False(Scene<AdvertisingAdMobile>(a => a.enabledBanner = false).isConfigurateBanner());

			AdvertisingAdMobile notShown = Scene<AdvertisingAdMobile>(a => a.showBannerInStart = false);
			Assert.True(notShown.isAvailableBanner());
			// Loaded and shown are kept apart: the banner can be available yet hidden.
			Assert.False(notShown.isShowBanner());
		}

		[Fact]
		public void DisabledInterstitialAndVideo_ShowAndFetchFail_WithoutThrowing () {
			AdvertisingAdMobile adMobile = Scene<AdvertisingAdMobile>(a => { a.enabledInterstitial = false; a.enabledVideo = false; });
			List<EventTypes> events = new List<EventTypes>();

			Assert.False(adMobile.isAvailableInterstitial());
			Assert.False(adMobile.ShowInterstitial(Listener(events)));
			adMobile.FetchInterstitial();
			// True means the wait yields and keeps waiting. The disabled interstitial never loads,
			// so stepping it to its end would not return.
			Assert.True(adMobile.ShowInterstitialWait().MoveNext());
			Assert.False(adMobile.ShowVideo(Listener(events)));
			adMobile.FetchVideo(null);

			// The two Failed events come from the two shows. The fetches and the wait add nothing.
			Assert.Equal(new[] { EventTypes.Failed, EventTypes.Failed }, events);
		}

		[Fact]
		public void InitializateWithConfig_TakesAdUnitIds () {
			AdvertisingAdMobile adMobile = Scene<AdvertisingAdMobile>();

			// The keys are matched as written, including their case.
			adMobile.Initializate(null, new Dictionary<string, object>() {
				{ "banner", "banner-id" }, { "Interstitial", "interstitial-id" }, { "interRecompensado", "video-id" }
			});

			Assert.Equal("banner-id", adMobile.AdMobileBannerId);
			Assert.Equal("interstitial-id", adMobile.AdMobileInterstitialId);
			Assert.Equal("video-id", adMobile.AdMobileVideoId);
		}

		[Fact]
		public void Interstitial_FetchAndShow_FetchesTheNextOne () {
			AdvertisingAdMobile adMobile = Scene<AdvertisingAdMobile>();
			List<EventTypes> events = new List<EventTypes>();

			adMobile.FetchInterstitial(Listener(events));
			Assert.True(adMobile.ShowInterstitial());

			// Trace: the fetch's load gives FetchSuccess. The show gives Opened, and the next
			// load, made during the show, gives the second FetchSuccess. Its empty playback ends
			// as Skipped, then Closed. The show has no listener of its own, yet the fetch's
			// listener gets them all.
			Assert.Equal(new[] { EventTypes.FetchSuccess, EventTypes.Opened, EventTypes.FetchSuccess, EventTypes.Skipped, EventTypes.Closed }, events);
			Assert.True(adMobile.isAvailableInterstitial());
		}

		[Fact]
		public void Interstitial_EnabledAfterStart_IsMadeAndLoaded () {
			AdvertisingAdMobile adMobile = Scene<AdvertisingAdMobile>(a => a.enabledInterstitial = false);

			// Setting the property after Start makes and loads the interstitial.
			adMobile.EnabledInterstitial = true;

			Assert.True(adMobile.isAvailableInterstitial());
		}

		[Fact]
		public void Interstitial_NotLoaded_ShowFails_AndTheWaitShowsItOnceLoaded () {
			AdvertisingAdMobile adMobile = Scene<AdvertisingAdMobile>(a => a.disabledAutomaticFetchInterstitial = true);
			List<EventTypes> events = new List<EventTypes>();

			Assert.False(adMobile.ShowInterstitial(Listener(events)));
			Assert.Equal(new[] { EventTypes.Failed }, events);

			IEnumerator wait = adMobile.ShowInterstitialWait();
			Assert.True(wait.MoveNext());
			events.Clear();
			adMobile.FetchInterstitial();
			// The listener kept from the failed show gets FetchSuccess. The wait then shows the
			// ad: Opened, Skipped, Closed. There is no second FetchSuccess, unlike the earlier
			// test, because automatic fetch is off.
			RunToEnd(wait);

			Assert.Equal(new[] { EventTypes.FetchSuccess, EventTypes.Opened, EventTypes.Skipped, EventTypes.Closed }, events);
		}

		[Fact]
		public void InterstitialFailedLoad_WithItsAutomaticFetchDisabled_FetchesNoMore () {
			List<EventTypes> events = new List<EventTypes>();
			TestAdMobile adMobile = NotLoadedInterstitial(events);

			adMobile.FailToLoadInterstitial();

			// The failure is reported once, and with automatic fetch off nothing loads again.
			Assert.Equal(new[] { EventTypes.FetchFailed }, events);
			Assert.False(adMobile.isAvailableInterstitial());
		}

		[Fact]
		public void InterstitialLeftApplication_ReportsFinished_ThenClosedWithoutSkipped () {
			List<EventTypes> events = new List<EventTypes>();
			TestAdMobile adMobile = NotLoadedInterstitial(events);

			adMobile.LeaveApplicationInterstitial();
			adMobile.CloseInterstitial();

			// Leaving the application counts as Finished, so the close that follows reports no
			// Skipped.
			Assert.Equal(new[] { EventTypes.Finished, EventTypes.Closed }, events);
		}

		[Fact]
		public void Banner_HideAndShow_ThroughAdapterAndAdvertising () {
			AdvertisingAdMobile adMobile = Scene<AdvertisingAdMobile>();

			adMobile.HideBanner();
			Assert.False(Advertising.Instance.isShowBanner(Advertising.ADMOBILE));
			RunToEnd(adMobile.ShowBannerlWait());
			Assert.True(adMobile.isShowBanner());
			adMobile.HideBanner();
			// True here because the banner goes from hidden to shown.
			Assert.True(Advertising.Instance.ShowBanner(Advertising.ADMOBILE));
			Assert.True(adMobile.isShowBanner());
			// AdSize.Banner is 320 by 50, so the expected height is 50.
			Assert.Equal(AdSize.Banner.Height, adMobile.getHeightBanner());

			// Shown once more, it stays shown, and HideBanner hides it
			Assert.False(adMobile.ShowBanner());
			Assert.True(adMobile.isShowBanner());
			adMobile.HideBanner();
			Assert.False(adMobile.isShowBanner());

			// Configurated again without its automatic fetch, the new banner is not loaded
			adMobile.disabledAutomaticFetchBanner = true;
			Assert.True(adMobile.ConfigurateBanner());
			Assert.False(adMobile.isAvailableBanner());

			// A shown banner whose refresh failed is still hidden by HideBanner
			TestAdMobile refreshed = Scene<TestAdMobile>(a => a.showBannerInStart = false);
			Assert.True(refreshed.ShowBanner());
			refreshed.FailToLoadBanner();
			refreshed.HideBanner();
			refreshed.FetchBanner();
			// The later fetch does not show again a banner that HideBanner hid.
			Assert.False(refreshed.isShowBanner());

			// AdColony has no banner
			Assert.False(Advertising.Instance.isShowBanner(Advertising.ADCOLONY));
			// Advertising.getBanner finds no component with the ADCOLONY Id, so both calls return
			// false.
			Assert.False(Advertising.Instance.ShowBanner(Advertising.ADCOLONY));
		}

		[Fact]
		public void Video_FetchAndShow_NotLoadedFails () {
			AdvertisingAdMobile adMobile = Scene<AdvertisingAdMobile>();
			List<EventTypes> events = new List<EventTypes>();

			adMobile.FetchVideo(Listener(events));
			Assert.Equal(new[] { EventTypes.FetchSuccess }, events);
			events.Clear();
			// With a null listener, the events still reach the listener kept from FetchVideo.
			Assert.True(adMobile.ShowVideo(null));
			Assert.Equal(EventTypes.Opened, events[0]);
			// Playback raises OnAdStarted and OnAdRewarded between opening and closing. Only
			// first, last and presence are checked, so other events in between do not fail it.
			Assert.Contains(EventTypes.Finished, events);
			Assert.DoesNotContain(EventTypes.Skipped, events);
			Assert.Equal(EventTypes.Closed, events[events.Count - 1]);

			// Not actived, it loads nothing
			events.Clear();
			AdvertisingAdMobile notActived = Scene<AdvertisingAdMobile>(a => a.actived = false);
			Assert.False(notActived.ShowVideo(Listener(events)));
			Assert.Equal(new[] { EventTypes.Failed }, events);
		}

		[Fact]
		public void AdColony_ShowsNoVideo_AndReportsItsCallbacks () {
			Scene<AdvertisingAdMobile>();
			// Instance is the AdColony of the scene just built; tests run one at a time, so no
			// other scene replaces it.
			AdvertisingAdColony adColony = AdvertisingAdColony.Instance;
			List<EventTypes> events = new List<EventTypes>();

			Assert.False(adColony.ShowVideo(Listener(events)));
			adColony.OnVideoStarted();
			adColony.OnVideoFinished(true);
			adColony.OnVideoFinished(false);
			adColony.OnAdAvailabilityChange(true, adColony.AdColonyZoneId);
			adColony.OnAdAvailabilityChange(true, "other-zone");

			// Trace: ShowVideo adds nothing. Started gives Opened. Finished(true) gives Finished
			// then Closed, and finished(false) gives Failed then Closed. Availability in its own
			// zone gives FetchSuccess, and in another zone gives FetchFailed. Seven events in all.
			Assert.Equal(new[] { EventTypes.Opened, EventTypes.Finished, EventTypes.Closed, EventTypes.Failed, EventTypes.Closed, EventTypes.FetchSuccess, EventTypes.FetchFailed }, events);
		}
	}
}
