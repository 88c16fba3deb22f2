/// <summary>
/// Methods receive nend SDK messages of the same name; OnFailToReceiveBannerAd also gets an error
/// code and message.
/// </summary>
public interface NendAdBannerCallback {
	/// <summary>
	/// Recieve "OnFinishLoadBanner" message when ad was loaded.
	/// </summary>
	void OnFinishLoadBanner();

	/// <summary>
	/// Recieve "OnClickBannerAd" message when user clicked banner ad.
	/// </summary>
	void OnClickBannerAd();

	/// <summary>
	/// Recieve "OnReceiveBannerAd" message when receive banner ad.
	/// </summary>
	void OnReceiveBannerAd();

	/// <summary>
	/// Recieve "OnFailToReceiveBannerAd" message when fail to receive banner ad.
	/// </summary>
	void OnFailToReceiveBannerAd(NendErrorCode errorCode, string message);

	/// <summary>
	/// Recieve "OnDismissScreen" message when nend interstitial/spot_video dismissScreen.
	/// </summary>
	void OnDismissScreen();
}
