/*
 * Runs one room of a point-and-click puzzle. Initialize looks up the room's objects and five
 * detail overlays by name and attaches click handlers. Each handler checks the selected item and
 * the shared Globals flags, updates inventory and flags, plays a sound and starts dialogue.
 * ChangeImagesByFlag is the one place that turns those flags into which objects move in or out, so
 * each method here that sets a flag calls it afterwards. OnChangeRoom hides the overlays, resets
 * the four-digit panel puzzle and redraws. Initialize must run before the rest, because they read
 * the dictionaries and layout fields it fills.
 */
using UnityEngine;
using System.Collections.Generic;

using com.dornetro.unityLibraries.LS;

public class Room4 : MonoBehaviour
{
	/// <summary>
	/// Maps each child object's name under the Room4 layout to that object, and is filled by
	/// Initialize. Handlers and ChangeImagesByFlag index it by fixed string keys, so a child whose
	/// name doesn't match throws KeyNotFoundException at lookup.
	/// </summary>
	public static Dictionary<string,GameObject> GO = new Dictionary<string, GameObject>();
	/// <summary>
	/// These are the same kind of name-to-object maps, one for each detail overlay, each paired
	/// with the detailLayout field of the same number.
	/// </summary>
	public static Dictionary<string,GameObject> GO_detail1 = new Dictionary<string, GameObject>();
	public static Dictionary<string,GameObject> GO_detail2 = new Dictionary<string, GameObject>();
	public static Dictionary<string,GameObject> GO_detail3 = new Dictionary<string, GameObject>();
	public static Dictionary<string,GameObject> GO_detail4 = new Dictionary<string, GameObject>();
	public static Dictionary<string,GameObject> GO_detail5 = new Dictionary<string, GameObject>();

	/// <summary>
	/// These are the overlay roots shown over the room when a spot is inspected. Overlay 2 is shown
	/// only by the hunting horn handler, and OnChangeRoom deactivates all five.
	/// </summary>
	public static GameObject detailLayout1;
	public static GameObject detailLayout2;
	public static GameObject detailLayout3;
	public static GameObject detailLayout4;
	public static GameObject detailLayout5;

	/// <summary>
	/// Holds the digits of the four-panel puzzle in slots 1 to 4, matching the panel1..panel4 and
	/// number1..number4 object names. Each digit stays within 0 to 9.
	/// </summary>
	public static int[] Panel = new int[5];

