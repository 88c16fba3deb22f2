/*
 * Runs one room of the game and its two close-up layouts. Initialize finds the room's child
 * objects, stores them in the static name-keyed dictionaries and wires every click handler.
 * OnChangeRoom runs on each entry to hide the close-ups, reset the wall puzzle and redraw. All
 * progress lives in the shared Globals flag, coin and count tables; handlers change those entries,
 * then call ChangeImagesByFlag, which works out every object's visibility again from them, so it
 * can be called any number of times. Some state changes are queued as command strings inside the
 * list passed to GameScript.StartEventMode and take effect only when the event reaches them.
 * Initialize must run before OnChangeRoom or any handler, since both read the layouts and
 * dictionaries it fills.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.LS;

/// <summary>
/// Every member used here is static, so one set of room state is shared by all callers whichever
/// component instance exists.
/// </summary>
public class Room7 : MonoBehaviour {

	/// <summary>
	/// The first close-up holds the four-panel wall puzzle; the wall hotspots open it, and every
	/// room entry hides it.
	/// </summary>
	public static GameObject detailLayout1;
	/// <summary>
	/// The second close-up holds the fire barrier, ladle, statue, magic circle and slime; the hole
	/// hotspots open it, and every room entry hides it.
	/// </summary>
	public static GameObject detailLayout2;

	/// <summary>
	/// Child objects of the main room layout, looked up by name strings such as "room7_ladder";
	/// Initialize replaces the whole dictionary, so any reference taken earlier keeps pointing at
	/// the old one.
	/// </summary>
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject> ();
	/// <summary>
	/// Child objects of the first close-up, holding the "button1".."button4" click targets and
	/// "arrow1".."arrow4" images used by the wall puzzle.
	/// </summary>
	public static Dictionary<string, GameObject> GO_detail1 = new Dictionary<string, GameObject> ();
	/// <summary>
	/// Child objects of the second close-up, read by the handlers below and by ChangeImagesByFlag.
	/// </summary>
	public static Dictionary<string, GameObject> GO_detail2 = new Dictionary<string, GameObject> ();

	//R7_壁の模様の状態用変数
	public static int[] wallPanel = { 0, 1, 1, 1, 1 };

	//==================================================
	// 生成時に実行される
	//==================================================
	public static void Initialize () {

		// Control.subLayouts must already hold "Room7", "Room7Detail1" and "Room7Detail2" before
		// this runs; the "ItemGet" and "TitlePop" entries used later must exist too.
		detailLayout1 	= Control.subLayouts ["Room7Detail1"];
		detailLayout2 	= Control.subLayouts ["Room7Detail2"];
		GO				= GameObjectUtils.FindAllChildrenGameObject (Control.subLayouts ["Room7"]);
		GO_detail1 		= GameObjectUtils.FindAllChildrenGameObject (detailLayout1);
		GO_detail2 		= GameObjectUtils.FindAllChildrenGameObject (detailLayout2);

		//ヒントコイン
		ClickEvent.SetOnClickEvent (GO ["room7_hint_coin"], delegate() {
			HintPop.UPCoin (				// 価格：100coin から有効
				HintPop.coinGet,
				delegate () {					// 消費：OKを押した時
					HintCoin8Get ();
				}, delegate () {				// キャンセル：キャンセルボタンを押した時
					Control.subLayouts ["TitlePop"].SetActive (true);
				}
			);
		});
		// Same purchase flow as the coin above, for the coin placed in the second close-up;
		// confirming runs HintCoin9Get instead.
		ClickEvent.SetOnClickEvent (GO_detail2 ["room7detail2_hint_coin"], delegate() {
			HintPop.UPCoin (				// 価格：100coin から有効
				HintPop.coinGet,
				delegate () {					// 消費：OKを押した時
					HintCoin9Get ();
				}, delegate () {				// キャンセル：キャンセルボタンを押した時
					Control.subLayouts ["TitlePop"].SetActive (true);
				}
			);
		});

		//梯子
		ClickEvent.SetOnClickEvent (GO["room7_ladder"], delegate() {
			// Moves the player to another room; see OnClick_MoveOverFloor.
			OnClick_MoveOverFloor();
		});

		//ダイヤパネル
		ClickEvent.SetOnClickEvent (GO["room7_dia_panel"], delegate() {
			OnClick_DiaUse();
		});

		//石版
		ClickEvent.SetOnClickEvent (GO["room7_lithograph"], delegate() {
			OnClick_LithographGet();
		});

		//ブロック
		ClickEvent.SetOnClickEvent (GO["room7_block"], delegate() {
			OnClick_BlockGet ();
		});

		//壁のダイヤ穴クリックイベント
		for (int i = 1; i <= 2; i++) {
			// The delegate body never reads i; the key is built outside it, so unlike the panel
			// loop below no copy of i is needed.
			ClickEvent.SetOnClickEvent (GO ["room7_wall_panel_quest" + i], delegate() {
				GameScript.SetDetailModeArrow ();
				GameScript.StartEventMode (new string[]{"text もぉ、魔法で壊しちゃいたいです！@ sakura_ikari"});
				detailLayout1.SetActive (true);
			});
		}

		//石版のクリック
		ClickEvent.SetOnClickEvent (GO_detail1 ["room7detail1_button3_hole"], delegate() {
			OnClickDetail_LithographUse();
		});

		//壁の模様クリックイベント
		for (int i = 1; i <= 4; i++) {
			// Copy needed: a C# for loop shares one i across iterations, so without it every
			// delegate would read the value left after the loop (5) and index wallPanel[5], one
			// past the array's last index.
			int i_copy = i;
			ClickEvent.SetOnClickEvent (GO_detail1["button"+i_copy], delegate() {
				R7_WallPanelClickPanel( i_copy );
			});
		}

		//オセロパネルクリック
		for (int i = 1; i <= 5; i++) {
			// Five holes share one handler; ChangeImagesByFlag moves at most one of them in at a
			// time, so whichever stage is current opens the second close-up.
			ClickEvent.SetOnClickEvent (GO["room7_wall_panel_quest_hole"+i], delegate() {
				GameScript.SetDetailModeArrow ();
				//★ダイヤの壁の穴の位置を確認する前の前置き
				GameScript.StartEventMode (new string[]{"text"});
				detailLayout2.SetActive (true);
			});
		}

		//答えがオセロ盤だったと分かった時に移動先をオセロ盤にする
		ClickEvent.SetOnClickEvent (GO_detail1["answer_after"], delegate() {
			// Reachable only after the puzzle is cleared, because ChangeImagesByFlag hides
			// "answer_after" until then; it swaps straight from the first close-up to the second.
			GameScript.SetDetailModeArrow ();
			GameScript.StartEventMode (new string[]{"text"});
			detailLayout1.SetActive (false);
			detailLayout2.SetActive (true);
		});

		//★魔導書でおかしな文章を口にしながら炎の結界を壊して水魔法を唱える
		ClickEvent.SetOnClickEvent (GO_detail2 ["room7detail2_lightning"], delegate() {
			OnClickDetail_BookWaterUse();
		});

		//杓取得
		ClickEvent.SetOnClickEvent (GO_detail2["room7detail2_ladle"], delegate() {
			OnClickDetail_LadleGet();
		});

		//悪魔人形の魔法陣をタップ
		ClickEvent.SetOnClickEvent (GO_detail2["room7detail2_magic"], delegate() {
			OnClickDetail_MagicTap();
		});

		//ダイヤパネルの穴
		ClickEvent.SetOnClickEvent (GO["room7_dia_panel_hole"], delegate() {
			// Reacts only once the lithograph has been taken; before that the click does nothing.
			if (Globals.flags ["item20Get"]) {
				GameScript.StartEventMode (new string[]{"text 何も無いみたいね@ charlotte_hohoemi"});
			}
		});

		//悪魔像
		ClickEvent.SetOnClickEvent (GO_detail2["room7detail2_statue"], delegate() {
			// Speaks only after the ladle is taken; the statue object itself is moved out once
			// item26Use is set.
			if (Globals.flags ["item23Get"]) {
				GameScript.StartEventMode (new string[]{"text 悪魔像ね、特に怪しい所は無いみたい@ charlotte_ikari"});
			}
		});

		/* ============================
		★悪魔像の後ろ、スライムさんのボタンクリック
		============================ */

		//現在の状態がわかる前置きイベント
		ClickEvent.SetOnClickEvent (GO_detail2["room7detail2_slime"], delegate() {
			// The slime object is shown only while the "slime" flag is true, so this line is heard
			// only in that state.
			GameScript.StartEventMode (new string[]{"text 竜王様の鍵を盗むのは大変でした！@ slime"});
		});
	}

	//==================================================
	// 部屋入場時に実行される
	//==================================================
	public static void OnChangeRoom(){
		//詳細・アイテム取得レイアウトを全て非表示にする
		detailLayout1			.SetActive (false);
		detailLayout2			.SetActive (false);

		//壁の模様潜在力生成
		R7_WallPanelResetPanel ();

		//ストーリーイベント前はスライムなしのパターン
		if(!Globals.flags["storyEvent7"]){
			// OnClickDetail_MagicTap sets "slime" partway through its event but sets storyEvent7
			// near the end, so entering the room again before the story event finishes takes the
			// slime back out.
			Globals.flags["slime"] = false;
		}

		//フラグに応じて部屋のオブジェクトを切り替える
		GameScript.SetRoomModeArrow ();

		// Runs after the arrows are set, so the objects match the current flags as soon as the
		// room appears.
		ChangeImagesByFlag ();
	}

	//END ============================================================================================
	void Loop (){
	}

	/**
	 * ======================================================================
	 * フラグに応じてオブジェクトのON/OFFを切り替える

	 * ここから
	 * ======================================================================
	*/
	public static void ChangeImagesByFlag () {

		//再度クリック出来ないようにアイテム取得窓は非表示にしておく
		Control.subLayouts ["ItemGet"].SetActive(false);

		//ヒントコイン
		if (!Globals.flags ["item21Get"]) {
			// Three cases: block not yet taken, coin hidden; block taken but coin not collected,
			// coin shown; coin collected, hidden again.
			GameScript.ObjectMoveOut (GO ["room7_hint_coin"]);
		} else if (!Globals.coins ["hintCoin8Get"]) {
			GameScript.ObjectMoveIn (GO ["room7_hint_coin"]);
		} else {
			GameScript.ObjectMoveOut (GO ["room7_hint_coin"]);
		}
		if (!Globals.flags ["item21Get"]) { GameScript.ObjectMoveIn (GO["room7_block"]); }
		else { GameScript.ObjectMoveOut (GO["room7_block"]); }

		//★フラグが無効の場合は石版　フラグを入手し終わったらダイヤの穴を消す
		if (!Globals.flags ["item18Use"]) {
			// Before the diamond is used, both panel and lithograph show; after it, the panel
			// leaves and the lithograph stays until item20Get.
			GameScript.ObjectMoveIn (GO["room7_dia_panel"]);
			GameScript.ObjectMoveIn (GO["room7_lithograph"]);
		} else {
			GameScript.ObjectMoveOut (GO["room7_dia_panel"]);
			if (!Globals.flags ["item20Get"]) { GameScript.ObjectMoveIn (GO["room7_lithograph"]); }
			else { GameScript.ObjectMoveOut (GO["room7_lithograph"]); }
		}
		//★フラグの影響を受けるオブジェクトリスト
		//壁の模様のクエスト1:ダイヤ穴、
		//壁の模様のクエスト2:オセロ穴その１、
		//オセロ穴その１の成功後に、クエスト２は非表示、ダイヤ穴はオセロ穴一つ目とすり替わって表示
		if (!Globals.flags ["item20Use"]) {
			// Progress chain item20Use, R7_WallPanelQuestClear, item22Use, item23Get, item26Use,
			// then slime: each level hides the previous hotspot and tests the next flag. Each call
			// moves exactly one of quest1, quest2 and hole1 to hole5 in and the other six out.
			GameScript.ObjectMoveIn (GO["room7_wall_panel_quest1"]);
			GameScript.ObjectMoveOut (GO["room7_wall_panel_quest2"]);
			GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole1"]);
			GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole2"]);
			GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole3"]);
			GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole4"]);
			GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole5"]);
		} else {
			GameScript.ObjectMoveOut (GO["room7_wall_panel_quest1"]);
			if (!Globals.flags ["R7_WallPanelQuestClear"]) {
				GameScript.ObjectMoveIn (GO["room7_wall_panel_quest2"]);
				GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole1"]);
				GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole2"]);
				GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole3"]);
				GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole4"]);
				GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole5"]);
			} else {
				GameScript.ObjectMoveOut (GO["room7_wall_panel_quest2"]);
				if (!Globals.flags ["item22Use"]) {
					GameScript.ObjectMoveIn (GO["room7_wall_panel_quest_hole1"]);
					GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole2"]);
					GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole3"]);
					GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole4"]);
					GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole5"]);
				} else {
					GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole1"]);
					if (!Globals.flags ["item23Get"]) {
						GameScript.ObjectMoveIn (GO["room7_wall_panel_quest_hole2"]);
						GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole3"]);
						GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole4"]);
						GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole5"]);
					} else {
						GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole2"]);
						if (!Globals.flags ["item26Use"]) {
							GameScript.ObjectMoveIn (GO["room7_wall_panel_quest_hole3"]);
							GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole4"]);
							GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole5"]);
						} else {
							// Last stage: hole4 when there is no slime, hole5 when there is, so
							// the two versions never overlap.
							GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole3"]);
							//スライムのパターン、なしを"room7_wall_panel_quest_hole4"で使う
							//スライムありパターンで既存オブジェと重ならないように"hole5"をあてる
							if (!Globals.flags ["slime"]) {
								GameScript.ObjectMoveIn (GO["room7_wall_panel_quest_hole4"]);
								GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole5"]);
							} else {
								GameScript.ObjectMoveOut (GO["room7_wall_panel_quest_hole4"]);
								GameScript.ObjectMoveIn (GO["room7_wall_panel_quest_hole5"]);
							}
						}
					}
				}
			}
		}

		// Same three-case pattern as the first coin, gated on the fire barrier being cleared.
		if (!Globals.flags ["item22Use"]) {
			GameScript.ObjectMoveOut (GO_detail2["room7detail2_hint_coin"]);
		} else if (!Globals.coins ["hintCoin9Get"]) {
			GameScript.ObjectMoveIn (GO_detail2["room7detail2_hint_coin"]);
		} else {
			GameScript.ObjectMoveOut (GO_detail2["room7detail2_hint_coin"]);
		}
		// The lithograph socket in the first close-up shows only until the lithograph is placed.
		if (!Globals.flags ["item20Use"]) { GameScript.ObjectMoveIn (GO_detail1["room7detail1_button3_hole"]); }
		else { GameScript.ObjectMoveOut (GO_detail1["room7detail1_button3_hole"]); }
		// The exit to the board appears only after the wall puzzle is solved.
		if (!Globals.flags ["R7_WallPanelQuestClear"]) { GameScript.ObjectMoveOut (GO_detail1["answer_after"]); }
		else { GameScript.ObjectMoveIn (GO_detail1["answer_after"]); }
		// Lightning and both fires form one barrier that is shown or hidden together, on
		// item22Use.
		if (!Globals.flags ["item22Use"]) {
			GameScript.ObjectMoveIn (GO_detail2["room7detail2_lightning"]);
			GameScript.ObjectMoveIn (GO_detail2["room7detail2_fire_left"]);
			GameScript.ObjectMoveIn (GO_detail2["room7detail2_fire_right"]);
		} else {
			GameScript.ObjectMoveOut (GO_detail2["room7detail2_lightning"]);
			GameScript.ObjectMoveOut (GO_detail2["room7detail2_fire_left"]);
			GameScript.ObjectMoveOut (GO_detail2["room7detail2_fire_right"]);
		}
		// The ladle stays until picked up; item23Get is set in OnClickDetail_LadleGet.
		if (!Globals.flags ["item23Get"]) { GameScript.ObjectMoveIn (GO_detail2["room7detail2_ladle"]); }
		else { GameScript.ObjectMoveOut (GO_detail2["room7detail2_ladle"]); }
		// Statue and magic circle swap on item26Use, so only one of them can be clicked at a time.
		if (!Globals.flags ["item26Use"]) {
			GameScript.ObjectMoveIn (GO_detail2["room7detail2_statue"]);
			GameScript.ObjectMoveOut (GO_detail2["room7detail2_magic"]);
		} else {
			GameScript.ObjectMoveOut (GO_detail2["room7detail2_statue"]);
			GameScript.ObjectMoveIn (GO_detail2["room7detail2_magic"]);
		}



		/* ============================
		★悪魔像の後ろ、スライムさん
		============================ */
		if (!Globals.flags ["slime"]) {
			// Follows the "slime" flag directly; OnChangeRoom may clear that flag before this
			// redraw.
			GameScript.ObjectMoveOut (GO_detail2["room7detail2_slime"]);
		} else {
			GameScript.ObjectMoveIn (GO_detail2["room7detail2_slime"]);
		}
	}
	/**
	 * ======================================================================
	 * ここまで
	*/

	//★ヒントコインゲット　ここから
	/**
	 * ======================================================================
	 * ★ヒントコイン
	*/
	public static void HintCoin8Get() {
		// The coin is marked collected before the redraw, so the trailing ChangeImagesByFlag moves
		// it out. The hint coin count rises by one on every call.
		Globals.coins ["hintCoin8Get"] = true;
		//★ヒントコイン増加処理追加
		Globals.count ["hintCoin"]++;
		Sound.PlaySE ("Sound/Item_get", SoundMode.SE, 1.0f);
		GameScript.StartEventMode (new string[]{ "textonly ヒントコインを入手しました@" });
		ChangeImagesByFlag ();
	}
	/// <summary>
	/// Same steps as HintCoin8Get, but it marks the second close-up's coin key.
	/// </summary>
	public static void HintCoin9Get() {
		Globals.coins ["hintCoin9Get"] = true;
		//★ヒントコイン増加処理追加
		Globals.count ["hintCoin"]++;
		Sound.PlaySE ("Sound/Item_get", SoundMode.SE, 1.0f);
		GameScript.StartEventMode (new string[]{ "textonly ヒントコインを入手しました@" });
		ChangeImagesByFlag ();
	}
	/**
	 * ======================================================================
	 * ここまで
	*/

	/**
	 * 梯子クリック時
	*/
	public static void OnClick_MoveOverFloor(){
		//部屋番号を5に変更
		Globals.nowStage = 2;
		// Stage and room are written before SetActiveRoomLayout is called. ChangeImagesByFlag
		// afterwards still refreshes this room's objects from the shared dictionaries.
		Globals.nowRoom = 5;

		//背景を切り替える
		GameScript.SetActiveRoomLayout ();
		ChangeImagesByFlag ();
	}

	/**
	 * ダイヤの穴クリック時
	*/
	public static void OnClick_DiaUse(){
		//ダイヤを持っていたら
		if(Globals.selectedItem == 18){

			//アイテムを消失
			GameScript.LostItem (18);

			//フラグをON
			Globals.flags ["item18Use"] = true;

			//背景を切り替える
			ChangeImagesByFlag ();

			// Sent only on the branch where item 18 was selected and has just been removed and
			// flagged.
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "14");	//WebPlugin Googleアナリティクスクリアイベント処理 部屋ID:14

			// Sound and dialogue follow the redraw, so the diamond panel is already out when the
			// line plays.
			Sound.PlaySE ("Sound/object", SoundMode.SE, 1.0f);
			GameScript.StartEventMode (new string[]{
				"text ぴったりです♪@ sakura_warai"
			});

		//ダイヤを持っていないのにクリックした場合
		}else{
			// No flag changes here; the panel stays clickable and only shows the dialogue.
			GameScript.StartEventMode (new string[]{"text どうやって開けるんだろう？@ charlotte_komari"});
		}
	}

	/**
	 * 石版クリック時
	*/
	public static void OnClick_LithographGet(){
		//アイテムボタンが空いていたら
		if (!Globals.flags ["itemAll"]) {
			// The item window is filled and activated after ChangeImagesByFlag because that method
			// deactivates "ItemGet"; activating it first would be undone. The trailing
			// "changeimagesbyflag()" command hides the window again once the event reaches it.
			GameScript.GetItem (20);
			Globals.flags ["item20Get"] = true;
			//背景を切り替える
			ChangeImagesByFlag ();
			Control.subLayouts ["ItemGet"].transform.Find ("item").ChangeSprite ("item_get_20");
			Control.subLayouts ["ItemGet"].SetActive (true);
			Sound.PlaySE ("Sound/Item_get", SoundMode.SE, 1.0f);
			GameScript.StartEventMode (new string[]{
				"text この丸い石版は何に使うんだろう？@ sakura_komari", "changeimagesbyflag()"
			});
		//アイテムボタンが空いてなかったら
		} else {
			// Nothing is granted or flagged when the inventory is full, so the lithograph stays
			// and can be taken later.
			GameScript.StartEventMode (new string[]{
				"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"
			});
		}
	}

	/**
	 * 石版パネルの穴クリック時
	*/
	public static void OnClickDetail_LithographUse(){
		//石版を持っていたら
		if(Globals.selectedItem == 20){

			//アイテムを消失
			GameScript.LostItem (20);

			//フラグをON
			Globals.flags ["item20Use"] = true;
			//背景を切り替える
			ChangeImagesByFlag ();

			// With item20Use set, the redraw removes the socket and quest1, shows quest2 and
			// starts the wall puzzle stage.
			Sound.PlaySE ("Sound/mono_in", SoundMode.SE, 1.0f);
			GameScript.StartEventMode (new string[]{
				"text このパターンには慣れました♪@ sakura_warai"
			});
		//石版を持っていないのにクリックした場合
		}else{
			GameScript.StartEventMode (new string[]{"text この窪み何だろう？@ charlotte_komari"});
		}
	}

	/**
	 * ブロッククリック時
	*/
	public static void OnClick_BlockGet(){
		//アイテムボタンが空いていたら
		if (!Globals.flags ["itemAll"]) {
			// The same get-item sequence as the lithograph, passing an enum item instead of the
			// number 20; item21Get also makes the first hint coin appear.
			GameScript.GetItem (SelectingItem.Item.stone_block4);
			Globals.flags ["item21Get"] = true;
			//背景を切り替える
			ChangeImagesByFlag ();
			Control.subLayouts ["ItemGet"].transform.Find ("item").ChangeSprite ("item_get_21");
			Control.subLayouts ["ItemGet"].SetActive (true);
			Sound.PlaySE ("Sound/Item_get", SoundMode.SE, 1.0f);
			GameScript.StartEventMode (new string[]{
				"text あれっ？裏が変な模様になってる？@ sakura_odoroki", "changeimagesbyflag()"
			});
		//アイテムボタンが空いてなかったら
		} else {
			GameScript.StartEventMode (new string[]{
				"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"
			});
		}
	}

	/**
	 * 本クリック時
	*/
	public static void OnClickDetail_BookWaterUse(){
		//魔導書を持っていたら
		if(Globals.selectedItem == SelectingItem.Item.book_water){
			//イベント内でフラグをONにしてアイテムを消失
			GameScript.StartEventMode (new string[]{
				"voice s_25", "textbig 結界よ解けろ～@ sakura_ikari",
				"voice s_26", "textbig …@ sakura_hannnaki",
				"voice c_13", "textbig その魔導書の呪文を唱えないと、ダメだと思うから貸して@ charlotte_nigawarai",
				"voice c_14", "textbig 契約に従い我に従え、いでよ水の…@ charlotte_ikari",

				"voice s_27", "textbig 契約って月10ゴールド位かな？@ sakura_hohoemi",
				"voice c_15", "textbig そんな子供のお駄賃では従わないわよ@ charlotte_komari",
				"voice s_28", "textbig じゃあ、どんな契約をするの？@ sakura_odoroki",
				"voice c_16", "textbig …@ charlotte_komari",
				"voice c_17", "textbig 無料よ！！@ charlotte_ikari",
				"voice s_29", "textbig ひぇー@ sakura_odoroki",

				"flag item22Use true", "itemlost 22", "changeimagesbyflag()"
			});

		//魔導書を持っていないのに炎の結界をクリックした場合
		}else{
			// Without the book selected, only the barrier line plays and no state changes.
			GameScript.StartEventMode (new string[]{
				"text 炎の結界ね…@ charlotte_ikari"
			});
		}
	}

	/**
	 * 杓取得時
	*/
	public static void OnClickDetail_LadleGet(){
		//アイテムボタンが空いていたら
		if (!Globals.flags ["itemAll"]) {
			// Once item23Get is set, the redraw hides the ladle and moves the wall from hole2 to
			// hole3.
			GameScript.GetItem (SelectingItem.Item.ladle);
			Globals.flags ["item23Get"] = true;
			//背景を切り替える
			ChangeImagesByFlag ();
			Control.subLayouts ["ItemGet"].transform.Find ("item").ChangeSprite ("item_get_23");
			Control.subLayouts ["ItemGet"].SetActive (true);
			Sound.PlaySE ("Sound/Item_get", SoundMode.SE, 1.0f);
			GameScript.StartEventMode (new string[]{
				"text 柄杓です♪何かに使えないかな？@ sakura_warai", "changeimagesbyflag()"
			});
		//アイテムボタンが空いてなかったら
		} else {
			GameScript.StartEventMode (new string[]{
				"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"
			});
		}
	}

	/**
	 * 悪魔魔法陣タップ時
	*/
	public static void OnClickDetail_MagicTap(){

		// Runs only until storyEvent7 is set near the end of its own script, so later taps do
		// nothing. Midway, "flag slime true" and a redraw make the slime appear before its lines,
		// and the closing commands grant item 27.
		if (!Globals.flags ["storyEvent7"]) {
			GameScript.StartEventMode (new string[]{
				"voice c_18", "textbig サクラちゃん下がって！！@ charlotte_odoroki",
				"voice c_19", "textbig 何か来る！！！@ charlotte_ikari",
				"textonly ワタシの眠りを妨げるのは誰だ？@", "textonly これほどの怒りを覚えたのはひさしぶりだ@", "textonly 愚かな人間どもよ@", "textonly 生きて帰れるとは思うなよ！@",

				"voice c_20", "textbig くっ…@ charlotte_komari",
				"voice c_21", "textbig ここは、わたしの魔法で食い止める！！@ charlotte_ikari",
				"voice c_22", "textbig 契約に従い我に従え、いでよ炎の覇王…@ charlotte_ikari",

				"flag slime true", "changeimagesbyflag()",
				"text なんちゃって～@ slime",
				"se Item_get",
				"text サクラさん、これが『竜王様の鍵』です。@ slime",

				"voice s_30", "textbig 相変わらず良い仕事するね～@ sakura_warai",
				"text えっへん@ slime",
				"voice s_31", "textbig はい、10ゴールドだよ。@ sakura_warai",
				"text わーい♪@ slime",

				"voice c_23", "textbig 何か、わたしが痛い魔法を唱えようとした感じになったじゃない@ charlotte_hajirai",
				"voice c_24", "textbig ほ、本当にわたし魔法使えるんだからね！！@ charlotte_ikari",

				"flag storyEvent7 true", "flag item27Get true", "itemget 27", "itemgetwindow 27",
				"text 竜王の鍵を持ってくるとは…やるわね@ sakura_ikari", "changeimagesbyflag()"
			});
		}
	}

	//============================================================
	//★☆★壁の模様カラフルウォールパネル (Colorfulwall Panel)
	//============================================================
	//カラフルウォールパネルの初期化・リセット処理
	public static void R7_WallPanelResetPanel() {
		// Before the clear, every entry resets all four panels to 1, so partial progress is lost
		// on leaving. After the clear, they are preset to the answer 5, 2, 7, 5, so the images
		// show the solved state. Index 0 is never written or read.
		if (!Globals.flags ["R7_WallPanelQuestClear"]) {
			wallPanel [1] = 1;
			wallPanel [2] = 1;
			wallPanel [3] = 1;
			wallPanel [4] = 1;
			R7_WallPanelSetPanelImage ();
		} else {
			wallPanel [1] = 5;
			wallPanel [2] = 2;
			wallPanel [3] = 7;
			wallPanel [4] = 5;
			R7_WallPanelSetPanelImage ();
		}
	}

	//カラフルウォールパネルのクリック時処理
	public static void R7_WallPanelClickPanel( int wallPanelNumber ) {
		// Each click raises the value by one within 1..8, with 8 wrapping to 1; clicks are ignored
		// after the clear. Example: from reset, panel 1 reaches 5 after four clicks, and a fifth
		// click wraps it past 8 only after eight.
		if (!Globals.flags ["R7_WallPanelQuestClear"]) {
			wallPanel [wallPanelNumber]++;
			if (wallPanel [wallPanelNumber] > 8) {
				wallPanel [wallPanelNumber] = 1;
			}
			R7_WallPanelSetPanelImage ();
			R7_WallPanelClearJudge ();
		}
	}

	//カラフルウォールパネルを潜在力に応じてセットする処理
	public static void R7_WallPanelSetPanelImage() {
		// Sprite names join the panel number and its value, e.g. panel 3 at value 7 gives
		// "room7detail1_arrow37", so one sprite is needed per panel per value.
		GO_detail1 ["arrow1"].ChangeSprite ("room7detail1_arrow1" + wallPanel [1]);
		GO_detail1 ["arrow2"].ChangeSprite ("room7detail1_arrow2" + wallPanel [2]);
		GO_detail1 ["arrow3"].ChangeSprite ("room7detail1_arrow3" + wallPanel [3]);
		GO_detail1 ["arrow4"].ChangeSprite ("room7detail1_arrow4" + wallPanel [4]);
	}

	//カラフルウォールパネルのクリア判定処理
	public static void R7_WallPanelClearJudge() {
		// Every click checks against the answer 5, 2, 7, 5; from the reset state that takes 4, 1,
		// 6 and 4 clicks on panels 1 to 4.
		if (wallPanel [1] != 5) return;
		if (wallPanel [2] != 2) return;
		if (wallPanel [3] != 7) return;
		if (wallPanel [4] != 5) return;

		// The flag is set before the redraw, so quest2 is replaced by hole1 and "answer_after"
		// appears; later clicks and resets see the cleared state.
		Globals.flags ["R7_WallPanelQuestClear"] = true;
		ChangeImagesByFlag ();
		dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "15");	//WebPlugin Googleアナリティクスクリアイベント処理 部屋ID:15
		Sound.PlaySE ("Sound/heavy_door", SoundMode.SE, 1.0f);
		GameScript.StartEventMode (new string[]{
			"text 騒ぎを起こす前に、私が頑張らなきゃね@ charlotte_nigawarai"
		});
	}
}
