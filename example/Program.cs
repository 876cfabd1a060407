// Plays the engine's part for a scene that holds both adapters, then makes a game's calls.
namespace Example
{
	using System;
	using System.Collections;
	using UnityEngine;
	using Plugin;

	public static class Program {

		public static void Main () {

			// The scene: one GameObject with both adapters; Advertising comes through RequireComponent
			GameObject gameObject = new GameObject("Advertising");
			// AddComponent runs each new component's Awake at once, so Advertising.Instance is set
			// here. Start runs only at the SendMessage below, so every field set in between is in
			// place before Start reads it.
			AdvertisingAdMobile adMobile = gameObject.AddComponent<AdvertisingAdMobile>();
			adMobile.actived = true;
			adMobile.enabledInterstitial = true;
			adMobile.enabledVideo = true;
			adMobile.enabledBanner = true;
			adMobile.AdMobileEnabledTestDevice = true;
			adMobile.AdMobileTestDevices = new string[] { "test-device" };
			AdvertisingAdColony adColony = gameObject.AddComponent<AdvertisingAdColony>();
			adColony.actived = true;
			// Components are added in this order: Advertising first through RequireComponent, then
			// this adapter, then AdColony. Start reaches them in that order, and Advertising.Start
			// calls Initializate(null) on each IAdvertising.
			gameObject.SendMessage("Start");

			// The game's calls
			AdvertisingEvent listener = new AdvertisingEvent() { CallbackResult = delegate (EventResult e) {
				// Events are raised on this thread, inside the call that causes them.
				Console.WriteLine("  event: " + e.EventType + " from " + e.Advertising.GetType().Name);
			}};
			// The call runs before the string is joined, so its event lines print above this
			// result line.
			Console.WriteLine("ShowInterstitial: " + adMobile.ShowInterstitial(listener));
			Console.WriteLine("ShowVideo: " + adMobile.ShowVideo(listener));

			// Nothing here steps a coroutine, so it is driven by hand. Its WaitForSeconds yields
			// are skipped with no delay, and the loop ends only when the coroutine does.
			IEnumerator wait = adMobile.ShowInterstitialWait();
			while (wait.MoveNext()) {
			}
			Console.WriteLine("ShowInterstitialWait: ran to its end");

			adMobile.HideBanner();
			// Advertising looks up the IAdvertisingBanner component whose Id equals ADMOBILE and
			// returns false when there is none.
			Console.WriteLine("isShowBanner after HideBanner: " + Advertising.Instance.isShowBanner(Advertising.ADMOBILE));
			Console.WriteLine("ShowBanner: " + Advertising.Instance.ShowBanner(Advertising.ADMOBILE));
			Console.WriteLine("isShowBanner: " + Advertising.Instance.isShowBanner(Advertising.ADMOBILE));

			// The tests expect false here, with no event.
			Console.WriteLine("AdColony ShowVideo: " + adColony.ShowVideo(listener));
		}
	}
}
