namespace Plugin
{
	// Cast to GoogleMobileAds.Api.AdPosition, which lists them in this order
	public enum BannerPosition {
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
