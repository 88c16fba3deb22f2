	/// <summary>
	/// Error's code flags.
	/// These define the error type in the OnFailedCallback
	/// </summary>
	public enum NendErrorCode
	{
		/// <summary>
		/// The banner size too large.
		/// </summary>
		AD_SIZE_TOO_LARGE = 0,

		/// <summary>
		/// The invalid response type.
		/// </summary>
		INVALID_RESPONSE_TYPE = 1,

		/// <summary>
		/// The failed ad request.
		/// </summary>
		FAILED_AD_REQUEST = 2,

		/// <summary>
		/// The failed ad download.
		/// </summary>
		FAILED_AD_DOWNLOAD = 3,

		/// <summary>
		/// Ad sizes need Consistency.
		/// </summary>
		AD_SIZE_DIFFERENCES = 4,
	}
