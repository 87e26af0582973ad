/// <summary>
/// Requests, shows and hides banner and full-screen ads, and reports whether they loaded.
/// </summary>
public interface IAdEvents
{
	bool IsFullScreenAdLoaded();
	bool IsBannerLoaded();
	void ShowBannerAd();
	void HideBannerAd();
	void RequestInterstitial();
	void RequestBanner();
	void ShowAdAndQuit();
	void ShowFullscreenAd();
}
