// Stand-in for the ad SDK's wrapper: the calls and ad unit ids the game uses. It shows nothing.
public static class MoPubAds
{
	public static string _interstitialOnGpEndId = "interstitial-game-end";
	public static string _interstitialOnSelectionId = "interstitial-selection";

	public static void loadAd(string adUnitId)
	{
	}

	public static void showAd(string adUnitId)
	{
	}

	public static void showBanner()
	{
	}

	public static void hideBanner()
	{
	}
}