	//Initializeは最初の1回しか実行されない
	public static void Initialize() {
		// Reads the layouts from Control.subLayouts by fixed keys, so they must already be
		// registered there. Every later lookup in this class depends on the dictionaries filled in
		// the lines below.
		detailLayout1 = Control.subLayouts ["Room4Detail1"];
		detailLayout2 = Control.subLayouts ["Room4Detail2"];
		detailLayout3 = Control.subLayouts ["Room4Detail3"];
		detailLayout4 = Control.subLayouts ["Room4Detail4"];
		detailLayout5 = Control.subLayouts ["Room4Detail5"];
		GO = GameObjectUtils.FindAllChildrenGameObject (Control.subLayouts ["Room4"]);
		GO_detail1 = GameObjectUtils.FindAllChildrenGameObject (detailLayout1);
		GO_detail2 = GameObjectUtils.FindAllChildrenGameObject (detailLayout2);
		GO_detail3 = GameObjectUtils.FindAllChildrenGameObject (detailLayout3);
		GO_detail4 = GameObjectUtils.FindAllChildrenGameObject (detailLayout4);
		GO_detail5 = GameObjectUtils.FindAllChildrenGameObject (detailLayout5);

		//==== Room
		ClickEvent.SetOnClickEvent (GO["room4_hint_coin"], () => {
			HintPop.UPCoin (HintPop.coinGet, () => {
				HintCoin5Get();
			}, () => {
				Control.subLayouts["TitlePop"].SetActive(true);
			});
		});
		ClickEvent.SetOnClickEvent (GO["room4_club"], () => {
			OnClick_ClubGet ();
		});
		ClickEvent.SetOnClickEvent (GO["room4_skull11"], () => {
			OnClick_SwordUse_Skull1 ();
		});
		ClickEvent.SetOnClickEvent (GO["room4_skull12"], () => {
			OnClick_SwordUse_Skull2 ();
		});
		ClickEvent.SetOnClickEvent (GO["room4_skull13"], () => {
			OnClick_SwordUse_Skull3 ();
		});
		ClickEvent.SetOnClickEvent (GO["room4_skull14"], () => {
			OnClick_SwordUse_Skull4 ();
		});
		ClickEvent.SetOnClickEvent (GO["room4_key"], () => {
			OnClick_Key1Get ();
		});
		ClickEvent.SetOnClickEvent (GO["room4_wall_memo"], () => {
			OnClick_WallMemoGet ();
		});
		// The loop variable is read only at registration to build the names room4_mirror1 to
		// room4_mirror3, so all three mirror stages share one handler. That handler opens overlay
		// 1 only after either item 5 flag is set; before that, the click only plays a line of
		// dialogue.
		for (int a = 1; a <= 3; a++) {
			ClickEvent.SetOnClickEvent (GO ["room4_mirror" + a], () => {
				if(Globals.flags["item5Use_Right"] || Globals.flags["item5Use_Left"]){
					GameScript.SetDetailModeArrow();
					GameScript.StartEventMode ("text");
					detailLayout1.SetActive(true);
				}else{
					GameScript.StartEventMode ("text 高くて手が届かないよ…@ charlotte_komari");
				}
			});
		}

		//==== Detail1
		ClickEvent.SetOnClickEvent (GO_detail1["room4detail1_dragon_eye_hole"], () => {
			OnClickDetail_BallRedUse ();
		});
		ClickEvent.SetOnClickEvent (GO_detail1["room4detail1_dragon_horn_hole"], () => {
			OnClickDetail_HuntingHornUse ();
		});

		//==== Room2
		for (int a = 1; a <= 4; a++) {
			ClickEvent.SetOnClickEvent (GO ["room4_stand_top" + a], () => {
				GameScript.SetDetailModeArrow ();
				GameScript.StartEventMode ("text");
				detailLayout3.SetActive (true);
			});
		}
		for (int a = 1; a <= 2; a++) {
			ClickEvent.SetOnClickEvent (GO ["room4_stairs_top" + a], () => {
				GameScript.SetDetailModeArrow ();
				GameScript.StartEventMode ("text");
				detailLayout3.SetActive (true);
			});
		}

		//==== Detail3
		ClickEvent.SetOnClickEvent (GO_detail3["room4detail3_ball2_hole"], () => {
			OnClickDetail_BallYellow1Use ();
		});
		ClickEvent.SetOnClickEvent (GO_detail3["room4detail3_ball4_hole"], () => {
			OnClickDetail_BallYellow2Use ();
		});

		// Overlay 4 is opened from the stairs panel, which ChangeImagesByFlag shows only while
		// R4_PanelQuestClear is unset.
		ClickEvent.SetOnClickEvent (GO["room4_stairs_panel"], () => {
			//クエストを表示
			GameScript.SetDetailModeArrow ();
			GameScript.StartEventMode ("text これは…@ sakura_komari");
			detailLayout4.SetActive (true);
		});
		// aCopy is taken so each closure keeps its own index rather than sharing the loop
		// variable, which would hold 5 by the time any click runs.
		for (int a = 1; a <= 4; a++) {
			int aCopy = a;
			ClickEvent.SetOnClickEvent (GO_detail4 ["panel" + aCopy], () => {
				R4_PanelClickPanel (aCopy);
			});
		}

		// The stairs holes open overlay 5 with no flag check of their own; whether they can be
		// clicked depends only on ChangeImagesByFlag.
		for (int a = 1; a <= 2; a++) {
			ClickEvent.SetOnClickEvent (GO["room4_stairs_hole" + a], () => {
				//クエストクリア後の表示
				GameScript.SetDetailModeArrow ();
				GameScript.StartEventMode ("text");
				detailLayout5.SetActive (true);
			});
		}

		// ChangeImagesByFlag moves answer_after in only once R4_PanelQuestClear is set. Clicking
		// it replaces overlay 4 with overlay 5 rather than showing both.
		ClickEvent.SetOnClickEvent (GO_detail4 ["answer_after"], () => {
			GameScript.SetDetailModeArrow ();
			GameScript.StartEventMode ("text");
			//パネルパズルの答えの盤面
			detailLayout4.SetActive (false);
			detailLayout5.SetActive (true);
		});

		//==== Detail5
		ClickEvent.SetOnClickEvent (GO_detail5 ["room4detail5_ball"], () => {
			OnClickDetail_CrystalBallGet ();
		});

		//==== Etc
		ClickEvent.SetOnClickEvent (GO["room4_stand_door"], () => {
			GameScript.StartEventMode ("text どうやって開けるのかな？@ charlotte_komari");
		});


		ClickEvent.SetOnClickEvent (GO["room4_stand"], () => {
			if(Globals.flags["item2Get"]){
				GameScript.StartEventMode ("text 何も無いみたいです@ charlotte_hohoemi");
			}
		});
		ClickEvent.SetOnClickEvent (GO["room4_wall_barrier"], () => {
			GameScript.StartEventMode ("text この結界は、強すぎます@ charlotte_hannnaki");
		});
		// This second handler is registered on the same room4_stand object as the one above;
		// SetOnClickEvent replaces a handler, so this one is the one that runs.
		ClickEvent.SetOnClickEvent (GO["room4_stand"], () => {
			if(Globals.flags["item13Get"]){
				GameScript.StartEventMode ("text 何もありません@ charlotte_hohoemi");
			}
		});
		ClickEvent.SetOnClickEvent (GO_detail1["room4detail1_mirror"], () => {
			GameScript.StartEventMode ("text 鏡ね@ charlotte_hohoemi");
		});
		ClickEvent.SetOnClickEvent (GO_detail1["room4detail1_mirror_string1"], () => {
			GameScript.StartEventMode ("text 何か書いてある@ sakura_hohoemi");
		});
		ClickEvent.SetOnClickEvent (GO_detail1["room4detail1_mirror_string2"], () => {
			GameScript.StartEventMode ("text あれっ？さっきと違う事が書いてある@ sakura_odoroki");
		});
		// The dragon's line depends only on item9Use, which the hunting horn handler sets.
		ClickEvent.SetOnClickEvent (GO_detail1["room4detail1_dragon"], () => {
			if (!Globals.flags["item9Use"]) {
				GameScript.StartEventMode ("text あれっ？このドラゴン…@ charlotte_hohoemi");
			} else {
				GameScript.StartEventMode ("text このドラゴン危ないわね@ charlotte_odoroki");
			}
		});
		// The base gives a line only after an item 5 flag is set, and that line changes once
		// item14Use is set.
		ClickEvent.SetOnClickEvent (GO_detail3["room4detail3_base"], () => {
			if(Globals.flags["item5Use_Right"] || Globals.flags["item5Use_Left"]){
				if (!Globals.flags["item14Use"]) {
					GameScript.StartEventMode ("text 全部揃ったみたいね@ charlotte_hohoemi");
				} else {
					GameScript.StartEventMode ("text あれっ？さっきと変わってる@ charlotte_odoroki");
				}
			}
		});
		// The empty hole gives its line only after the crystal ball has been taken.
		ClickEvent.SetOnClickEvent (GO_detail5["room4detail5_hole"], () => {
			if(Globals.flags["item14Get"]){
				GameScript.StartEventMode ("text 何も無いみたいです@ charlotte_hohoemi");
			}
		});
	}

