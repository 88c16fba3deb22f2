/*
 * Runs the title scene. Initialize binds the start, continue, site, profile, sound, dialog and
 * popup taps once. OnChangeScenery positions the ads, sets the back key to quit, stops all sound,
 * refreshes the sound toggle and resets nowRoom to 1. The start and continue buttons call HintPop
 * confirmations, while OnClick_Start and OnClick_Continue are static entry points for starting and
 * continuing. The reset dialog's OK wipes saved data, forces the stage 1 textures and enters Game.
 */
using UnityEngine;
using com.dornetro.unityLibraries.LS;


public class TitleScript : SceneryBase, ISceneryBase
{
	#region サブスクリプションメソッドの実装

	public TitleScript(string layoutName) : base(layoutName) { }


	/// <summary>
	/// 現在のシーンにおける初期化処理
	/// 一回呼ばれる。
	/// pauseしても呼ばれないので、pause時の再設定が必要な初期化も書いておく。
	/// </summary>
	public void Initialize()
	{
		// 冒険をはじめるボタン
		ClickEvent.SetOnClickEvent(this.Find("title_button_start"),
		                           () => HintPop.StartConnectConf(),
		                           UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(this.Find("title_button_continue"),
		                           () => HintPop.ContinueConnectConf(),
		                           UIButtonMessage.Trigger.OnClick);
		
		// 公式サイトのボタン
		ClickEvent.SetOnClickEvent(this.Find("title_button_other_game"),
		                           () => Application.OpenURL("http://games.example/category.html?category=escape"),
		                           UIButtonMessage.Trigger.OnClick);

		// 公式サイトのボタン
		ClickEvent.SetOnClickEvent(this.Find("title_button_prof"),
		                           () => Application.OpenURL("http://games.example/character.html"),
		                           UIButtonMessage.Trigger.OnClick);

		// 確認ダイアログのイベント
		ClickEvent.SetOnClickEvent(Control.subLayouts["Title_Dialog"].transform.Find("dialog_ok"),
		                           () =>
		                           {
										// Data is reset and nowStage forced to 1 before
										// ChangeTexture, which picks its textures from nowStage.
										Globals.ResetAllData();
										Globals.nowStage = 1;
										GameScript.ChangeTexture();
		                           		Control.changeScenery("Game");
		                           });
		ClickEvent.SetOnClickEvent(Control.subLayouts["Title_Dialog"].transform.Find("dialog_cancel"),
		                           () => Control.subLayouts["Title_Dialog"].SetActive(false));

		// サウンドトグル
		ClickEvent.SetOnClickEvent(this.Find("SoundSwitch"),
		                           () => Sound.SoundEnableToggle(this.Find("SoundSwitch"),
		                                                         "sound_on",
		                                                         "sound_off", false),
		                           UIButtonMessage.Trigger.OnClick);

		// キャラクター紹介タップエリア
		ClickEvent.SetOnClickEvent(Control.subLayouts["TitlePop"].transform.Find("background"),
		                           () => Control.subLayouts["TitlePop"].SetActive(false));
	}
	
	/// <summary>
	/// シーン遷移でこのシーンに入った時に呼ばれる
	/// </summary>
	public void OnChangeScenery()
	{
		SetAdPosition();
		Control.SetBackKeyEvent(() => MainScript.GameQuit());
		
		// サウンドOnOffトグルの初期化
		Sound.AllSoundStop();
		// Entering the scene passes true, while the button's own tap passes false to the same
		// call.
		Sound.SoundEnableToggle(this.Find("SoundSwitch"),
		                      "sound_on",
		                      "sound_off", true);

		// Each return to the title resets nowRoom; GameScript.OnChangeScenery sets it again for
		// stages 1 and 2.
		Globals.nowRoom = 1;
	}

	/// <summary>
	/// 毎フレームの処理
	/// </summary>
	public void Loop()
	{
	}

	/// <summary>
	/// はじめるボタンを押したイベント
	/// </summary>
	public static void OnClick_Start()
	{
		// If a game was already started, the confirmation dialog opens instead, and only its OK
		// resets the data.
		if (Globals.flags["GameStarted"])
		{
			Control.subLayouts["Title_Dialog"].SetActive(true);
		}
		else
		{
			Control.changeScenery("Game");
		}
	}

	/// <summary>
	/// 続けるボタンを押したイベント
	/// </summary>
	public static void OnClick_Continue()
	{
		Control.changeScenery("Game");

		// This flag is used once: item 14 is given back and pictureMove is set after the scene
		// change is requested.
		if (Globals.flags["item14Use_Window"])
		{
			GameScript.GetItem(14);
			Globals.flags["item14Use_Window"] = false;
			Globals.flags["pictureMove"] = true;
		}
	}

	/// <summary>
	/// 広告位置調整
	/// </summary>
	public static void SetAdPosition()
	{
		AdManager adManager = AdManager.GetInstance();
		// On the title, DornetroAd sits at y -372 and the banner at y -510.
		adManager.ShowSelect(new string[]{"DornetroAd", "IMobileBannerAd"});
		adManager.Get("DornetroAd").Move(0, -372);
		adManager.Get("IMobileBannerAd").Move(0, -510);
	}

	#endregion
}
