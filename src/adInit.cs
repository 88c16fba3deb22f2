using com.dornetro.unityLibraries.LS;

/// <summary>
/// MainScriptからLoadされる
/// </summary>
public class adInit
{
	public adInit ()
	{
	}

	/// <summary>
	/// 広告設定を初期化
	/// </summary>
	public static void init()
	{
		// AdManagerから取得
		AdManager adManager = AdManager.GetInstance();

		// iMobileInitでよしなに...
		adManager.Init(0);
	}
}