	/// <summary>
	/// Hides all five overlays so the room is shown without an open detail view. It then resets the
	/// puzzle digits, so an unsolved puzzle restarts at 0000 and a solved one shows 3765. Finally
	/// it switches the arrows to room mode and redraws.
	/// </summary>
	public static void OnChangeRoom() {
		detailLayout1.SetActive (false);
		detailLayout2.SetActive (false);
		detailLayout3.SetActive (false);
		detailLayout4.SetActive (false);
		detailLayout5.SetActive (false);
		R4_PanelResetPanel ();
		GameScript.SetRoomModeArrow ();
		ChangeImagesByFlag ();
	}
	void Loop() {

	}

	/// <summary>
	/// Recomputes every controlled object from Globals flags and coins rather than tracking
	/// changes, so calling it again is harmless. It also deactivates ItemGet, which is why the
	/// pickup methods activate that popup only after calling it.
	/// </summary>
	public static void ChangeImagesByFlag() {
		Control.subLayouts["ItemGet"].SetActive(false);

		//==== 5%ヒントコイン
		if (Globals.flags["item5Use_Right"] || Globals.flags["item5Use_Left"]) {
			if (!Globals.coins ["hintCoin5Get"]) {
				GameScript.ObjectMoveIn (GO ["room4_hint_coin"]);
			} else {
				GameScript.ObjectMoveOut (GO ["room4_hint_coin"]);
			}
		} else {
			GameScript.ObjectMoveOut (GO ["room4_hint_coin"]);
		}
		//==== スカル、鍵
		if (!Globals.flags["item10Use"]) {
			GameScript.ObjectMoveIn (GO ["room4_skull14"]);
			GameScript.ObjectMoveOut (GO ["room4_key"]);
		} else {
			GameScript.ObjectMoveOut (GO ["room4_skull14"]);
			if (!Globals.flags["item11Get"]) {
				GameScript.ObjectMoveIn (GO ["room4_key"]);
			} else {
				GameScript.ObjectMoveOut (GO ["room4_key"]);
			}
		}
		if (!Globals.flags["item12Use_Skull1"]) {
			GameScript.ObjectMoveIn (GO ["room4_skull11"]);
		} else {
			GameScript.ObjectMoveOut (GO ["room4_skull11"]);
		}
		if (!Globals.flags ["item12Use_Skull2"]) {
			GameScript.ObjectMoveIn (GO ["room4_skull12"]);
		} else {
			GameScript.ObjectMoveOut (GO ["room4_skull12"]);
		}
		if (!Globals.flags["item12Use_Skull3"]) {
			GameScript.ObjectMoveIn (GO ["room4_skull13"]);
		} else {
			GameScript.ObjectMoveOut (GO ["room4_skull13"]);
		}
		if (!Globals.flags["barrierOpen"]) {
			GameScript.ObjectMoveIn (GO ["room4_wall_barrier"]);
		} else {
			GameScript.ObjectMoveOut (GO ["room4_wall_barrier"]);
		}
		if (!Globals.flags["item13Get"]) {
			GameScript.ObjectMoveIn (GO ["room4_wall_memo"]);
		} else {
			GameScript.ObjectMoveOut (GO ["room4_wall_memo"]);
		}
		//==== Room1
		if (!Globals.flags["item4Use"]) {
			GameScript.ObjectMoveIn (GO ["room4_mirror1"]);
			GameScript.ObjectMoveOut (GO ["room4_mirror2"]);
			GameScript.ObjectMoveOut (GO ["room4_mirror3"]);
		} else {
			GameScript.ObjectMoveOut (GO ["room4_mirror1"]);
			if (!Globals.flags["item9Use"]) {
				GameScript.ObjectMoveIn (GO ["room4_mirror2"]);
				GameScript.ObjectMoveOut (GO ["room4_mirror3"]);
			} else {
				GameScript.ObjectMoveOut (GO ["room4_mirror2"]);
				GameScript.ObjectMoveIn (GO ["room4_mirror3"]);
			}
		}
		// Once an item 5 flag is set, the stand with its club, tops and door is replaced by the
		// stairs. After that, stairs_top1 disappears once item14Use is set, while stairs_top2
		// stays.
		if (Globals.flags["item5Use_Right"] || Globals.flags["item5Use_Left"]) {
			//==== Room2
			GameScript.ObjectMoveOut (GO ["room4_stand"]);
			GameScript.ObjectMoveOut (GO ["room4_club"]);
			GameScript.ObjectMoveOut (GO ["room4_stand_top1"]);
			GameScript.ObjectMoveOut (GO ["room4_stand_top2"]);
			GameScript.ObjectMoveOut (GO ["room4_stand_top3"]);
			GameScript.ObjectMoveOut (GO ["room4_stand_top4"]);
			GameScript.ObjectMoveOut (GO ["room4_stand_door"]);
			GameScript.ObjectMoveIn (GO ["room4_stairs"]);
			if (!Globals.flags["item14Use"]) {
				GameScript.ObjectMoveIn (GO ["room4_stairs_top1"]);
				GameScript.ObjectMoveIn (GO ["room4_stairs_top2"]);
			} else {
				GameScript.ObjectMoveOut (GO ["room4_stairs_top1"]);
				GameScript.ObjectMoveIn (GO ["room4_stairs_top2"]);
			}
			//==== Room3
			if (!Globals.flags["R4_PanelQuestClear"]) {
				GameScript.ObjectMoveIn (GO ["room4_stairs_panel"]);
				GameScript.ObjectMoveIn (GO ["room4_stairs_hole1"]);
				GameScript.ObjectMoveIn (GO ["room4_stairs_hole2"]);
			} else {
				GameScript.ObjectMoveOut (GO ["room4_stairs_panel"]);
				if (!Globals.flags["item14Get"]) {
					GameScript.ObjectMoveIn (GO ["room4_stairs_hole1"]);
					GameScript.ObjectMoveIn (GO ["room4_stairs_hole2"]);
				} else {
					GameScript.ObjectMoveOut (GO ["room4_stairs_hole1"]);
					GameScript.ObjectMoveIn (GO ["room4_stairs_hole2"]);
				}
			}
		} else {
			//==== Room2
			if (!Globals.flags["item1Use_Right"] && !Globals.flags["item1Use_Left"]) {
				GameScript.ObjectMoveIn (GO ["room4_stand_top1"]);
				GameScript.ObjectMoveOut (GO ["room4_stand_top2"]);
				GameScript.ObjectMoveOut (GO ["room4_stand_top3"]);
				GameScript.ObjectMoveOut (GO ["room4_stand_top4"]);
				GameScript.ObjectMoveIn (GO ["room4_stand_door"]);
			} else if (Globals.flags["item1Use_Right"] && !Globals.flags["item1Use_Left"]){
				GameScript.ObjectMoveOut (GO ["room4_stand_top1"]);
				GameScript.ObjectMoveOut (GO ["room4_stand_door"]);
				if (!Globals.flags["item5Use_Left"]) {
					GameScript.ObjectMoveOut (GO ["room4_stand_top2"]);
					GameScript.ObjectMoveIn (GO ["room4_stand_top3"]);
					GameScript.ObjectMoveOut (GO ["room4_stand_top4"]);
				} else {
					GameScript.ObjectMoveOut (GO ["room4_stand_top2"]);
					GameScript.ObjectMoveOut (GO ["room4_stand_top3"]);
					GameScript.ObjectMoveIn (GO ["room4_stand_top4"]);
				}
			} else if (!Globals.flags["item1Use_Right"] && Globals.flags["item1Use_Left"]){
				GameScript.ObjectMoveOut (GO ["room4_stand_top1"]);
				GameScript.ObjectMoveOut (GO ["room4_stand_door"]);
				if (!Globals.flags["item5Use_Right"]) {
					GameScript.ObjectMoveIn (GO ["room4_stand_top2"]);
					GameScript.ObjectMoveOut (GO ["room4_stand_top3"]);
					GameScript.ObjectMoveOut (GO ["room4_stand_top4"]);
				} else {
					GameScript.ObjectMoveOut (GO ["room4_stand_top2"]);
					GameScript.ObjectMoveOut (GO ["room4_stand_top3"]);
					GameScript.ObjectMoveIn (GO ["room4_stand_top4"]);
				}
			}
			if (!Globals.flags["item2Get"]) {
				GameScript.ObjectMoveIn (GO ["room4_club"]);
			} else {
				GameScript.ObjectMoveOut (GO ["room4_club"]);
			}
			GameScript.ObjectMoveIn (GO ["room4_stand"]);
			GameScript.ObjectMoveOut (GO ["room4_stairs"]);
			GameScript.ObjectMoveOut (GO ["room4_stairs_top1"]);
			GameScript.ObjectMoveOut (GO ["room4_stairs_top2"]);
			//==== Room3
			GameScript.ObjectMoveOut (GO ["room4_stairs_panel"]);
			GameScript.ObjectMoveOut (GO ["room4_stairs_hole1"]);
			GameScript.ObjectMoveOut (GO ["room4_stairs_hole2"]);
		}

		//==== Detail1
		if (!Globals.flags["item4Use"]) {
			GameScript.ObjectMoveIn (GO_detail1["room4detail1_dragon_eye_hole"]);
			GameScript.ObjectMoveOut (GO_detail1["room4detail1_dragon_eye"]);
			GameScript.ObjectMoveOut (GO_detail1["room4detail1_mirror_string1"]);
		} else {
			GameScript.ObjectMoveOut (GO_detail1["room4detail1_dragon_eye_hole"]);
			GameScript.ObjectMoveIn (GO_detail1["room4detail1_dragon_eye"]);
			GameScript.ObjectMoveIn (GO_detail1["room4detail1_mirror_string1"]);
		}
		// This block runs after the item4Use block and moves mirror_string1 out again when
		// item9Use is set. Once item 9 is used only string2 shows, so the two blocks must stay in
		// this order.
		if (!Globals.flags["item9Use"]) {
			GameScript.ObjectMoveIn (GO_detail1["room4detail1_dragon_horn_hole"]);
			GameScript.ObjectMoveOut (GO_detail1["room4detail1_dragon_horn"]);
			GameScript.ObjectMoveOut (GO_detail1["room4detail1_mirror_string2"]);
		} else {
			GameScript.ObjectMoveOut (GO_detail1["room4detail1_dragon_horn_hole"]);
			GameScript.ObjectMoveIn (GO_detail1["room4detail1_dragon_horn"]);
			GameScript.ObjectMoveOut (GO_detail1["room4detail1_mirror_string1"]);
			GameScript.ObjectMoveIn (GO_detail1["room4detail1_mirror_string2"]);
		}

		//==== Detail3
		if (!Globals.flags["item1Use_Right"] && !Globals.flags["item1Use_Left"]) {
			GameScript.ObjectMoveIn (GO_detail3["room4detail3_ball2_hole"]);
			GameScript.ObjectMoveIn (GO_detail3["room4detail3_ball4_hole"]);
		} else if (Globals.flags["item1Use_Right"] && !Globals.flags["item1Use_Left"]) {
			if (!Globals.flags["item5Use_Left"]) {
				GameScript.ObjectMoveOut (GO_detail3["room4detail3_ball2_hole"]);
				GameScript.ObjectMoveIn (GO_detail3["room4detail3_ball4_hole"]);
			} else {
				GameScript.ObjectMoveOut (GO_detail3["room4detail3_ball2_hole"]);
				GameScript.ObjectMoveOut (GO_detail3["room4detail3_ball4_hole"]);
			}
		} else if (!Globals.flags["item1Use_Right"] && Globals.flags["item1Use_Left"]) {
			if (!Globals.flags["item5Use_Right"]) {
				GameScript.ObjectMoveIn (GO_detail3["room4detail3_ball2_hole"]);
				GameScript.ObjectMoveOut (GO_detail3["room4detail3_ball4_hole"]);
			} else {
				GameScript.ObjectMoveOut (GO_detail3["room4detail3_ball2_hole"]);
				GameScript.ObjectMoveOut (GO_detail3["room4detail3_ball4_hole"]);
			}
		}
		// The four placed balls show until item14Use is set.
		if (!Globals.flags["item14Use"]) {
			GameScript.ObjectMoveIn (GO_detail3["room4detail3_ball11"]);
			GameScript.ObjectMoveIn (GO_detail3["room4detail3_ball21"]);
			GameScript.ObjectMoveIn (GO_detail3["room4detail3_ball31"]);
			GameScript.ObjectMoveIn (GO_detail3["room4detail3_ball41"]);
		} else {
			GameScript.ObjectMoveOut (GO_detail3["room4detail3_ball11"]);
			GameScript.ObjectMoveOut (GO_detail3["room4detail3_ball21"]);
			GameScript.ObjectMoveOut (GO_detail3["room4detail3_ball31"]);
			GameScript.ObjectMoveOut (GO_detail3["room4detail3_ball41"]);
		}

		//==== Detail4
		if (!Globals.flags ["R4_PanelQuestClear"]) {
			GameScript.ObjectMoveOut (GO_detail4 ["answer_after"]);
		} else {
			GameScript.ObjectMoveIn (GO_detail4 ["answer_after"]);
		}

		//==== Detail5
		if (!Globals.flags["item14Get"]) {
			GameScript.ObjectMoveIn (GO_detail5["room4detail5_ball"]);
		} else {
			GameScript.ObjectMoveOut (GO_detail5["room4detail5_ball"]);
		}
	}

