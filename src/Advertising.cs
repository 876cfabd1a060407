namespace Plugin
{
	using UnityEngine;

	public class Advertising : SingletonDontDestroy<Advertising> {

		// Advertising Ids
		public const int ADMOBILE = 1;
		public const int ADCOLONY = 2;

		// Start: Initializate each advertising of this GameObject
		void Start () {
			foreach (IAdvertising advertising in GetComponents<IAdvertising>()) {
				advertising.Initializate(null);
			}
		}

		// Banner of the advertising id is shown
		public bool isShowBanner (int id) {
			IAdvertisingBanner banner = getBanner(id);
			return banner != null && banner.isShowBanner();
		}

		// ShowBanner of the advertising id
		public bool ShowBanner (int id) {
			IAdvertisingBanner banner = getBanner(id);
			return banner != null && banner.ShowBanner();
		}

		private IAdvertisingBanner getBanner (int id) {
			foreach (IAdvertisingBanner banner in GetComponents<IAdvertisingBanner>()) {
				if (banner.Id == id) {
					return banner;
				}
			}
			return null;
		}
	}
}
