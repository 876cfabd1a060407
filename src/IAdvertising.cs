/*
 * Contracts for the adapters: each has an Id and Initializate, and a banner adapter adds showing
 * and querying its banner.
 */
namespace Plugin
{
	public interface IAdvertising {

		// ID ADVERTISING
		int Id { get; }

		// Initializate service
		void Initializate (AdvertisingEvent e);
	}

	public interface IAdvertisingBanner : IAdvertising {

		bool isShowBanner ();

		bool ShowBanner ();
	}

	public interface IAdvertisingInterstitial {
	}

	public interface IAdvertisingVideo {
	}
}
