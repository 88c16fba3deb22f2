/*
 * Runs one room of a point-and-click puzzle game: the main room view plus five detail views, with
 * item pickups, item uses, hint coins and a four-digit wall panel puzzle. Initialize caches the
 * layouts, builds name-to-GameObject maps of their children and registers every click handler. It
 * must run before anything else here, since the other methods read those maps and layout fields.
 * OnChangeRoom closes the detail views, restores the panel digits and calls ChangeImagesByFlag,
 * which shows or hides each object from the shared Globals.flags and Globals.coins. Each pickup or
 * use handler changes those flags first and then calls ChangeImagesByFlag, so the visible scene
 * always follows the flags.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.LS;

/// <summary>
/// Everything except the empty Loop method is static, so no component instance holds any of this
/// room's state.
/// </summary>
public class Room2 : MonoBehaviour{
	//Detail名
	public static GameObject detailLayout1;
	/// <summary>
	/// Detail views opened from clicks in the main room; each one's children get their own
	/// GO_detailN map.
	/// </summary>
	public static GameObject detailLayout2;
	public static GameObject detailLayout3;
	public static GameObject detailLayout4;
	public static GameObject detailLayout5;
	//Detail名

	//オブジェクト名
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
	/// <summary>
	/// Maps are keyed by child object name; indexing a name that was not found throws, so every key
	/// used below must exist in its layout.
	/// </summary>
	public static Dictionary<string, GameObject> GO_detail1 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail2 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail3 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail4 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail5 = new Dictionary<string, GameObject>();
	//オブジェクト名

	/*
		壁のパネルクエストで使用
		壁のパネルの数字
	*/
	public static int[] wallPanel = new int[5];

	public static void Initialize(){
		//Detail名
		detailLayout1 = Control.subLayouts["Room2Detail1"];
		// Control.subLayouts must already hold these five detail layouts and "Room2", or these
		// lookups throw.
		detailLayout2 = Control.subLayouts["Room2Detail2"];
		detailLayout3 = Control.subLayouts["Room2Detail3"];
		detailLayout4 = Control.subLayouts["Room2Detail4"];
		detailLayout5 = Control.subLayouts["Room2Detail5"];
		//Detail名

		GO = GameObjectUtils.FindAllChildrenGameObject(Control.subLayouts["Room2"]);
		// These maps replace the empty dictionaries created at declaration, so lookups made before
		// Initialize would fail.
		GO_detail1 = GameObjectUtils.FindAllChildrenGameObject(detailLayout1);
		GO_detail2 = GameObjectUtils.FindAllChildrenGameObject(detailLayout2);
		GO_detail3 = GameObjectUtils.FindAllChildrenGameObject(detailLayout3);
		GO_detail4 = GameObjectUtils.FindAllChildrenGameObject(detailLayout4);
		GO_detail5 = GameObjectUtils.FindAllChildrenGameObject(detailLayout5);

		//部屋内のクリックイベント
		ClickEvent.SetOnClickEvent(GO["room2_hint_coin"], delegate {
			// The first delegate awards the coin; the second opens TitlePop when the server refuses
			// the add.
			HintPop.UPCoin(HintPop.coinGet, delegate {
				// Runs only on the success path; it marks the coin as taken and refreshes the
				// scene, which hides it.
				HintCoin2Get();
			}, delegate {
				Control.subLayouts["TitlePop"].SetActive(true);
			});
		});
		// The detail3 coin uses the same add-then-award flow, but ChangeImagesByFlag shows it only
		// after the fire book has been used.
		ClickEvent.SetOnClickEvent(GO_detail3["room2detail3_hint_coin"], delegate {
			HintPop.UPCoin(HintPop.coinGet, delegate {
				HintCoin3Get();
			}, delegate {
				Control.subLayouts["TitlePop"].SetActive(true);
			});
		});
		ClickEvent.SetOnClickEvent(GO["room2_vase_left"], delegate {
			OnClick_ClubUse_VaseLeft();
		});
		ClickEvent.SetOnClickEvent(GO["room2_vase_right"], delegate {
			OnClick_ClubUse_VaseRight();
		});
		ClickEvent.SetOnClickEvent(GO["room2_club_ball"], delegate {
			OnClick_BallRedGet();
		});
		// Opening a detail view takes three steps: switch the arrows to detail mode, start an
		// event with a bare "text" command, then activate the layout.
		ClickEvent.SetOnClickEvent(GO["room2_floor_door"], delegate {
			GameScript.SetDetailModeArrow();
			GameScript.StartEventMode(new[]{"text"});
			detailLayout1.SetActive(true);
		});
		//Detail1
		ClickEvent.SetOnClickEvent(GO_detail1["room2detail1_door_close"], delegate {
			OnClickDetail_FloorDoorOpen();
		});
		ClickEvent.SetOnClickEvent(GO_detail1["room2detail1_statue"], delegate {
			OnClickDetail_StatueGet();
		});
		// Both window variants open the same detail view, and only one of them is visible at a
		// time, chosen by item13Use. Here i is read outside the delegate to build the key, so no
		// copy is needed.
		for(int i = 1; i <= 2; ++i){
			ClickEvent.SetOnClickEvent(GO["room2_window" + i], delegate {
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode(new[]{"text"});
				detailLayout2.SetActive(true);
			});
		}
		//Detail2
		ClickEvent.SetOnClickEvent(GO_detail2["room2detail2_cloth"], delegate {
			OnClickDetail_ClothGet();
		});
		ClickEvent.SetOnClickEvent(GO_detail2["room2detail2_fence"], delegate {
			OnClickDetail_WallMemoUse();
		});
		// The three ice-vase stages all open detail3, and ChangeImagesByFlag keeps only one stage
		// visible.
		for(int i = 1; i <= 3; ++i){
			ClickEvent.SetOnClickEvent(GO["room2_vase_ice" + i], delegate {
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode(new[]{"text"});
				detailLayout3.SetActive(true);
			});
		}
		//Detail3
		ClickEvent.SetOnClickEvent(GO_detail3["room2detail3_vase"], delegate {
			OnClickDetail_BookFireUse();
		});
		ClickEvent.SetOnClickEvent(GO_detail3["room2detail3_feather"], delegate {
			OnClickDetail_FeatherGet();
		});
		//Detail4
		ClickEvent.SetOnClickEvent(GO["room2_panel_quest"], delegate {
			GameScript.SetDetailModeArrow();
			GameScript.StartEventMode(new[]{"text うーん、私じゃわかんない…@ sakura_komari"});
			detailLayout4.SetActive(true);
		});
		for(int i = 1; i <= 4; ++i){
			// A C# for-loop variable is one variable shared by every closure, so without the copy
			// each delegate would read i after the loop ends, which is 5. wallPanel[5] is past the
			// end of the 5-element array and would throw. With the copy, panel3's delegate keeps
			// 3.
			int i_copy = i; //i_copyを作らないとなぜかバグる
			ClickEvent.SetOnClickEvent(GO_detail4["panel" + i_copy], delegate {
				R2_WallPanelClickPanel(i_copy);
			});
		}
		// Either hole stage opens detail5, whether or not the fire book has been taken.
		for(int i = 1; i <= 2; ++i){
			ClickEvent.SetOnClickEvent(GO["room2_panel_quest_hole" + i], delegate {
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode(new[]{"text"});
				detailLayout5.SetActive(true);
			});
		}
		// answer_after is visible only once the panel puzzle is cleared; clicking it replaces
		// detail4 with detail5.
		ClickEvent.SetOnClickEvent(GO_detail4["answer_after"], delegate {
			GameScript.SetDetailModeArrow();
			GameScript.StartEventMode(new[]{"text"});
			detailLayout4.SetActive(false);
			detailLayout5.SetActive(true);
		});
		//Detail5
		ClickEvent.SetOnClickEvent(GO_detail5["room2detail5_book_fire"], delegate {
			OnClickDetail_BookFireGet();
		});

		//無効の穴
		ClickEvent.SetOnClickEvent(GO_detail1["room2detail1_hole"], delegate {
			// Before item3Get the click does nothing; afterwards it only shows a message.
			if(Globals.flags["item3Get"])GameScript.StartEventMode(new[]{"text 何も無いみたいです@ charlotte_hohoemi"});
		});
		ClickEvent.SetOnClickEvent(GO_detail5["room2detail5_hole"], delegate {
			if(Globals.flags["item7Get"])GameScript.StartEventMode(new[]{"text 何も無いみたいです@ charlotte_hohoemi"});
		});
	}

	//部屋に入ったすぐに
	public static void OnChangeRoom(){
		//部屋を初期化
		detailLayout1.SetActive(false);
		// All detail views are closed so that entering the room always starts on the main view.
		detailLayout2.SetActive(false);
		detailLayout3.SetActive(false);
		detailLayout4.SetActive(false);
		detailLayout5.SetActive(false);
		// Resets the digits before the scene refresh. After a clear the puzzle keeps showing the
		// solution instead of zeros.
		R2_WallPanelResetPanel();
		GameScript.SetRoomModeArrow();

		//変化させる
		ChangeImagesByFlag();
	}

	void Loop(){
	}

	//フラグにより背景を変化させる
	public static void ChangeImagesByFlag(){
		// The item popup is hidden on every refresh. That is why each pickup handler calls this
		// before it activates ItemGet; in the other order the popup would be hidden right away.
		Control.subLayouts["ItemGet"].SetActive(false);
		// The coin has three states: hidden until the left vase is broken, shown until it is
		// collected, then hidden again.
		if(!Globals.flags["item2Use_VaseLeft"]){
			GameScript.ObjectMoveOut(GO["room2_hint_coin"]);
		}else if(!Globals.coins["hintCoin2Get"]){
			GameScript.ObjectMoveIn(GO["room2_hint_coin"]);
		}else{
			GameScript.ObjectMoveOut(GO["room2_hint_coin"]);
		}
		if(!Globals.flags["item6Get"]){
			GameScript.ObjectMoveIn(GO["room2_cloth"]);
		}else{
			GameScript.ObjectMoveOut(GO["room2_cloth"]);
		}
		if(!Globals.flags["item13Use"]){
			GameScript.ObjectMoveIn(GO["room2_window2"]);
			GameScript.ObjectMoveOut(GO["room2_window1"]);
		}else{
			GameScript.ObjectMoveOut(GO["room2_window2"]);
			GameScript.ObjectMoveIn(GO["room2_window1"]);
		}
		// The ice vase has three stages: intact (ice1) until the fire book is used, melted with
		// the feather (ice2) until item8Get, then empty (ice3).
		if(!Globals.flags["item7Use"]){
			GameScript.ObjectMoveIn(GO["room2_vase_ice1"]);
			GameScript.ObjectMoveOut(GO["room2_vase_ice2"]);
			GameScript.ObjectMoveOut(GO["room2_vase_ice3"]);
		}else{
			GameScript.ObjectMoveOut(GO["room2_vase_ice1"]);
			if(!Globals.flags["item8Get"]){
				GameScript.ObjectMoveIn(GO["room2_vase_ice2"]);
				GameScript.ObjectMoveOut(GO["room2_vase_ice3"]);
			}else{
				GameScript.ObjectMoveOut(GO["room2_vase_ice2"]);
				GameScript.ObjectMoveIn(GO["room2_vase_ice3"]);
			}
		}
		if(!Globals.flags["item2Use_VaseLeft"]){
			GameScript.ObjectMoveIn(GO["room2_vase_left"]);
			GameScript.ObjectMoveOut(GO["room2_vase_left_break"]);
		}else{
			GameScript.ObjectMoveOut(GO["room2_vase_left"]);
			GameScript.ObjectMoveIn(GO["room2_vase_left_break"]);
		}
		if(!Globals.flags["item2Use_VaseRight"]){
			GameScript.ObjectMoveIn(GO["room2_vase_right"]);
			GameScript.ObjectMoveOut(GO["room2_vase_right_break"]);
		}else{
			GameScript.ObjectMoveOut(GO["room2_vase_right"]);
			GameScript.ObjectMoveIn(GO["room2_vase_right_break"]);
		}
		// The club sequence has three stages. Nothing shows until clubOut2, the ball shows until
		// item4Get, and then the broken club shows.
		if(!Globals.flags["clubOut2"]){
			GameScript.ObjectMoveOut(GO["room2_club_ball"]);
			GameScript.ObjectMoveOut(GO["room2_club"]);
		}else if(!Globals.flags["item4Get"]){
			GameScript.ObjectMoveIn(GO["room2_club_ball"]);
			GameScript.ObjectMoveOut(GO["room2_club"]);
		}else{
			GameScript.ObjectMoveOut(GO["room2_club_ball"]);
			GameScript.ObjectMoveIn(GO["room2_club"]);
		}
		// Once the puzzle is cleared the panel is replaced by a hole, whose second stage appears
		// after the fire book is taken.
		if(!Globals.flags["R2_WallPanelQuestClear"]){
			GameScript.ObjectMoveIn(GO["room2_panel_quest"]);
			GameScript.ObjectMoveOut(GO["room2_panel_quest_hole1"]);
			GameScript.ObjectMoveOut(GO["room2_panel_quest_hole2"]);
		}else{
			GameScript.ObjectMoveOut(GO["room2_panel_quest"]);
			if(!Globals.flags["item7Get"]){
				GameScript.ObjectMoveIn(GO["room2_panel_quest_hole1"]);
				GameScript.ObjectMoveOut(GO["room2_panel_quest_hole2"]);
			}else{
				GameScript.ObjectMoveOut(GO["room2_panel_quest_hole1"]);
				GameScript.ObjectMoveIn(GO["room2_panel_quest_hole2"]);
			}
		}

		//Detail
		if(!Globals.flags["item7Use"]){
			// The detail3 coin follows the same three-state pattern as the room coin, gated by
			// item7Use instead of the left vase.
			GameScript.ObjectMoveOut(GO_detail3["room2detail3_hint_coin"]);
		}else if(!Globals.coins["hintCoin3Get"]){
			GameScript.ObjectMoveIn(GO_detail3["room2detail3_hint_coin"]);
		}else{
			GameScript.ObjectMoveOut(GO_detail3["room2detail3_hint_coin"]);
		}
		if(!Globals.flags["floorDoorOpen"]){
			GameScript.ObjectMoveIn(GO_detail1["room2detail1_door_close"]);
			GameScript.ObjectMoveOut(GO_detail1["room2detail1_door_open"]);
		}else{
			GameScript.ObjectMoveOut(GO_detail1["room2detail1_door_close"]);
			GameScript.ObjectMoveIn(GO_detail1["room2detail1_door_open"]);
		}
		if(!Globals.flags["item3Get"]){
			GameScript.ObjectMoveIn(GO_detail1["room2detail1_statue"]);
		}else{
			GameScript.ObjectMoveOut(GO_detail1["room2detail1_statue"]);
		}
		if(!Globals.flags["item6Get"]){
			GameScript.ObjectMoveIn(GO_detail2["room2detail2_cloth"]);
		}else{
			GameScript.ObjectMoveOut(GO_detail2["room2detail2_cloth"]);
		}
		if(!Globals.flags["item13Use"]){
			GameScript.ObjectMoveOut(GO_detail2["room2detail2_memo"]);
		}else{
			GameScript.ObjectMoveIn(GO_detail2["room2detail2_memo"]);
		}
		if(!Globals.flags["item7Use"]){
			GameScript.ObjectMoveIn(GO_detail3["room2detail3_vase"]);
			GameScript.ObjectMoveOut(GO_detail3["room2detail3_vase_melt"]);
			GameScript.ObjectMoveOut(GO_detail3["room2detail3_feather"]);
		}else{
			GameScript.ObjectMoveOut(GO_detail3["room2detail3_vase"]);
			GameScript.ObjectMoveIn(GO_detail3["room2detail3_vase_melt"]);
			if(!Globals.flags["item8Get"]){
				GameScript.ObjectMoveIn(GO_detail3["room2detail3_feather"]);
			}else{
				GameScript.ObjectMoveOut(GO_detail3["room2detail3_feather"]);
			}
		}

		// This button, which leads into detail5, exists only after the puzzle is solved.
		if(!Globals.flags["R2_WallPanelQuestClear"]){
			GameScript.ObjectMoveOut(GO_detail4["answer_after"]);
		}else{
			GameScript.ObjectMoveIn(GO_detail4["answer_after"]);
		}

		if(!Globals.flags["item7Get"]){
			GameScript.ObjectMoveIn(GO_detail5["room2detail5_book_fire"]);
		}else{
			GameScript.ObjectMoveOut(GO_detail5["room2detail5_book_fire"]);
		}
	}

	//ヒントコイン2GET
	public static void HintCoin2Get(){
		// Setting the coin flag before the refresh makes ChangeImagesByFlag take its third branch
		// and hide the coin.
		Globals.coins["hintCoin2Get"] = true;
		Globals.count["hintCoin"]++;
		Sound.PlaySE("Sound/Item_get");
		GameScript.StartEventMode(new[]{"textonly ヒントコインを入手しました@"});
		ChangeImagesByFlag();
	}

	//ヒントコイン3GET
	public static void HintCoin3Get(){
		Globals.coins["hintCoin3Get"] = true;
		Globals.count["hintCoin"]++;
		Sound.PlaySE("Sound/Item_get");
		GameScript.StartEventMode(new[]{"textonly ヒントコインを入手しました@"});
		ChangeImagesByFlag();
	}

	//クラブ使用(壷左)
	public static void OnClick_ClubUse_VaseLeft(){
		// The club (item 2) is lost only on its last of three uses. Example: with the right vase
		// and the pillar already done, clicking here removes item 2 and sets clubOut2, which makes
		// room2_club_ball appear. In any order, the vase flag is set before the refresh, so the
		// broken sprite shows.
		if(Globals.selectedItem == 2){
			if(Globals.flags["item2Use_VaseRight"] && Globals.flags["item2Use_Pillar"]){
				GameScript.LostItem(2);
				Globals.flags["clubOut2"] = true;
			}
			Globals.flags["item2Use_VaseLeft"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/stone_break");
			GameScript.StartEventMode(new[]{"text きっもちい～@ sakura_warai"});
		}else{
			GameScript.StartEventMode(new[]{"text これが噂の壷か…!@ charlotte_nigawarai"});
		}
	}

	//クラブ使用(壷右)
	public static void OnClick_ClubUse_VaseRight(){
		// Mirrors the left vase with the roles swapped. Every club use on this vase plays the long
		// scripted event; each entry is a command word followed by its argument.
		if(Globals.selectedItem == 2){
			if(Globals.flags["item2Use_VaseLeft"] && Globals.flags["item2Use_Pillar"]){
				GameScript.LostItem(2);
				Globals.flags["clubOut2"] = true;
			}
			Globals.flags["item2Use_VaseRight"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/stone_break");
			GameScript.StartEventMode(new[]{
				"text 今日も元気に割りますよ♪@ sakura_warai",
				"text 本当にいいのかな～？@ charlotte_nigawarai",
				"se big_door",
				"textonly ガタン！！@",
				"voice s_6",
				"textbig あっっ@ sakura_odoroki",
				"voice c_3",
				"textbig 何の音？？@ charlotte_odoroki",
				"voice s_7",
				"textbig 閉じ込められちゃったみたい！@ sakura_odoroki",
				"voice s_8",
				"textbig 月末になるとわたしがいつも、壺を割りにくるから、警備が強化されたみたい@ sakura_komari",
				"voice s_9",
				"textbig おのれ竜王…どこまでお前は邪悪なんだ！！@ sakura_ikari",
				"voice c_4",
				"textbig 何でだろう、竜王側に全く非を感じないよ@ charlotte_nigawarai"});
		}else{
			GameScript.StartEventMode(new[]{"text これが噂の壷か…!@ charlotte_nigawarai"});
		}
	}

	//[Detail1]床扉を開ける
	public static void OnClickDetail_FloorDoorOpen(){
		// No item is needed; the flag alone swaps the closed door for the open one and exposes the
		// statue.
		Globals.flags["floorDoorOpen"] = true;
		ChangeImagesByFlag();
		Sound.PlaySE("Sound/iron_door");
	}

	//[Detail1]石像入手
	public static void OnClickDetail_StatueGet(){
		// itemAll blocks any pickup when the inventory is full, and the scene stays unchanged.
		// Otherwise the order is: add the item, set its flag, refresh (which hides the statue and
		// clears ItemGet), then set the popup sprite and show it.
		if(!Globals.flags["itemAll"]){
			GameScript.GetItem(3);
			Globals.flags["item3Get"] = true;
			ChangeImagesByFlag();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_3");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/Item_get");
			GameScript.StartEventMode(new[]{
				"text これは悪魔の像ね@ sakura_ikari",
				"changeimagesbyflag()"});
		}else{
			GameScript.StartEventMode(new[]{
				"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"});
		}
	}

	//クラブを使ってボールを取る
	public static void OnClick_BallRedGet(){
		// The ball is clickable only while clubOut2 is set and item4Get is not. Besides the usual
		// pickup steps, this sends an analytics event with label "2".
		if(!Globals.flags["itemAll"]){
			GameScript.GetItem(4);
			Globals.flags["item4Get"] = true;
			ChangeImagesByFlag();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_4");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/Item_get");
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "2");
			GameScript.StartEventMode(new[]{
				"text 折れちゃった…所詮は悪魔族の安物か@ sakura_ikari",
				"text あれっ？中から赤い玉が出てきたよ？@ sakura_odoroki",
				"changeimagesbyflag()"
			});
		}else{
			GameScript.StartEventMode(new[]{
				"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"});
		}
	}

	//[Detail2]布手に入れる
	public static void OnClickDetail_ClothGet(){
		// Same pickup pattern with item 6; its flag hides the cloth in both the room and detail2.
		if(!Globals.flags["itemAll"]){
			GameScript.GetItem(6);
			Globals.flags["item6Get"] = true;
			ChangeImagesByFlag();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_6");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/Item_get");
			GameScript.StartEventMode(new[]{
				"text ただの布かぁ、売れないよ…@ sakura_nigawarai",
				"changeimagesbyflag()"
			});
		}else{
			GameScript.StartEventMode(new[]{
				"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"});
		}
	}

	//[Detail5]火の魔術書手に入れる
	public static void OnClickDetail_BookFireGet(){
		// Taking item 7 turns the room's panel hole to its second stage and removes the book from
		// detail5.
		if(!Globals.flags["itemAll"]){
			GameScript.GetItem(7);
			Globals.flags["item7Get"] = true;
			ChangeImagesByFlag();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_7");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/Item_get");
			GameScript.StartEventMode(new[]{
				"text これは火の魔術書！@ sakura_odoroki",
				"changeimagesbyflag()"
			});
		}else{
			GameScript.StartEventMode(new[]{
				"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"});
		}
	}

	//火の魔術書使用
	public static void OnClickDetail_BookFireUse(){
		// Using item 7 consumes it, and the item7Use flag melts the vase, revealing the feather
		// and the detail3 hint coin. The club only gets a message and changes nothing.
		if(Globals.selectedItem == 7){
			GameScript.LostItem(7);
			Globals.flags["item7Use"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/magic_fire");
			GameScript.StartEventMode(new[]{
				"text 私に任せて！ファイヤー！@ charlotte_ikari",
				"text おおっ！流石です@ sakura_odoroki"
			});
		}else if(Globals.selectedItem == 2){
			GameScript.StartEventMode(new[]{
				"text あれっ？硬すぎて割れないよ@ sakura_komari"
			});
		}else{
			GameScript.StartEventMode(new[]{"text ただの氷の壺じゃなさそうね@ sakura_ikari"});
		}
	}

	//[Detail3]羽ボウキを入手する
	public static void OnClickDetail_FeatherGet(){
		// The feather is shown only after item7Use; taking it moves the room vase to its ice3
		// stage.
		if(!Globals.flags["itemAll"]){
			GameScript.GetItem(8);
			Globals.flags["item8Get"] = true;
			ChangeImagesByFlag();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_8");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/Item_get");
			GameScript.StartEventMode(new[]{
				"text 羽ボウキをゲットです♪@ sakura_warai",
				"changeimagesbyflag()"
			});
		}else{
			GameScript.StartEventMode(new[]{
				"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"});
		}
	}

	//[Detail2]メモ使用
	public static void OnClickDetail_WallMemoUse(){
		// Using item 13 consumes it, swaps window2 for window1 and shows the memo in detail2.
		if(Globals.selectedItem == 13){
			GameScript.LostItem(13);
			Globals.flags["item13Use"] = true;
			ChangeImagesByFlag();
			GameScript.StartEventMode(new[]{
				"text なるほどね！@ charlotte_odoroki"
			});
		}else{
			GameScript.StartEventMode(new[]{"text ここからは出れそうにないな@ charlotte_hohoemi"});
		}
	}

	//パネルをリセットする
	public static void R2_WallPanelResetPanel(){
		// Only indices 1 to 4 of wallPanel are used, and index 0 stays unused. An uncleared puzzle
		// restarts at 0-0-0-0.
		if(!Globals.flags["R2_WallPanelQuestClear"]){
			wallPanel[1] = 0;
			wallPanel[2] = 0;
			wallPanel[3] = 0;
			wallPanel[4] = 0;
			R2_WallPanelSetPanelImage();
		}else{
			// After a clear the solution digits are restored so the panel still shows 2-9-4-6.
			wallPanel[1] = 2;
			wallPanel[2] = 9;
			wallPanel[3] = 4;
			wallPanel[4] = 6;
			R2_WallPanelSetPanelImage();
		}
	}

	//パネルを進める
	public static void R2_WallPanelClickPanel(int wallPanelNumber){
		// Each click adds one to a digit and wraps from 9 to 0 (9 → 10 → 0). Clicks are ignored
		// once the puzzle is cleared, and the check runs after every change.
		if(!Globals.flags["R2_WallPanelQuestClear"]){
			++wallPanel[wallPanelNumber];
			if(wallPanel[wallPanelNumber] > 9){
				wallPanel[wallPanelNumber] = 0;
			}
			R2_WallPanelSetPanelImage();
			R2_WallPanelClearJudge();
		}
	}

	//パネルをセットする
	public static void R2_WallPanelSetPanelImage(){
		for(int i = 1; i <= 4; ++i){
			// The sprite name is built from the digit, e.g. wallPanel[3] = 4 gives
			// "room2detail4_number4".
			ImageUtils.ChangeSprite(GO_detail4["number" + i], "room2detail4_number" + wallPanel[i]);
		}
	}

	//パネルのクリア判定
	public static void R2_WallPanelClearJudge(){
		// Solved only by the exact sequence 2-9-4-6. The flag is set before the refresh so the
		// panel, holes and answer_after update at once; an analytics event with label "5" is sent.
		if((wallPanel[1] == 2) && (wallPanel[2] == 9) && (wallPanel[3] == 4) && (wallPanel[4] == 6)){
			Globals.flags["R2_WallPanelQuestClear"] = true;
			ChangeImagesByFlag();
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "5");
			Sound.PlaySE("Sound/object");
			GameScript.StartEventMode(new[]{"text これぐらいの問題なら任せて♪@ charlotte_warai"});
		}
	}
}
