	/// <summary>
	/// Nend ad icon callback.
	/// </summary>
	public interface NendAdIconCallback {
		
		/// <summary>
		/// Recieve "OnFinishLoadIcon" message when ad was loaded.
		/// </summary>
		void OnFinishLoadIcon();
		
		/// <summary>
		/// Recieve "OnClickIconAd" message when user clicked icon ad.
		/// </summary>
		void OnClickIconAd();
		
		/// <summary>
		/// Recieve "OnReceiveIconAd" message when receive icon ad.
		/// </summary>
		void OnReceiveIconAd();
		
		/// <summary>
		/// Recieve "OnFailToReceiveIconAd" message when fail to receive icon ad.
		/// </summary>
		void OnFailToReceiveIconAd(NendErrorCode errorCode, string message);
	}