	/// <summary>
	/// Marks the coin as taken and increments the shared hint coin counter, then redraws so the
	/// coin moves out.
	/// </summary>
	public static void HintCoin5Get() {
		Globals.coins ["hintCoin5Get"] = true;
		Globals.count ["hintCoin"]++;
		Sound.PlaySE ("Sound/Item_get");
		GameScript.StartEventMode ("textonly ヒントコインを入手しました@");
		ChangeImagesByFlag ();
	}

	/// <summary>
	/// Handles ball2_hole. Item 1 fills it and sets item1Use_Right. Item 5 sets item5Use_Right,
	/// which makes ChangeImagesByFlag swap the stand for the stairs. Item 4 and any other selection
	/// only produce dialogue. Item 5 is accepted here without checking the other hole.
	/// </summary>
	public static void OnClickDetail_BallYellow1Use() {
		if (Globals.selectedItem == 1) {
			GameScript.LostItem (1);
			Globals.flags ["item1Use_Right"] = true;
			ChangeImagesByFlag ();
			Sound.PlaySE ("Sound/mono_in");
			GameScript.StartEventMode ("text ここの玉だったんだ@ sakura_warai");
		} else if (Globals.selectedItem == 4) {
			GameScript.StartEventMode ("text 赤い玉は違うみたい@ charlotte_komari");
		} else if (Globals.selectedItem == 5) {
			GameScript.LostItem (5);
			Globals.flags ["item5Use_Right"] = true;
			ChangeImagesByFlag ();
			Sound.PlaySE ("Sound/ground_rumble");
			GameScript.StartEventMode ("text これで揃いました@ sakura_warai", "text 台座が！？@ charlotte_odoroki");
		} else {
			GameScript.StartEventMode ("text この穴何かしら？@ charlotte_komari");
		}
	}

