using UnityEngine;
using com.dornetro.unityLibraries.LS;

/// <summary>
/// Clear screen scene: buttons back to the title, store review, another store listing and the site;
/// it shows only the DornetroAd slot on entry.
/// </summary>
public class ClearScript : SceneryBase, ISceneryBase
{
	#region サブスクリプションメソッドの実装

	public ClearScript(string layoutName) : base(layoutName) { }

	static string clearTargetPackage_AnalyticsTag = "DragonCastle_clear";

	/// <summary>
	/// 現在のシーンにおける初期化処理
	/// 一回呼ばれる。
	/// pauseしても呼ばれないので、pause時の再設定が必要な初期化も書いておく。
	/// </summary>
	public void Initialize()
	{
		// トップのボタン
		ClickEvent.SetOnClickEvent(this.Find("clear_button_top"),
		                           () => Control.changeScenery("Title"),
		                           UIButtonMessage.Trigger.OnClick);

		// 評価ボタン
		ClickEvent.SetOnClickEvent(this.Find("clear_button_review"),
		                           () => Application.OpenURL("market://details?id="
		                                                    + com.dornetro.unityLibraries.LS.Globals.androidPackage),
		                           UIButtonMessage.Trigger.OnClick);

		// もっと遊ぶボタン
		ClickEvent.SetOnClickEvent(this.Find("clear_button_more"),
		                           () => Application.OpenURL("https://play.google.com/store/apps/details?id=com.MIVATRA.dragonClicker&referrer=utm_source%3D" + clearTargetPackage_AnalyticsTag + "%26utm_medium%3D" + clearTargetPackage_AnalyticsTag + "%26utm_content%3D" + clearTargetPackage_AnalyticsTag),
		                           UIButtonMessage.Trigger.OnClick);

		// 公式サイト情報を見るボタン
		ClickEvent.SetOnClickEvent(this.Find("clear_button_next"),
		                           () => Application.OpenURL("http://games.example/category.html?category=escape"),
		                           UIButtonMessage.Trigger.OnClick);
	}
	
	/// <summary>
	/// シーン遷移でこのシーンに入った時に呼ばれる
	/// </summary>
	public void OnChangeScenery()
	{
		// Back key returns to the title rather than quitting, so a cleared run always goes back
		// through the title screen.
		Control.SetBackKeyEvent(() => Control.changeScenery("Title"));
		// Ad placement is redone on every entry because other scenes move or hide the same shared
		// ads.
		SetAdPosition();

		// GA (シーン毎にしか送ることができない)
		dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "clear");
	}

	/// <summary>
	/// 毎フレームの処理
	/// </summary>
	public void Loop()
	{
	}

	/// <summary>
	/// 広告位置調整
	/// </summary>
	public static void SetAdPosition()
	{
		AdManager adManager = AdManager.GetInstance();
		adManager.ShowSelect(new string[]{"DornetroAd"});
		// Y offset -336 puts this ad in a different place than on the title (-372), so it must be
		// set again here.
		adManager.Get("DornetroAd").Move(0, -336);
	}

	#endregion
}
