/*
 * Runs one room of a point-and-click puzzle scene, with the room's main layout and six detail
 * views. Initialize looks up the room and detail layouts in Control.subLayouts, caches their
 * children by name and attaches click handlers to them. Each handler checks the selected item and
 * Globals.flags, updates flags and then calls ChangeImagesByFlag, which rebuilds which objects are
 * moved in or out from the flags alone. OnChangeRoom closes every detail view, resets the two
 * number-panel puzzles, plays a one-time dialogue and refreshes the room. Initialize must run
 * before anything else here, because every other member reads the cached layouts and dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.LS;

public class Room5 : MonoBehaviour
{
	/// <summary>
	/// Static references to the six detail views, filled by Initialize. They stay null until then,
	/// so OnChangeRoom or any handler that toggles a view would throw if it ran first.
	/// </summary>
	public static GameObject detailLayout1, detailLayout2, detailLayout3, detailLayout4, detailLayout5, detailLayout6;
	/// <summary>
	/// Children of the main room layout, keyed by object name. Initialize replaces this empty
	/// dictionary, so a name missing from the scene makes the indexer throw KeyNotFoundException
	/// during wiring or a refresh.
	/// </summary>
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
	/// <summary>
	/// GO_detail1 to GO_detail6 hold the children of detailLayout1 to detailLayout6 in the same way
	/// and match them by number.
	/// </summary>
	public static Dictionary<string, GameObject> GO_detail1 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail2 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail3 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail4 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail5 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail6 = new Dictionary<string, GameObject>();
	
	public static void Initialize()
	{
		// The layouts are looked up before the child dictionaries are built, because each
		// FindAllChildrenGameObject call below takes one of these fields.
		detailLayout1 = Control.subLayouts["Room5Detail1"];
		detailLayout2 = Control.subLayouts["Room5Detail2"];
		detailLayout3 = Control.subLayouts["Room5Detail3"];
		detailLayout4 = Control.subLayouts["Room5Detail4"];
		detailLayout5 = Control.subLayouts["Room5Detail5"];
		detailLayout6 = Control.subLayouts["Room5Detail6"];
		GO = GameObjectUtils.FindAllChildrenGameObject (Control.subLayouts ["Room5"]);
		GO_detail1 = GameObjectUtils.FindAllChildrenGameObject (detailLayout1);
		GO_detail2 = GameObjectUtils.FindAllChildrenGameObject (detailLayout2);
		GO_detail3 = GameObjectUtils.FindAllChildrenGameObject (detailLayout3);
		GO_detail4 = GameObjectUtils.FindAllChildrenGameObject (detailLayout4);
		GO_detail5 = GameObjectUtils.FindAllChildrenGameObject (detailLayout5);
		GO_detail6 = GameObjectUtils.FindAllChildrenGameObject (detailLayout6);
		
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO_detail1["room5detail1_hint_coin"], ()=>{HintPop.UPCoin(HintPop.coinGet, ()=>{HintCoin6Get();}, ()=>{Control.subLayouts["TitlePop"].SetActive(true);});}, UIButtonMessage.Trigger.OnClick);
		
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO["room5_shield"], ()=>{OnClick_ShieldGet();}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO["room5_floor_door_open"], ()=>{OnClick_MoveUnderFloor();}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO["room5_lever_up"], ()=>{OnClick_LadleUse_Lever();}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO["room5_wall_hole"], ()=>{
			// The wall hole opens detail view 1 only after the lever flag is set. Before that,
			// clicks on it do nothing.
			if(Globals.flags["item23Use_Lever"]){
				// The same three steps open every detail view in this method: set the detail-mode
				// arrow, start an event, then activate the view.
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode("text");
				detailLayout1.SetActive(true);
			}
		}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO_detail1["room5detail1_goddess"], ()=>{OnClickDetail_LadleUse_Goddess();}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO["room5_floor_door_close"], ()=>{
			GameScript.SetDetailModeArrow();
			GameScript.StartEventMode("text");
			detailLayout2.SetActive(true);
		}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO_detail2["room5detail2_door_key_hole_blue"], ()=>{OnClickDetail_KeyBlueUse();}, UIButtonMessage.Trigger.OnClick);
		// Once both keys are used, a click on either keyhole is passed on to
		// OnClickDetail_FloorDoorOpen, so all three targets can open the door.
		ClickEvent.SetOnClickEvent(GO_detail2["room5detail2_door_key_hole_red"], ()=>{OnClickDetail_KeyRedUse();}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO_detail2["room5detail2_door"], ()=>{OnClickDetail_FloorDoorOpen();}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO["room5_circle_panel1"], ()=>{
			GameScript.SetDetailModeArrow();
			// Circle panel 1 opens the five-button puzzle in detail view 3.
			GameScript.StartEventMode(new string[]{"text この形、どっかで見たような？@ sakura_nigawarai"});
			detailLayout3.SetActive(true);
		}, UIButtonMessage.Trigger.OnClick);
		for(int i=1; i<=5; i++){
			// Each lambda captures its own i_copy. If the lambdas captured i, they would all share
			// one variable, which ends at 6 after the loop, one past panel's last index.
			int i_copy = i;
			ClickEvent.SetOnClickEvent(GO_detail3["button"+i_copy], ()=>{R5_PanelClickPanel(i_copy);}, UIButtonMessage.Trigger.OnClick);
		}
		for(int i=2; i<=3; i++){
			// Circle panels 2 and 3 both open detail view 4. The lambdas never read i, so this
			// loop needs no copy.
			ClickEvent.SetOnClickEvent(GO["room5_circle_panel"+i], ()=>{
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode("text");
				detailLayout4.SetActive(true);
			}, UIButtonMessage.Trigger.OnClick);
		}
		// answer_after is only moved in after the five-button puzzle is solved. Clicking it swaps
		// detail view 3 for detail view 4.
		ClickEvent.SetOnClickEvent(GO_detail3["answer_after"], ()=>{
			GameScript.SetDetailModeArrow();
			GameScript.StartEventMode("text");
			detailLayout3.SetActive(false);
			detailLayout4.SetActive(true);
		}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO_detail4["room5detail4_lever"], ()=>{OnClickDetail_LeverGet();}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
		for(int i=1; i<=2; i++){
			// Quest boxes 1 and 2 both open detail view 5. ChangeImagesByFlag moves in at most one
			// of them at a time.
			ClickEvent.SetOnClickEvent(GO["room5_quest_box"+i], ()=>{
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode("text");
				detailLayout5.SetActive(true);
			}, UIButtonMessage.Trigger.OnClick);
		}
		ClickEvent.SetOnClickEvent(GO_detail5["room5detail5_box_panel_hole"], ()=>{OnClickDetail_BlockUse();}, UIButtonMessage.Trigger.OnClick);
		for(int i=1; i<=4; i++){
			// This copy works the same way as the button loop's. Without it every handler would see 5 and
			// index past the end of boxPanel.
			int i_copy = i;
			// Clicks go to the panel1 to panel4 objects, while the digits are drawn on the
			// separate number1 to number4 objects by R5_BoxPanelSetPanelImage.
			ClickEvent.SetOnClickEvent(GO_detail5["panel"+i_copy], ()=>{R5_BoxPanelClickPanel(i_copy);}, UIButtonMessage.Trigger.OnClick);
		}
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO["room5_quest_box3"], ()=>{
			GameScript.SetDetailModeArrow();
			GameScript.StartEventMode("text");
			detailLayout6.SetActive(true);
		}, UIButtonMessage.Trigger.OnClick);
		// The open box only responds after the box-panel puzzle is solved. It then leads to detail
		// view 6, the same view that quest box 3 opens.
		ClickEvent.SetOnClickEvent(GO_detail5["room5detail5_box_open"], ()=>{
			if(Globals.flags["R5_BoxPanelQuestClear"]){
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode("text");
				detailLayout5.SetActive(false);
				detailLayout6.SetActive(true);
			}
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO_detail6["room5detail6_book_water"], ()=>{OnClickDetail_BookWaterGet();}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO["room5_mark_fire"], ()=>{GameScript.StartEventMode("text 炎のマークね@ charlotte_hohoemi");}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO["room5_mark_water"], ()=>{GameScript.StartEventMode("text 水のマークね@ charlotte_hohoemi");}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
		ClickEvent.SetOnClickEvent(GO_detail4["room5detail4_base"], ()=>{if(Globals.flags["item28Get"]){GameScript.StartEventMode("text 何も無いみたいね@ charlotte_hohoemi");}}, UIButtonMessage.Trigger.OnClick);
		//--------------------------------------
	}
	
	public static void OnChangeRoom()
	{
		// Every detail view is closed on entry, so none stays open from an earlier visit.
		detailLayout1.SetActive(false);
		detailLayout2.SetActive(false);
		detailLayout3.SetActive(false);
		detailLayout4.SetActive(false);
		detailLayout5.SetActive(false);
		detailLayout6.SetActive(false);
		
		// An unsolved puzzle loses its partial digits on each room entry, and a solved one shows
		// its answer again. See the two reset methods.
		R5_BoxPanelResetPanel();
		R5_PanelResetPanel();
		
		//ステージギミック明かしイベント
		if(!Globals.flags["storyEvent3"]){
			// Plays only while storyEvent3 is false. The only place this class sets that flag is
			// the script's last entry.
			GameScript.StartEventMode(
				"voice s_12", "textbig 壺割るのって、何かドキドキするね@ sakura_hohoemi",
				"voice s_13", "textbig 日頃のストレスが解消されます♪@ sakura_warai",
				"voice c_8", "textbig 竜王の城で、日頃のストレスを解消してどうするのよ！@ charlotte_ikari",
				"voice s_14", "textbig でも、魔法学校の校則とかすっごく厳しくて@ sakura_hannnaki",
				"voice s_15", "textbig 「世界の平和はお前たちにかかってる」@ sakura_ikari",
				"voice s_16", "textbig って言われても、息が詰まっちゃう@ sakura_hannnaki",
				"voice s_17", "textbig でもね、ここなら全て許されるんだよ。@ sakura_hohoemi",
				"voice s_18", "textbig 壺を割ったら割っぱなし。棚の物を勝手にさわっても、元に戻さなくてもOK！@ sakura_warai",
				"voice s_19", "textbig こんなの、遊園地でも絶対ありえない♪@ sakura_hohoemi",
				"voice s_20", "textbig るんるん気分だよ。@ sakura_warai",
				"voice c_9", "textbig 竜王の怒りというのが、ちょっとだけ分かったかもしれない。@ charlotte_ikari",
				"flag storyEvent3 true"
			);
		}
		
		GameScript.SetRoomModeArrow();
		// The refresh runs last, after the views are closed and the arrow mode is set.
		ChangeImagesByFlag();
	}
	
	void Loop()
	{
		
	}
	
	
	
	/// <summary>
	/// Works only from flags, so calling it again with unchanged flags gives the same layout. This
	/// is why every handler calls it after changing a flag.
	/// </summary>
	public static void ChangeImagesByFlag()
	{
		// Hides the item popup first. Handlers that award an item show the popup only after
		// calling this method, so their own refresh does not hide it again.
		Control.subLayouts["ItemGet"].SetActive(false);
		
		//檻イベント
		if(!Globals.flags["item23Use_Lever"]){
			// While the lever flag is false, the raised lever and the fence are shown. Setting the
			// flag lowers the lever and removes the fence.
			GameScript.ObjectMoveIn(GO["room5_lever_up"]);
			GameScript.ObjectMoveOut(GO["room5_lever_down"]);
			GameScript.ObjectMoveIn(GO["room5_fence"]);
		}else{
			GameScript.ObjectMoveOut(GO["room5_lever_up"]);
			GameScript.ObjectMoveIn(GO["room5_lever_down"]);
			GameScript.ObjectMoveOut(GO["room5_fence"]);
		}
		//床扉イベント
		if(!Globals.flags["R5_floorDoorOpen"]){
			GameScript.ObjectMoveIn(GO["room5_floor_door_close"]);
			GameScript.ObjectMoveOut(GO["room5_floor_door_open"]);
		}else{
			GameScript.ObjectMoveOut(GO["room5_floor_door_close"]);
			GameScript.ObjectMoveIn(GO["room5_floor_door_open"]);
		}
		//Quest_Box2
		if(!Globals.flags["item16Get"]){
			GameScript.ObjectMoveIn(GO["room5_ceiling_down_left"]);
			GameScript.ObjectMoveOut(GO["room5_ceiling_left"]);
			GameScript.ObjectMoveIn(GO["room5_shield"]);
			GameScript.ObjectMoveIn(GO["room5_ceiling_right"]);
			GameScript.ObjectMoveOut(GO["room5_ceiling_down_right"]);
			GameScript.ObjectMoveOut(GO["room5_quest_box1"]);
			GameScript.ObjectMoveOut(GO["room5_quest_box2"]);
			GameScript.ObjectMoveOut(GO["room5_quest_box3"]);
		}else{
			GameScript.ObjectMoveOut(GO["room5_ceiling_down_left"]);
			GameScript.ObjectMoveIn(GO["room5_ceiling_left"]);
			GameScript.ObjectMoveOut(GO["room5_shield"]);
			GameScript.ObjectMoveOut(GO["room5_ceiling_right"]);
			GameScript.ObjectMoveIn(GO["room5_ceiling_down_right"]);
			if(!Globals.flags["item21Use"]){
				// Worked case: item16Get and item21Use are true and R5_BoxPanelQuestClear is
				// false. Box 1 is moved out, box 2 in and box 3 out.
				GameScript.ObjectMoveIn(GO["room5_quest_box1"]);
				GameScript.ObjectMoveOut(GO["room5_quest_box2"]);
				GameScript.ObjectMoveOut(GO["room5_quest_box3"]);
			}else{
				GameScript.ObjectMoveOut(GO["room5_quest_box1"]);
				if(!Globals.flags["R5_BoxPanelQuestClear"]){
					GameScript.ObjectMoveIn(GO["room5_quest_box2"]);
					GameScript.ObjectMoveOut(GO["room5_quest_box3"]);
				}else if(!Globals.flags["item22Get"]){
					GameScript.ObjectMoveOut(GO["room5_quest_box2"]);
					GameScript.ObjectMoveIn(GO["room5_quest_box3"]);
				}else{
					GameScript.ObjectMoveOut(GO["room5_quest_box2"]);
					GameScript.ObjectMoveOut(GO["room5_quest_box3"]);
					GameScript.ObjectMoveIn(GO["room5_ceiling_right"]);
					GameScript.ObjectMoveOut(GO["room5_ceiling_down_right"]);
				}
			}
		}
		//Quest_Box1
		if(!Globals.flags["item26Use"]){
			// The circle panels stay hidden until item26Use is set. After that, panel 1 shows
			// until the five-button puzzle is solved, then panel 2 until the lever is taken, then
			// panel 3.
			GameScript.ObjectMoveOut(GO["room5_circle_panel1"]);
			GameScript.ObjectMoveOut(GO["room5_circle_panel2"]);
			GameScript.ObjectMoveOut(GO["room5_circle_panel3"]);
		}else{
			if(!Globals.flags["R5_PanelQuestClear"]){
				GameScript.ObjectMoveIn(GO["room5_circle_panel1"]);
				GameScript.ObjectMoveOut(GO["room5_circle_panel2"]);
				GameScript.ObjectMoveOut(GO["room5_circle_panel3"]);
			}else{
				GameScript.ObjectMoveOut(GO["room5_circle_panel1"]);
				if(!Globals.flags["item28Get"]){
					GameScript.ObjectMoveIn(GO["room5_circle_panel2"]);
					GameScript.ObjectMoveOut(GO["room5_circle_panel3"]);
				}else{
					GameScript.ObjectMoveOut(GO["room5_circle_panel2"]);
					GameScript.ObjectMoveIn(GO["room5_circle_panel3"]);
				}
			}
		}
		//ヒントコイン6を見つける
		if(!Globals.coins["hintCoin6Get"]){GameScript.ObjectMoveIn(GO_detail1["room5detail1_hint_coin"]);}else{GameScript.ObjectMoveOut(GO_detail1["room5detail1_hint_coin"]);}
		//Quest_Box1クリア
		if(!Globals.flags["R5_PanelQuestClear"]){GameScript.ObjectMoveOut(GO_detail3["answer_after"]);}else{GameScript.ObjectMoveIn(GO_detail3["answer_after"]);}
		//item_lever発見
		if(!Globals.flags["item28Get"]){GameScript.ObjectMoveIn(GO_detail4["room5detail4_lever"]);}else{GameScript.ObjectMoveOut(GO_detail4["room5detail4_lever"]);}
		//Quest_Box2クリア
		if(!Globals.flags["item21Use"]){GameScript.ObjectMoveIn(GO_detail5["room5detail5_box_panel_hole"]);}else{GameScript.ObjectMoveOut(GO_detail5["room5detail5_box_panel_hole"]);}
		// The closed and open box images always switch together, so only one of them is ever
		// shown.
		if(!Globals.flags["R5_BoxPanelQuestClear"]){GameScript.ObjectMoveIn(GO_detail5["room5detail5_box_close"]); GameScript.ObjectMoveOut(GO_detail5["room5detail5_box_open"]);}else{GameScript.ObjectMoveOut(GO_detail5["room5detail5_box_close"]); GameScript.ObjectMoveIn(GO_detail5["room5detail5_box_open"]);}
		//Quest_Box3クリア
		if(!Globals.flags["item22Get"]){GameScript.ObjectMoveIn(GO_detail6["room5detail6_book_water"]);}else{GameScript.ObjectMoveOut(GO_detail6["room5detail6_book_water"]);}
	}
	
	public static void HintCoin6Get()
	{
		// Sets the coin flag and adds one to the hint count. The refresh at the end then moves the
		// coin out of detail view 1.
		Globals.coins["hintCoin6Get"] = true;
		Globals.count["hintCoin"]++;
		Sound.PlaySE("Sound/Item_get", SoundMode.SE, 1.0f);
		GameScript.StartEventMode("textonly ヒントコインを入手しました@");
		ChangeImagesByFlag();
	}
	
	//--------------------------------------
	public static void OnClick_ShieldGet()
	{
		// When itemAll is set, nothing changes apart from the message, so the player can try again
		// after freeing a slot.
		if(!Globals.flags["itemAll"]){
			GameScript.GetItem(SelectingItem.Item.com16_bougyosei_mikiri);
			Globals.flags["item16Get"] = true;
			ChangeImagesByFlag();
			// The popup sprite is set and the popup shown after ChangeImagesByFlag, because that
			// call deactivates ItemGet.
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_16");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/Item_get", SoundMode.SE, 1.0f);
			GameScript.StartEventMode("text 高そうな盾を発見です♪@ sakura_warai", "changeimagesbyflag()");
		}else{
			GameScript.StartEventMode("textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@");
		}
	}
	
	//--------------------------------------
	public static void OnClickDetail_KeyBlueUse()
	{
		// Works only when the blue key is the selected item. The key is removed from the
		// inventory, and the message depends on whether the red key (item19Use) was already used.
		if(Globals.selectedItem == SelectingItem.Item.key_blue){
			GameScript.LostItem(SelectingItem.Item.key_blue);
			Globals.flags["item17Use"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/key_open", SoundMode.SE, 1.0f);
			if(!Globals.flags["item19Use"]){
				GameScript.StartEventMode("text 1つ目の鍵は開いたみたいね@ sakura_hohoemi");
			}else{
				GameScript.StartEventMode("text 鍵なんて掛けなくてもいいのにー@ sakura_ikari");
			}
		}else if(Globals.flags["item17Use"] && Globals.flags["item19Use"]){
			// With no key selected and both keys already used, the click acts as a click on the
			// door.
			OnClickDetail_FloorDoorOpen();
		}else{
			GameScript.StartEventMode("text 鍵がかかってるみたいね@ charlotte_hohoemi");
		}
	}
	
	//--------------------------------------
	public static void OnClickDetail_KeyRedUse()
	{
		// Mirrors OnClickDetail_KeyBlueUse with the roles swapped: here the red key sets item19Use
		// and checks item17Use.
		if(Globals.selectedItem == SelectingItem.Item.key_red){
			GameScript.LostItem(SelectingItem.Item.key_red);
			Globals.flags["item19Use"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/key_open", SoundMode.SE, 1.0f);
			if(!Globals.flags["item17Use"]){
				GameScript.StartEventMode("text 1つ目の鍵は開いたみたいね@ sakura_hohoemi");
			}else{
				GameScript.StartEventMode("text 鍵なんて掛けなくてもいいのにー@ sakura_ikari");
			}
		}else if(Globals.flags["item17Use"] && Globals.flags["item19Use"]){
			OnClickDetail_FloorDoorOpen();
		}else{
			GameScript.StartEventMode("text 鍵がかかってるみたいね@ charlotte_hohoemi");
		}
	}
	
	//--------------------------------------
	public static void OnClickDetail_FloorDoorOpen()
	{
		// The door opens only when both key flags are set. Detail view 2 is closed before the
		// refresh, so the room shows the open floor door.
		if(Globals.flags["item17Use"] && Globals.flags["item19Use"]){
			Globals.flags["R5_floorDoorOpen"] = true;
			detailLayout2.SetActive(false);
			ChangeImagesByFlag();
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "13");
			Sound.PlaySE("Sound/iron_door", SoundMode.SE, 1.0f);
			GameScript.StartEventMode("text よし、開いた♪@ charlotte_warai");
		}else{
			GameScript.StartEventMode("text 鍵がかかってるみたいね@ charlotte_hohoemi");
		}
	}
	
	//--------------------------------------
	public static void OnClick_MoveUnderFloor()
	{
		// Sets the current stage and room, then asks GameScript to activate the matching layout.
		// The refresh that follows still applies this room's flags.
		Globals.nowStage = 3;
		Globals.nowRoom = 7;
		GameScript.SetActiveRoomLayout();
		ChangeImagesByFlag();
	}
	
	//--------------------------------------
	public static void OnClickDetail_BlockUse()
	{
		// Only stone_block4 fits. Using it sets item21Use, which moves the hole out of detail view
		// 5 and brings quest box 2 into the room.
		if(Globals.selectedItem == SelectingItem.Item.stone_block4){
			GameScript.LostItem(SelectingItem.Item.stone_block4);
			Globals.flags["item21Use"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/mono_in", SoundMode.SE, 1.0f);
			GameScript.StartEventMode("text なるほど、ここのパーツだったのね@ sakura_warai");
		}else{
			GameScript.StartEventMode("text この穴何だろう？!@ charlotte_hohoemi");
		}
	}
	
	//--------------------------------------
	public static void OnClickDetail_BookWaterGet()
	{
		// Same inventory check and popup order as OnClick_ShieldGet. Here the flag is item22Get,
		// which removes the book and the third quest box.
		if(!Globals.flags["itemAll"]){
			GameScript.GetItem(SelectingItem.Item.book_water);
			Globals.flags["item22Get"] = true;
			ChangeImagesByFlag();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_22");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/Item_get", SoundMode.SE, 1.0f);
			GameScript.StartEventMode("text 水の魔術書だ！私じゃ使えないけど…@ sakura_warai", "changeimagesbyflag()");
		}else{
			GameScript.StartEventMode("textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@");
		}
	}
	
	//--------------------------------------
	public static void OnClick_LadleUse_Lever()
	{
		// Unlike the goddess handler, this keeps the ladle in the inventory. The flag set here
		// also lowers the lever, removes the fence and opens the wall hole to detail view 1.
		if(Globals.selectedItem == SelectingItem.Item.ladle){
			Globals.flags["item23Use_Lever"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/lever_switch", SoundMode.SE, 1.0f);
			GameScript.StartEventMode("text これで届きます！@ sakura_warai", "text 柵が開いたわ！@ charlotte_odoroki");
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "17");
		}else{
			GameScript.StartEventMode("text 高くて手が届かないよ…@ charlotte_komari");
		}
	}
	
	//--------------------------------------
	public static void OnClickDetail_LadleUse_Goddess()
	{
		// Both branches consume the selected item and set its use flag before the inventory check.
		// LostItem frees a slot and clears itemAll, so the reward always fits.
		if(Globals.selectedItem == SelectingItem.Item.ladle){
			GameScript.LostItem(SelectingItem.Item.ladle);
			Globals.flags["item23Use_Goddess"] = true;
			if(!Globals.flags["itemAll"]){
				GameScript.GetItem(SelectingItem.Item.aqua_garden);
				Globals.flags["item24Get"] = true;
				ChangeImagesByFlag();
				ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_24");
				Control.subLayouts["ItemGet"].SetActive(true);
				Sound.PlaySE("Sound/water_drop", SoundMode.SE, 1.0f);
				GameScript.StartEventMode("text この聖水を使えば…@ sakura_odoroki", "changeimagesbyflag()");
			}else{
				GameScript.StartEventMode("textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@");
			}
		}else if(Globals.selectedItem == SelectingItem.Item.holy_water){
			// Same steps as the ladle branch: holy_water is traded for hunter_sword, and item26Get
			// is set.
			GameScript.LostItem(SelectingItem.Item.holy_water);
			Globals.flags["item25Use"] = true;
			if(!Globals.flags["itemAll"]){
				GameScript.GetItem(SelectingItem.Item.hunter_sword);
				Globals.flags["item26Get"] = true;
				ChangeImagesByFlag();
				ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_26");
				Control.subLayouts["ItemGet"].SetActive(true);
				Sound.PlaySE("Sound/flash", SoundMode.SE, 1.0f);
				GameScript.StartEventMode(
					"text お前の力は、こんなものじゃないはず！@ sakura_ikari",
					"text 凄い！剣が！@ charlotte_odoroki",
					"text 勇者の剣、復活です！@ sakura_ikari",
					"changeimagesbyflag()");
			}else{
				GameScript.StartEventMode("textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@");
			}
		}else{
			// Any other selection, including none, only shows a line of dialogue.
			GameScript.StartEventMode("text 聖なる力を感じるわ@ charlotte_warai");
		}
	}
	
	//--------------------------------------
	public static void OnClickDetail_LeverGet()
	{
		// The lever can be taken only while a slot is free. item28Get hides it in detail view 4
		// and brings circle panel 3 into the room.
		if(!Globals.flags["itemAll"]){
			GameScript.GetItem(SelectingItem.Item.lever);
			Globals.flags["item28Get"] = true;
			ChangeImagesByFlag();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_28");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/Item_get", SoundMode.SE, 1.0f);
			GameScript.StartEventMode("text 何かのレバー発見♪@ sakura_hohoemi", "changeimagesbyflag()");
		}else{
			GameScript.StartEventMode("textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@");
		}
	}
	
	//--------------------------------------
	//Quest_Box2(判子掲示板)(右下の棚)
	public static int[] boxPanel = new int[5];
	//--------------------------------------
	public static void R5_BoxPanelResetPanel(){
		// Uses indices 1 to 4, and index 0 is never read. An unsolved puzzle is cleared to zeros.
		// A solved one is set to 1, 5, 2, 9, the digits R5_BoxPanelClearJudge checks, so the
		// display matches the solved state.
		if(!Globals.flags["R5_BoxPanelQuestClear"]){
			boxPanel[1] = 0;
			boxPanel[2] = 0;
			boxPanel[3] = 0;
			boxPanel[4] = 0;
			R5_BoxPanelSetPanelImage();
		}else{
			boxPanel[1] = 1;
			boxPanel[2] = 5;
			boxPanel[3] = 2;
			boxPanel[4] = 9;
			R5_BoxPanelSetPanelImage();
		}
	}
	//--------------------------------------
	public static void R5_BoxPanelClickPanel(int boxPanelNumber){
		// Clicks are ignored once the puzzle is solved, which keeps the answer fixed. The index
		// must be 1 to 4.
		if(!Globals.flags["R5_BoxPanelQuestClear"]){
			boxPanel[boxPanelNumber]++;
			// Each digit cycles from 0 to 9. Worked: a digit at 9 becomes 10 and wraps to 0.
			if(boxPanel[boxPanelNumber] > 9){
				boxPanel[boxPanelNumber] = 0;
			}
			R5_BoxPanelSetPanelImage();
			R5_BoxPanelClearJudge();
		}
	}
	//--------------------------------------
	public static void R5_BoxPanelSetPanelImage(){
		for(int i=1; i<=4; i++){
			// The digit is appended to the sprite name. For example, boxPanel[3] = 7 gives
			// "room5detail5_number7".
			ImageUtils.ChangeSprite(GO_detail5["number"+i], "room5detail5_number"+boxPanel[i]);
		}
	}
	//--------------------------------------
	//1, 5, 2, 9
	//--------------------------------------
	public static void R5_BoxPanelClearJudge(){
		// Checked after every click. Setting the flag makes later clicks return early, so the
		// reward runs only once.
		if(boxPanel[1] == 1 && boxPanel[2] == 5 && boxPanel[3] == 2 && boxPanel[4] == 9){
			//クリア
			Globals.flags["R5_BoxPanelQuestClear"] = true;
			ChangeImagesByFlag();
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "16");
			Sound.PlaySE("Sound/key_open", SoundMode.SE, 1.0f);
			GameScript.StartEventMode("text これだけ荒らしてると、どっちが悪者か判らないわね…@ charlotte_nigawarai");
		}
	}
	
	//--------------------------------------
	//Quest_Box1(丸印掲示板)(中央)
	public static int[] panel = new int[]{0, 1, 1, 1, 1, 1}; //1, 2, 3
	//--------------------------------------
	public static void R5_PanelResetPanel(){
		// Each position holds 1 to 3, and index 0 is never used. An unsolved puzzle returns to all
		// 1s. A solved one is set to 2, 2, 3, 2, 3, the pattern R5_PanelClearJudge checks.
		if(!Globals.flags["R5_PanelQuestClear"]){
			panel[1] = 1;
			panel[2] = 1;
			panel[3] = 1;
			panel[4] = 1;
			panel[5] = 1;
			R5_PanelSetPanelImage();
		}else{
			panel[1] = 2;
			panel[2] = 2;
			panel[3] = 3;
			panel[4] = 2;
			panel[5] = 3;
			R5_PanelSetPanelImage();
		}
	}
	//--------------------------------------
	public static void R5_PanelClickPanel(int panelNumber){
		if(!Globals.flags["R5_PanelQuestClear"]){
			panel[panelNumber]++;
			// Each position cycles through 1, 2, 3. Worked: a value of 3 becomes 4 and wraps to 1.
			if(panel[panelNumber] > 3){
				panel[panelNumber] = 1;
			}
			R5_PanelSetPanelImage();
			R5_PanelClearJudge();
		}
	}
	//--------------------------------------
	public static void R5_PanelSetPanelImage(){
		// The name joins the button number and its state. For example, panel[3] = 2 gives
		// "room5detail3_button32".
		ImageUtils.ChangeSprite(GO_detail3["button1"], "room5detail3_button1"+panel[1]);
		ImageUtils.ChangeSprite(GO_detail3["button2"], "room5detail3_button2"+panel[2]);
		ImageUtils.ChangeSprite(GO_detail3["button3"], "room5detail3_button3"+panel[3]);
		ImageUtils.ChangeSprite(GO_detail3["button4"], "room5detail3_button4"+panel[4]);
		ImageUtils.ChangeSprite(GO_detail3["button5"], "room5detail3_button5"+panel[5]);
	}
	//--------------------------------------
	//2, 2, 3, 2, 3
	//--------------------------------------
	public static void R5_PanelClearJudge(){
		// As with the box panel, the flag set on a match makes later clicks return early. The
		// refresh then shows answer_after and switches the circle panels.
		if(panel[1] == 2 && panel[2] == 2 && panel[3] == 3 && panel[4] == 2 && panel[5] == 3){
			//クリア
			Globals.flags["R5_PanelQuestClear"] = true;
			ChangeImagesByFlag();
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "20");
			Sound.PlaySE("Sound/heavy_door", SoundMode.SE, 1.0f);
			GameScript.StartEventMode("text 正解です♪@ charlotte_warai");
		}
	}
}