	/// <summary>
	/// Works like OnClickDetail_BallYellow1Use but for ball4_hole, setting the _Left flags instead
	/// of the _Right ones.
	/// </summary>
	public static void OnClickDetail_BallYellow2Use() {
		if (Globals.selectedItem == 1) {
			GameScript.LostItem (1);
			Globals.flags ["item1Use_Left"] = true;
			ChangeImagesByFlag ();
			Sound.PlaySE ("Sound/mono_in");
			GameScript.StartEventMode ("text ここの玉だったんだ@ sakura_warai");
		} else if (Globals.selectedItem == 4) {
			GameScript.StartEventMode ("text 赤い玉は違うみたい@ charlotte_komari");
		} else if (Globals.selectedItem == 5) {
			GameScript.LostItem (5);
			Globals.flags ["item5Use_Left"] = true;
			ChangeImagesByFlag ();
			Sound.PlaySE ("Sound/ground_rumble");
			GameScript.StartEventMode ("text これで揃いました@ sakura_warai", "text 台座が！？@ charlotte_odoroki");
		} else {
			GameScript.StartEventMode ("text この穴何かしら？@ charlotte_komari");
		}
	}

	/// <summary>
	/// Follows the pickup pattern shared with the key, memo and crystal. It refuses when itemAll is
	/// set. Otherwise it adds the item, sets its Get flag, redraws, then shows ItemGet with the
	/// item_get_N sprite. ItemGet must be activated after ChangeImagesByFlag, because that method
	/// deactivates it.
	/// </summary>
	public static void OnClick_ClubGet() {
		if (!Globals.flags ["itemAll"]) {
			GameScript.GetItem (2);
			Globals.flags ["item2Get"] = true;
			ChangeImagesByFlag ();
			ImageUtils.ChangeSprite (Control.subLayouts ["ItemGet"].transform.Find ("item"),"item_get_2");
			Control.subLayouts ["ItemGet"].SetActive (true);
			Sound.PlaySE ("Sound/Item_get");
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "1");
			GameScript.StartEventMode ("text 棍棒ゲットです♪@ sakura_warai", "changeimagesbyflag()");
		} else {
			GameScript.StartEventMode ("textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@");
		}
	}

	/// <summary>
	/// Only item 4 has an effect here; any other selection is ignored without a message. Setting
	/// item4Use swaps the eye hole for the eye and advances the mirror to its second stage.
	/// </summary>
	public static void OnClickDetail_BallRedUse() {
		if (Globals.selectedItem == 4) {
			GameScript.LostItem (4);
			Globals.flags ["item4Use"] = true;
			ChangeImagesByFlag ();
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "4");
			Sound.PlaySE ("Sound/mono_in");
			GameScript.StartEventMode ("text ドラゴンの眼だったんだ@ sakura_warai", "text お～、鏡に何か出てきました！@ sakura_odoroki");
		}
	}

	/// <summary>
	/// Only item 9 has an effect here. It switches from overlay 1 to overlay 2 before redrawing,
	/// using the same SetDetailModeArrow call and bare "text" event that the overlay-opening
	/// handlers use.
	/// </summary>
	public static void OnClickDetail_HuntingHornUse() {
		if (Globals.selectedItem == 9) {
			GameScript.LostItem (9);
			Globals.flags ["item9Use"] = true;
			GameScript.SetDetailModeArrow ();
			GameScript.StartEventMode ("text");
			detailLayout1.SetActive (false);
			detailLayout2.SetActive (true);
			ChangeImagesByFlag ();
			Sound.PlaySE ("Sound/dragon");
			GameScript.StartEventMode ("text ド、ドラゴンが！@ sakura_odoroki", "text ちょっ、ちょっと大丈夫なの！？@ charlotte_odoroki");
		}
	}

	#region 台座の骨
	/// <summary>
	/// Skulls 1 to 3 all need item 12, and all three must be hit. Each handler checks the other two
	/// flags before setting its own, so only the last skull hit consumes item 12 and sets
	/// barrierOpen. For example, if skulls 2, then 3, then 1 are hit, the skull 1 handler sees
	/// item12Use_Skull2 and item12Use_Skull3 already true. Earlier hits leave item 12 in the
	/// inventory.
	/// </summary>
	public static void OnClick_SwordUse_Skull1() {
		if(Globals.selectedItem == 2) {
			GameScript.StartEventMode ("text 棍棒じゃ倒せないよ@ sakura_komari");
		} else if (Globals.selectedItem == 10) {
			GameScript.StartEventMode ("text 何も起こらなかった…@ sakura_nigawarai");
		} else if (Globals.selectedItem == 12) {
			if (Globals.flags ["item12Use_Skull2"] && Globals.flags ["item12Use_Skull3"]) {
				GameScript.LostItem (12);
				Globals.flags ["barrierOpen"] = true;
				Sound.PlaySE ("Sound/flash", 0, 1);
				GameScript.StartEventMode ("text これでラスト！@ charlotte_ikari");
				dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "8");
			} else {
				Sound.PlaySE ("Sound/stone_break", 0, 1);
				GameScript.StartEventMode ("text 浄化せよ！@ charlotte_ikari");
			}
			// This flag is set only after the check above, so the skull just hit is not counted
			// among the other two.
			Globals.flags ["item12Use_Skull1"] = true;
			ChangeImagesByFlag ();
		} else {
			GameScript.StartEventMode ("text ガイコツを何とかすれば…@ charlotte_ikari");
		}
	}
	/// <summary>
	/// Works the same as skull 1, checking skulls 1 and 3 before setting its own flag.
	/// </summary>
	public static void OnClick_SwordUse_Skull2() {
		if(Globals.selectedItem == 2) {
			GameScript.StartEventMode ("text 棍棒じゃ倒せないよ@ sakura_komari");
		} else if (Globals.selectedItem == 10) {
			GameScript.StartEventMode ("text 何も起こらなかった…@ sakura_nigawarai");
		} else if (Globals.selectedItem == 12) {
			if (Globals.flags ["item12Use_Skull1"] && Globals.flags ["item12Use_Skull3"]) {
				GameScript.LostItem (12);
				Globals.flags ["barrierOpen"] = true;
				Sound.PlaySE ("Sound/flash", 0, 1);
				GameScript.StartEventMode ("text これでラスト！@ charlotte_ikari");
				dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "8");
			} else {
				Sound.PlaySE ("Sound/stone_break", 0, 1);
				GameScript.StartEventMode ("text 浄化せよ！@ charlotte_ikari");
			}
			Globals.flags ["item12Use_Skull2"] = true;
			ChangeImagesByFlag ();
		} else {
			GameScript.StartEventMode ("text ガイコツを何とかすれば…@ charlotte_ikari");
		}
	}
	/// <summary>
	/// Works the same as skull 1, checking skulls 1 and 2 before setting its own flag.
	/// </summary>
	public static void OnClick_SwordUse_Skull3() {
		if(Globals.selectedItem == 2) {
			GameScript.StartEventMode ("text 棍棒じゃ倒せないよ@ sakura_komari");
		} else if (Globals.selectedItem == 10) {
			GameScript.StartEventMode ("text 何も起こらなかった…@ sakura_nigawarai");
		} else if (Globals.selectedItem == 12) {
			if (Globals.flags ["item12Use_Skull1"] && Globals.flags ["item12Use_Skull2"]) {
				GameScript.LostItem (12);
				Globals.flags ["barrierOpen"] = true;
				Sound.PlaySE ("Sound/flash", 0, 1);
				GameScript.StartEventMode ("text これでラスト！@ charlotte_ikari");
				dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "8");
			} else {
				Sound.PlaySE ("Sound/stone_break", 0, 1);
				GameScript.StartEventMode ("text 浄化せよ！@ charlotte_ikari");
			}
			Globals.flags ["item12Use_Skull3"] = true;
			ChangeImagesByFlag ();
		} else {
			GameScript.StartEventMode ("text ガイコツを何とかすれば…@ charlotte_ikari");
		}
	}
	/// <summary>
	/// Skull 4 is cleared with item 10 instead of item 12. Setting item10Use moves the skull out
	/// and reveals the key in its place. Item 12 only gets the generic message here.
	/// </summary>
	public static void OnClick_SwordUse_Skull4() {
		if(Globals.selectedItem == 2) {
			GameScript.StartEventMode ("text 棍棒じゃ倒せないよ@ sakura_komari");
		} else if (Globals.selectedItem == 10) {
			GameScript.LostItem (10);
			Globals.flags ["item10Use"] = true;
			ChangeImagesByFlag ();
			Sound.PlaySE ("Sound/sword", SoundMode.SE);
			GameScript.StartEventMode ("text 私に断てぬ物などない！@ sakura_ikari", "text 折れちゃったどうしよう…@ sakura_komari");
		} else {
			GameScript.StartEventMode ("text ガイコツを何とかすれば…@ charlotte_ikari");
		}
	}
	#endregion

	/// <summary>
	/// Follows the same pickup steps as OnClick_ClubGet for item 11. Setting item11Get moves the
	/// key out of the room.
	/// </summary>
	public static void OnClick_Key1Get() {
		if(!Globals.flags["itemAll"]) {
			GameScript.GetItem(11);
			Globals.flags["item11Get"] = true;
			ChangeImagesByFlag ();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"),"item_get_11");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE ("Sound/Item_get");
			GameScript.StartEventMode (
				"text 小さな鍵ですね@ sakura_ikari",
				"changeimagesbyflag()"
			);
		} else {
			GameScript.StartEventMode (
				"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"
			);
		}
	}

	/// <summary>
	/// Follows the same pickup steps for item 13. Setting item13Get moves the wall memo out and
	/// changes the stand's reply.
	/// </summary>
	public static void OnClick_WallMemoGet() {
		if(!Globals.flags["itemAll"]) {
			GameScript.GetItem(13);
			Globals.flags["item13Get"] = true;
			ChangeImagesByFlag ();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"),"item_get_13");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE ("Sound/Item_get");
			GameScript.StartEventMode (
				"text 何かこの絵、変だな@ sakura_nigawarai",
				"changeimagesbyflag()"
			);
		} else {
			GameScript.StartEventMode (
				"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"
			);
		}
	}

	/// <summary>
	/// Follows the same pickup steps for item 14. Setting item14Get hides the ball and stairs hole1
	/// and enables the empty-hole line.
	/// </summary>
	public static void OnClickDetail_CrystalBallGet() {
		if(!Globals.flags["itemAll"]) {
			GameScript.GetItem(14);
			Globals.flags["item14Get"] = true;
			ChangeImagesByFlag ();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"),"item_get_14");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE ("Sound/Item_get");
			GameScript.StartEventMode (
				"text 紫色の水晶球だ♪@ sakura_warai",
				"changeimagesbyflag()"
			);
		} else {
			GameScript.StartEventMode (
				"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"
			);
		}
	}
		
	/// <summary>
	/// Writes the digits directly without calling R4_PanelClearJudge, so restoring a solved puzzle
	/// to 3,7,6,5 does not rerun the clear event.
	/// </summary>
	public static void R4_PanelResetPanel () {
		if (!Globals.flags ["R4_PanelQuestClear"]) {
			Panel [1] = 0;
			Panel [2] = 0;
			Panel [3] = 0;
			Panel [4] = 0;
			R4_PanelSetPanelImage ();
		} else {
			Panel [1] = 3;
			Panel [2] = 7;
			Panel [3] = 6;
			Panel [4] = 5;
			R4_PanelSetPanelImage ();
		}
	}

	/// <summary>
	/// Ignored once the puzzle is solved. Each click advances one digit and wraps 9 back to 0 (9
	/// becomes 10, which resets to 0), then redraws all four digits and checks for the answer.
	/// PanelNumber must be 1 to 4, and Initialize wires only those four.
	/// </summary>
	public static void R4_PanelClickPanel (int PanelNumber) {
		if (!Globals.flags ["R4_PanelQuestClear"]) {
			Panel [PanelNumber]++;
			if (Panel [PanelNumber] > 9) {
				Panel [PanelNumber] = 0;
			}
			R4_PanelSetPanelImage ();
			R4_PanelClearJudge ();
		}
	}

	/// <summary>
	/// The sprite name comes from the digit value: for example, Panel[2] = 7 sets number2 to
	/// room4detail4_number7.
	/// </summary>
	public static void R4_PanelSetPanelImage () {
		for (int a = 1; a <= 4; a++) {
			ImageUtils.ChangeSprite (GO_detail4["number" + a], "room4detail4_number" + Panel[a]);
		}
	}

	/// <summary>
	/// The answer is 3, 7, 6, 5 in panels 1 to 4. A match sets R4_PanelQuestClear, which blocks
	/// further clicks. Through ChangeImagesByFlag, it also hides the stairs panel and shows
	/// answer_after.
	/// </summary>
	public static void R4_PanelClearJudge () {
		if (Panel [1] == 3 && Panel [2] == 7 && Panel [3] == 6 && Panel [4] == 5) {
			Globals.flags ["R4_PanelQuestClear"] = true;
			ChangeImagesByFlag ();
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "9");
			Sound.PlaySE ("Sound/object");
			GameScript.StartEventMode ("text 竜王の城って思ってたのと違うな@ charlotte_nigawarai");
		}
	}
}
