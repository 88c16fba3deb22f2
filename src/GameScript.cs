/*
 * Runs the main play scene. Initialize wires the item slots, arrows, help icon, event tap area and
 * banner to click handlers, and OnChangeScenery picks the stage and start room from the
 * stage-clear flags, clears the texts, hides the characters and shows the current room. Item state
 * lives in Globals.itemBag slots 1 to 5, with Globals.selectedItem holding the chosen item number,
 * and SetItemBagImage redraws the slots after each change. Events are space-separated script lines
 * run by StartEventMode, which stops when eventPause turns true until a tap calls CancelEventPause
 * to resume at eventLine. GO must be filled by Initialize before any other static method runs,
 * because they all look up objects by name in it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.LS;


public class GameScript : SceneryBase, ISceneryBase
{
	#region サブスクリプションメソッドの実装

	public GameScript(string layoutName) : base(layoutName) { }
	/// <summary>
	/// Each of these handlers is assigned in Initialize and stays null until then.
	/// </summary>
	static Action _roomChangeArrowLeftAction;
	static Action _roomChangeArrowRightAction;
	static Action _backToRoomAction;
	static Action _eventModeTapAreaAction;
	static Action _itemArea1Action;
	static Action _itemArea2Action;
	static Action _itemArea3Action;
	static Action _itemArea4Action;
	static Action _itemArea5Action;
	static Action _game_helpIconAction;
	
	// シーン上の全オブジェクトへの参照を保持
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

	// 広告のタグ
	static string gameTargetPackage_AnalyticsTag = "DragonCastle_banner";

	// テキストエリア
	public static UILabel textArea;
	/// <summary>
	/// Label for text-only lines, found under NoCharacter in Initialize.
	/// </summary>
	public static UILabel textAreaOnly;
	/// <summary>
	/// Label for the big-character layout, found under BigCharacter.
	/// </summary>
	public static UILabel textAreaBig;

	// イベント進行用
	public static string[] eventScripts;
	/// <summary>
	/// Index of the next script line to run; StartEventMode resets it to 0 and every processed line
	/// increments it.
	/// </summary>
	public static int eventLine = 0;
	/// <summary>
	/// True while a script waits for a tap; both event loops stop as soon as it is true after a
	/// line.
	/// </summary>
	public static bool eventPause = false;

	// ステージ3の時のテクスチャの入れ替え用
	// 必ず初回は行いたいので、sencery onchange の時にそのフラグを確認し、
	// nowStageに応じてテクスチャ入れ替え
	// falseの場合入れ替え
	public static bool stage1Init = false;
	/// <summary>
	/// Works like stage1Init for stage 2: OnChangeScenery sets it after the first texture swap, so
	/// later entries skip ChangeTexture.
	/// </summary>
	public static bool stage2Init = false;


	/// <summary>
	/// 現在のシーンにおける初期化処理
	/// 一回呼ばれる。
	/// pauseしても呼ばれないので、pause時の再設定が必要な初期化も書いておく。
	/// </summary>
	public void Initialize()
	{
		// シーン内の全オブジェクトをGOに格納
		GO = GameObjectUtils.FindAllChildrenGameObject(this.selfLayout);

		// The hint modules are initialized once, after GO has been filled.
		Hint.Initialize();
		HintMore.Initialize();
		HintList.Initialize();
		HintPop.Initialize();

		// テキストエリアをテキストに格納
		textArea = this.Find("MiniCharacter/MiniTextArea").GetComponent<UILabel>();
		textAreaOnly = this.Find("NoCharacter/OnlyTextArea").GetComponent<UILabel>();
		textAreaBig = this.Find("BigCharacter/BigTextArea").GetComponent<UILabel>();

		// 画面下部の道具をタップした時のイベント
		_itemArea1Action = () => onClickItemBag(1);
		// Each closure passes its own fixed slot number, 1 to 5, to onClickItemBag.
		_itemArea2Action = () => onClickItemBag(2);
		_itemArea3Action = () => onClickItemBag(3);
		_itemArea4Action = () => onClickItemBag(4);
		_itemArea5Action = () => onClickItemBag(5);
		
		// ヘルプボタンをタップした時のイベント
		_game_helpIconAction = () => {
			// The help icon first opens the hint connection confirmation, then shows a full-screen
			// ad.
			HintPop.HintConnectConf();
			FullScreenRectangleAd.Show();
		};

		// The GO indexer throws KeyNotFoundException if any of these names is missing from the
		// layout, so Initialize needs all of them to exist.
		ClickEvent.SetOnClickEvent(GO["ItemArea1"],
		                           _itemArea1Action,
		                           UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["ItemArea2"],
		                           _itemArea2Action,
		                           UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["ItemArea3"],
		                           _itemArea3Action,
		                           UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["ItemArea4"],
		                           _itemArea4Action,
		                           UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["ItemArea5"],
		                           _itemArea5Action,
		                           UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["game_helpIcon"],
		                           _game_helpIconAction,
		                           UIButtonMessage.Trigger.OnClick);

		// 左右移動矢印
		_roomChangeArrowLeftAction = () => {
			// Going left can take nowRoom below the stage's first room; SetActiveRoomLayout wraps
			// it, so room 1 in stage 1 becomes 4.
			Globals.nowRoom--;
			StartEventMode("text");
			SetActiveRoomLayout();
		};
		_roomChangeArrowRightAction = () => {
			// Going right can overshoot; for example, room 6 in stage 2 becomes 7, which
			// SetActiveRoomLayout wraps back to 5.
			Globals.nowRoom++;
			StartEventMode("text");
			SetActiveRoomLayout();
		};
		_backToRoomAction = () => {
			// Leaves a detail view for the room layout without changing nowRoom.
			StartEventMode("text");
			SetActiveRoomLayout();
		};

		ClickEvent.SetOnClickEvent(GO["RoomChangeArrowLeft"],
		                           _roomChangeArrowLeftAction,
		                           UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["RoomChangeArrowRight"],
		                           _roomChangeArrowRightAction,
		                           UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["BackToRoomArrow"],
		                           _backToRoomAction,
		                           UIButtonMessage.Trigger.OnClick);

		// イベントモードのタップエリア
		_eventModeTapAreaAction = () => CancelEventPause();
		// A tap here resumes the paused script.
		ClickEvent.SetOnClickEvent(GO["EventModeTapArea"],
		                           _eventModeTapAreaAction,
		                           UIButtonMessage.Trigger.OnClick);
		
		// おまけバナーのarea
		ClickEvent.SetOnClickEvent(GO["banner"],
		                           () => Application.OpenURL("https://play.google.com/store/apps/details?id=com.MIVATRA.dragonClicker&referrer=utm_source%3D" + gameTargetPackage_AnalyticsTag + "%26utm_medium%3D" + gameTargetPackage_AnalyticsTag + "%26utm_content%3D" + gameTargetPackage_AnalyticsTag),
		                           UIButtonMessage.Trigger.OnClick);
	}
	
	/// <summary>
	/// シーン遷移でこのシーンに入った時に呼ばれる
	/// </summary>
	public void OnChangeScenery()
	{
		// The stage comes from the clear flags. Without stage1Clear the player starts in stage 1,
		// room 1; with only stage1Clear, in stage 2, room 5. With both flags set, nowStage and
		// nowRoom keep their earlier values.
		if (!Globals.flags["stage1Clear"])
		{
			Globals.nowStage = 1;
			Globals.nowRoom = 1;
			// ChangeTexture reads nowStage, so it must run after nowStage is set above.
			if (!GameScript.stage1Init) {
				ChangeTexture();
				GameScript.stage1Init = true;
			}
		}
		else if (!Globals.flags["stage2Clear"])
		{
			Globals.nowStage = 2;
			Globals.nowRoom = 5;
			if (!GameScript.stage2Init) {
				ChangeTexture();
				GameScript.stage2Init = true;
			}
		}

		// テキストはとりあえず空にしておいて、後で入れる
		textArea.text = string.Empty;
		textAreaOnly.text = string.Empty;
		textAreaBig.text = string.Empty;

		// キャラクターを隠す
		ObjectMoveOut(GO["BigCharacter"]);
		ObjectMoveOut(GO["MiniCharacter"]);
		ObjectMoveOut(GO["NoCharacter"]);

		// タップエリアを隠す
		ObjectMoveOut(GO["EventModeTapArea"]);

		// アイテムバッグの絵を表示し直す
		SetItemBagImage();

		// 今の部屋をアクティブ
		SetActiveRoomLayout();

		// Hides all ads, then shows the two icon ads.
		SetAdPosition();

		// The back key returns to the title from anywhere in the game.
		Control.SetBackKeyEvent(() => Control.changeScenery("Title"));

		// おまけ広告バナーの出し分け
		ImageUtils.ChangeSprite(GO["banner"], "banner1");
	}

	/// <summary>
	/// 毎フレームの処理
	/// </summary>
	public void Loop()
	{
		// Face animation is the only per-frame work in this scene.
		FaceAnimation.Loop();
	}

	#endregion

	#region 道具関係

	/// <summary>
	/// アイテムゲット！
	/// </summary>
	/// <param name="itemNumber">アイテムの番号</param>
	public static void GetItem(int itemNumber)
	{
		// Slots are 1 to 5; index 0 is unused. If every slot is full the new item is dropped.
		for (int i = 1; i <= 5; i++)
		{
			// A 0 marks an empty slot, and the first empty slot from 1 upward takes the item; with
			// slots 1 and 2 full, item 7 goes into slot 3.
			if (Globals.itemBag[i] == 0)
			{
				Globals.itemBag[i] = itemNumber;
				// itemBoxN tracks whether slot N is occupied; the check below uses all five flags
				// to set itemAll.
				Globals.flags["itemBox" + i] = true;
				break;
			}
		}

		// すべてのアイテムを入手したならば
		if (Globals.flags["itemBox1"] &&
		    Globals.flags["itemBox2"] &&
		    Globals.flags["itemBox3"] &&
		    Globals.flags["itemBox4"] &&
		    Globals.flags["itemBox5"])
		{
			// Set only when all five slots are full; LostItem clears it again.
			Globals.flags["itemAll"] = true;
		}

		SetItemBagImage();
	}

	/// <summary>
	/// アイテムを失くす
	/// </summary>
	/// <param name="itemNumber">アイテムの番号</param>
	public static void LostItem(int itemNumber)
	{
		for (int i = 1; i <= 5; i++)
		{
			// Only the first slot holding itemNumber is emptied; if no slot holds it, the bag is
			// unchanged but the selection is still cleared below.
			if (Globals.itemBag[i] == itemNumber)
			{
				Globals.itemBag[i] = 0;
				Globals.flags["itemBox" + i] = false;
				// Any removal leaves at least one slot empty, so itemAll is cleared.
				Globals.flags["itemAll"] = false;
				break;
			}
		}

		// The selection is cleared even when a different item was selected.
		Globals.selectedItem = 0;

		SetItemBagImage();
	}

	/// <summary>
	/// アイテムボックスに画像をセットする
	/// </summary>
	public static void SetItemBagImage()
	{
		for (int i = 1; i <= 5; i++)
		{
			// 道具の有無で条件分岐
			if (Globals.itemBag[i] == 0)
			{
				// セットされていないなら画面外に出す
				GO["ItemImage" + i].transform.localPosition = new Vector3(1500, 0, 0);
				ImageUtils.ChangeSprite(GO["ItemArea" + i], "game_item_base");
			}
			else
			{
				// セットされているなら道具画像を出す
				GO["ItemImage" + i].transform.localPosition = new Vector3(-405 + 95 * i, 510, 0);
				// Slots sit at x = -405 + 95*i, so slot 1 is at -310 and slot 5 at 70. The sprite
				// name adds the item number, so item 7 uses item_7.
				ImageUtils.ChangeSprite(GO["ItemImage" + i], "item_" + Globals.itemBag[i]);

				// 描画
				if (Globals.itemBag[i] == Globals.selectedItem)
				{
					// Matching is by item number, so any slot holding the selected number gets the
					// highlighted base.
					ImageUtils.ChangeSprite(GO["ItemArea" + i], "game_item_base_selected");
				}
				else
				{
					ImageUtils.ChangeSprite(GO["ItemArea" + i], "game_item_base");
				}
			}
		}
	}

	/// <summary>
	/// アイテムバッグのイベント
	/// </summary>
	/// <param name="number">Number.</param>
	public static void onClickItemBag(int number)
	{
		// A tap on an empty slot leaves the current selection unchanged.
		if (Globals.itemBag[number] == 0)
		{
			return;
		}

		// Tapping the selected item again deselects it; tapping a different item switches the
		// selection to that item.
		if (Globals.itemBag[number] == Globals.selectedItem)
		{
			Globals.selectedItem = 0;
		}
		else
		{
			Globals.selectedItem = Globals.itemBag[number];
		}

		SetItemBagImage();
	}
	#endregion

	#region ゲーム進行

	/// <summary>
	/// ルーム移動ボタンを表示
	/// </summary>
	public static void SetRoomModeArrow()
	{
		// Room view shows the left and right arrows and hides the back arrow.
		ObjectMoveIn(GO["RoomChangeArrowLeft"]);
		ObjectMoveIn(GO["RoomChangeArrowRight"]);
		ObjectMoveOut(GO["BackToRoomArrow"]);
	}
	
	/// <summary>
	/// 戻るボタンを表示
	/// </summary>
	public static void SetDetailModeArrow()
	{
		// Detail view shows only the back arrow.
		ObjectMoveOut(GO["RoomChangeArrowLeft"]);
		ObjectMoveOut(GO["RoomChangeArrowRight"]);
		ObjectMoveIn(GO["BackToRoomArrow"]);
	}

	/// <summary>
	/// ボタンを表示しない
	/// </summary>
	public static void SetArrowOff()
	{
		// Hides all three arrows.
		ObjectMoveOut(GO["RoomChangeArrowLeft"]);
		ObjectMoveOut(GO["RoomChangeArrowRight"]);
		ObjectMoveOut(GO["BackToRoomArrow"]);
	}

	/// <summary>
	/// テクスチャを入れ替える
	/// </summary>
	public static void ChangeTexture()
	{
		// Stage 1 loads atlases 1 to 3 into the texture objects of rooms 2 to 4 and initializes
		// rooms 1 to 4. Any stage of 2 or higher loads atlases 4 to 6 into the same objects and
		// initializes rooms 5 to 8.
		if (Globals.nowStage == 1)
		{
			ImageUtils.ChangeAtlasTexture(GameObject.Find("Textures/texture_room_2"),
			                              "Image/Room/room_expansion_texture1",
			                              "Image/Room/room_expansion_texture1_text");
			ImageUtils.ChangeAtlasTexture(GameObject.Find("Textures/texture_room_3"),
			                              "Image/Room/room_expansion_texture2", 
			                              "Image/Room/room_expansion_texture2_text");
			ImageUtils.ChangeAtlasTexture(GameObject.Find("Textures/texture_room_4"),
			                              "Image/Room/room_expansion_texture3",
			                              "Image/Room/room_expansion_texture3_text");

			Room1.Initialize();
			Room2.Initialize();
			Room3.Initialize();
			Room4.Initialize();
		}
		else if (Globals.nowStage >= 2)
		{
			ImageUtils.ChangeAtlasTexture(GameObject.Find("Textures/texture_room_2"),
			                              "Image/Room/room_expansion_texture4",
			                              "Image/Room/room_expansion_texture4_text");
			ImageUtils.ChangeAtlasTexture(GameObject.Find("Textures/texture_room_3"),
			                              "Image/Room/room_expansion_texture5", 
			                              "Image/Room/room_expansion_texture5_text");
			ImageUtils.ChangeAtlasTexture(GameObject.Find("Textures/texture_room_4"),
			                              "Image/Room/room_expansion_texture6",
			                              "Image/Room/room_expansion_texture6_text");

			Room5.Initialize();
			Room6.Initialize();
			Room7.Initialize();
			Room8.Initialize();
		}
	}

	/// <summary>
	/// 部屋変更！
	/// </summary>
	public static void SetActiveRoomLayout()
	{
		// 左右端の調整
		// 部屋は1〜8でつけられている
		// 1, 2, 3, 4
		// 5, 6
		// 7, 8
		if (Globals.nowStage == 1)
		{
			// Values past either end wrap to the other end, so 5 becomes 1 and 0 becomes 4.
			if (Globals.nowRoom > 4) Globals.nowRoom = 1;
			if (Globals.nowRoom < 1) Globals.nowRoom = 4;
		}
		else if (Globals.nowStage == 2)
		{
			// In stage 2, 7 wraps to 5 and 4 wraps to 6, so both arrows just alternate between the
			// two rooms.
			if (Globals.nowRoom > 6) Globals.nowRoom = 5;
			if (Globals.nowRoom < 5) Globals.nowRoom = 6;
		}
		else if (Globals.nowStage == 3)
		{
			if (Globals.nowRoom > 8) Globals.nowRoom = 7;
			if (Globals.nowRoom < 7) Globals.nowRoom = 8;
		}

		// 部屋が何であるかの処理
		if (Globals.nowRoom == 1)
		{
			// OnChangeRoom runs before the room's layout is activated below; a nowRoom outside 1
			// to 8 matches no room here.
			Room1.OnChangeRoom();
		}
		else if (Globals.nowRoom == 2)
		{
			Room2.OnChangeRoom();
		}
		else if (Globals.nowRoom == 3)
		{
			Room3.OnChangeRoom();
		}
		else if (Globals.nowRoom == 4)
		{
			Room4.OnChangeRoom();
		}
		else if (Globals.nowRoom == 5)
		{
			Room5.OnChangeRoom();
		}
		else if (Globals.nowRoom == 6)
		{
			Room6.OnChangeRoom();
		}
		else if (Globals.nowRoom == 7)
		{
			Room7.OnChangeRoom();
		}
		else if (Globals.nowRoom == 8)
		{
			Room8.OnChangeRoom();
		}


		// 意図する部屋をアクティブにして、
		Control.subLayouts["Room" + Globals.nowRoom].SetActive(true);

		// あとはループして部屋を消していくみたいな
		for (int i = 1; i <= 8; i++)
		{
			// The other seven room layouts are deactivated, so only the current room stays
			// visible.
			if (i == Globals.nowRoom)
			{
				continue;
			}
			
			Control.subLayouts["Room" + i].SetActive(false);
		}
	}

	/// <summary>
	/// イベントモードをスタートさせる（key:valueのパターン
	/// </summary>
	public static void StartEventMode(params string[] eventSetting)
	{
		eventLine = 0;

		eventScripts = eventSetting;
		eventPause = false;

		// イベントモードのタップエリアを裏に配置
		ObjectMoveIn(GO["EventModeTapArea"]);

		// 意図したイベントに応じて処理
		for (int i = 0; i < eventScripts.Length; i++)
		{
			// eventLine moves forward after every line, including the one that pauses. With three
			// lines where the second pauses, eventLine is 2 and the next tap resumes at the third
			// line.
			ProcessEvent(eventScripts[i]);
			eventLine++;
			if (eventPause)
			{
				return;
			}
		}

		// Reached only when no line paused; a script with zero lines ends at once.
		EndEventMode();
	}

	/// <summary>
	/// イベントモードのキャンセル処理
	/// </summary>
	public static void CancelEventPause()
	{
		// Cuts the voice channel so a voice does not overlap the next line.
		Sound.StopSE(SE.VOICE);
		// Needs an earlier StartEventMode call, because eventScripts is read below. The flag is
		// cleared first so the loop does not stop straight away.
		eventPause = false;

		// 意図したイベントに応じて処理
		for (int i = eventLine; i < eventScripts.Length; i++)
		{
			ProcessEvent(eventScripts[i]);
			eventLine++;

			if (eventPause)
			{
				return;
			}
		}

		EndEventMode();
	}

	/// <summary>
	/// イベントモードエンド処理
	/// </summary>
	public static void EndEventMode()
	{
		// Ending resets the pause, hides the tap area and characters, and clears all three labels.
		eventPause = false;

		// タップエリアを隠す
		ObjectMoveOut(GO["EventModeTapArea"]);

		// キャラクターを隠す
		ObjectMoveOut(GO["MiniCharacter"]);
		ObjectMoveOut(GO["BigCharacter"]);
		ObjectMoveOut(GO["NoCharacter"]);

		// テキストを空にする
		textArea.text = string.Empty;
		textAreaBig.text = string.Empty;
		textAreaOnly.text = string.Empty;

		// 全サウンドの終了
		Sound.StopSE(SE.BGM);
		// Stops the BGM and every effect channel, not just the voice.
		Sound.StopSE(SE.VOICE);
		Sound.StopSE(SE.SE1);
		Sound.StopSE(SE.SE2);
		Sound.StopSE(SE.SE3);
	}

	/// <summary>
	/// イベントの処理
	/// </summary>
	/// <param name="line">The event line.</param>
	public static void ProcessEvent(string line)
	{
		// Lines are split on single spaces: words[0] is the command, matched after ToLower so case
		// does not matter, and the remaining words are its arguments.
		string[] words = line.Split(' ');

		words[0] = words[0].ToLower();

		switch (words[0])
		{
			case "text":
				ScriptEvent.text(words);
				break;
			case "textbig":
				ScriptEvent.textbig(words);
				break;
			case "textonly":
				ScriptEvent.textonly(words);
				break;
			case "itemget":
				// words[1] must be an integer: "itemget 3" adds item 3, a missing argument throws
				// IndexOutOfRangeException, and a non-number throws FormatException.
				GetItem(int.Parse(words[1]));
				break;
			case "itemlost":
				LostItem(int.Parse(words[1]));
				break;
			case "flag":
				ScriptEvent.flag(words);
				break;
			case "voice":
				ScriptEvent.voice(words);
				break;
			case "se":
				ScriptEvent.se(words);
				break;
			case "itemgetwindow":
				ScriptEvent.itemgetwindow(words);
				break;
			case "objectmovein":
				ScriptEvent.objectmovein(words);
				break;
			case "objectmoveout":
				ScriptEvent.objectmoveout(words);
				break;
			// These two commands include literal parentheses, so scripts must write them exactly
			// as shown.
			case "changeimagesbyflag()":
				ScriptEvent.CallChangeImagesByFlag();
				break;
			case "changescenery()":
				// words[1] names the scenery to switch to.
				Control.changeScenery(words[1]);
				break;
			case "gameclear":
				Control.changeScenery("Clear");
				break;
			// Unknown commands are ignored.
			default:
				break;
		}
	}


	/// <summary>
	/// オブジェクトを画面下部に移動させる
	/// </summary>
	/// <param name="US">U.</param>
	public static void ObjectMoveOut(UISprite US) { ObjectMoveOut(US.transform); }
	public static void ObjectMoveOut(GameObject GO) { ObjectMoveOut(GO.transform); }
	/// <summary>
	/// Hides an object by moving it to local (1500, 0, 0) rather than deactivating it, so its
	/// active state does not change.
	/// </summary>
	public static void ObjectMoveOut(Transform TF) { TF.localPosition = new Vector3(1500, 0, 0); }

	/// <summary>
	/// オブジェクトを画面中央下部に移動させる
	/// </summary>
	/// <param name="US">U.</param>
	public static void ObjectMoveIn(UISprite US) { ObjectMoveIn(US.transform); }
	public static void ObjectMoveIn(GameObject GO) { ObjectMoveIn(GO.transform); }
	/// <summary>
	/// Shows an object by resetting its local position to the origin.
	/// </summary>
	public static void ObjectMoveIn(Transform TF) { TF.localPosition = new Vector3(0, 0, 0); }

	/// <summary>
	/// 広告位置調整
	/// </summary>
	public static void SetAdPosition()
	{
		AdManager adManager = AdManager.GetInstance();
		// Hiding every ad first means only the two icon ads stay visible after ShowSelect.
		adManager.HideAll();
		adManager.ShowSelect(new string[]{"IMobileIconAd_bottom", "IMobileIconAd_top"});
		adManager.Get("IMobileIconAd_bottom").Move(0, -365);
	}

	#endregion
}
