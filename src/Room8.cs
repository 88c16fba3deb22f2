/*
 * Runs the last room of the escape game and its two close-up overlays. Initialize caches every
 * child GameObject by name into three static dictionaries and binds the click handlers. Handlers
 * check the selected item and the flags in Globals, set new flags, and then call
 * ChangeImagesByFlag. That method redraws every toggleable object from the flags alone. The puzzle
 * chain is: clear the poison, unlock the panel with item 27, fit the lever (item 28), enter the
 * wall-button sequence, then open the last door and play the ending. Initialize must run before
 * OnChangeRoom or any redraw, because those methods index the dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.LS;

public class Room8 : MonoBehaviour {

	/// <summary>
	/// Replaced in Initialize by a map from child name to object. Looking up a name that is not
	/// there throws KeyNotFoundException, so every string key in this class must match an object
	/// name in the layout.
	/// </summary>
	public static Dictionary <string, GameObject> GO = new Dictionary<string, GameObject> ();	

	public static GameObject detailLayout1;
	public static GameObject detailLayout2;	
	public static Dictionary <string, GameObject> GO_detail1 = new Dictionary<string, GameObject> ();
	public static Dictionary <string, GameObject> GO_detail2 = new Dictionary<string, GameObject> ();

	/// <summary>
	/// Flags are read when a handler fires, not when it is bound. Binding once is therefore enough,
	/// however the game state changes later.
	/// </summary>
	public static void Initialize(){
		detailLayout1 = Control.subLayouts["Room8Detail1"];
		detailLayout2 = Control.subLayouts["Room8Detail2"];
		GO = GameObjectUtils.FindAllChildrenGameObject(Control.subLayouts["Room8"]);
		GO_detail1 = GameObjectUtils.FindAllChildrenGameObject(detailLayout1);
		GO_detail2 = GameObjectUtils.FindAllChildrenGameObject(detailLayout2);
		// Passes HintPop.UPCoin two callbacks. The first credits the coin through HintCoin10Get.
		// The second activates the TitlePop sub-layout. Which of the two runs is decided inside
		// HintPop.
		ClickEvent.SetOnClickEvent (GO_detail1 ["room8detail1_hint_coin"], delegate() {
			HintPop.UPCoin(HintPop.coinGet, delegate {
				HintCoin10Get ();
			}, delegate {
				Control.subLayouts["TitlePop"].SetActive(true);
			} );
		}, UIButtonMessage.Trigger.OnClick);	
		ClickEvent.SetOnClickEvent (GO ["room8_poison"], delegate() {
			OnClick_HolyWaterUse();
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["room8_box_close"], delegate() {
			OnClick_BoxOpen();
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["room8_panel_close"], delegate() {
			OnClick_KeyUse();
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["room8_door_close"], delegate() {
			OnClick_LastDoorOpen();
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["room8_door_open"], delegate() {
			OnClick_GameClear(); 
		}, UIButtonMessage.Trigger.OnClick);
		// A bare "text" command has no text word, so ScriptEvent.text shows a single space and
		// hides the small portrait. The dialog is blanked while the box close-up opens.
		ClickEvent.SetOnClickEvent(GO["room8_box_open"], delegate() {
			GameScript.SetDetailModeArrow();
			GameScript.StartEventMode(new string[]{"text"});
			detailLayout1.SetActive(true);
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO_detail1["room8detail1_sword"], delegate() {
			OnClickDetail_SwordGet();
		}, UIButtonMessage.Trigger.OnClick);
		// Both open-panel images, before and after the lever is fitted, lead to the same close-up.
		// The handler never reads i, so no per-iteration copy is needed here, unlike the button
		// loop below.
		for(int i=1; i<=2;i++) {
			ClickEvent.SetOnClickEvent (GO["room8_panel_open" + i], delegate() {
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode(new string[]{"text"});
				detailLayout2.SetActive (true);
			}, UIButtonMessage.Trigger.OnClick);
		}
		ClickEvent.SetOnClickEvent (GO_detail2["room8detail2_base_hole"], delegate() {
			OnClickDetail_LeverUse();
		}, UIButtonMessage.Trigger.OnClick);
		for(int i = 1; i <= 4;i++) {
			// Each handler needs its own copy of the button number. A closure over the loop
			// variable itself would see the value left after the loop (5) instead of 1 to 4.
			int i_copy=i;
			ClickEvent.SetOnClickEvent (GO_detail2["button" + i_copy], delegate() {
				// Buttons take input only once the lever is fitted and until the sequence is
				// solved. Without the lever they show a complaint line. After the puzzle is
				// cleared they do nothing.
				if(!Globals.flags["R8_WallQuestClear"] && Globals.flags["item28Use"])
						{
							R8_WallQuestClickButton(i_copy);
						} else if (!Globals.flags["item28Use"])
						{
							GameScript.StartEventMode (new string[]{"text ボタンが反応しないな@ charlotte_komari"});
						}
			}, UIButtonMessage.Trigger.OnClick);
		}
		ClickEvent.SetOnClickEvent (GO["room8_emblem1"], delegate() {
			GameScript.StartEventMode (new string[]{"text ただの飾りね@ charlotte_hohoemi"});
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent (GO_detail1["room8detail1_fan"], delegate() {
			GameScript.StartEventMode (new string[]{"text 変わった扇子ね@ charlotte_hohoemi"});
		}, UIButtonMessage.Trigger.OnClick);
	}

	/// <summary>
	/// Hides both close-ups and clears changeBackground before redrawing, so black_out moves out on
	/// entry. It also discards a partly entered wall sequence unless the puzzle is already cleared.
	/// </summary>
	public static void OnChangeRoom()
	{
		detailLayout1.SetActive(false);
		detailLayout2.SetActive(false);
		Globals.flags["changeBackground"] = false;
		R8_WallQuestSetImage();
		GameScript.SetRoomModeArrow();
		ChangeImagesByFlag();
	}

	void Loop() {
	}

	/// <summary>
	/// Each flag picks which image of a pair is moved in and which is moved out. Calling this again
	/// with the same flags gives the same result. It also deactivates the ItemGet window. The panel
	/// has three states. With item27Use false it shows panel_close. With item27Use true and
	/// item28Use false it shows open1. With both true it shows open2.
	/// </summary>
	public static void ChangeImagesByFlag() {
		Control.subLayouts["ItemGet"].SetActive(false);
		if (Globals.flags["changeBackground"] == false) {
			GameScript.ObjectMoveOut (GO["black_out"]);
		} else {
			GameScript.ObjectMoveIn (GO["black_out"]);
		}
		if (Globals.flags["item24Use"] == false) {
			GameScript.ObjectMoveIn (GO ["room8_poison"]);
		} else {
			GameScript.ObjectMoveOut (GO ["room8_poison"]);
		}
		if (Globals.flags["item28Use"] == false) {
			GameScript.ObjectMoveIn(GO["room8_emblem1"]);
			GameScript.ObjectMoveOut(GO["room8_emblem2"]);
		} else {
			GameScript.ObjectMoveOut(GO["room8_emblem1"]);
            GameScript.ObjectMoveIn(GO["room8_emblem2"]);
        }
		if (Globals.flags["lastDoorOpen"] == false) {
			GameScript.ObjectMoveIn(GO["room8_door_close"]);
			GameScript.ObjectMoveOut(GO["room8_door_open"]);
		} else {
			GameScript.ObjectMoveOut(GO["room8_door_close"]);
            GameScript.ObjectMoveIn(GO["room8_door_open"]);
        }
		if (Globals.flags["boxOpen"] == false) {
			GameScript.ObjectMoveIn(GO["room8_box_close"]);
			GameScript.ObjectMoveOut(GO["room8_box_open"]);
		} else {
			GameScript.ObjectMoveOut(GO["room8_box_close"]);
            GameScript.ObjectMoveIn(GO["room8_box_open"]);
        }
		if (Globals.flags["item27Use"] == false) {
			GameScript.ObjectMoveIn(GO["room8_panel_close"]);
			GameScript.ObjectMoveOut(GO["room8_panel_open1"]);
			GameScript.ObjectMoveOut(GO["room8_panel_open2"]);
		} else {
			GameScript.ObjectMoveOut(GO["room8_panel_close"]);
            if (Globals.flags["item28Use"] == false) {
				GameScript.ObjectMoveIn(GO["room8_panel_open1"]);
				GameScript.ObjectMoveOut(GO["room8_panel_open2"]);
			} else {
				GameScript.ObjectMoveOut(GO["room8_panel_open1"]);
                GameScript.ObjectMoveIn(GO["room8_panel_open2"]);
            }
		}
		if (Globals.coins["hintCoin10Get"] == false) {
			GameScript.ObjectMoveIn (GO_detail1["room8detail1_hint_coin"]);
		} else {
			GameScript.ObjectMoveOut (GO_detail1["room8detail1_hint_coin"]);
		}
		if (Globals.flags["item25Get"] == false) {
			GameScript.ObjectMoveIn (GO_detail1["room8detail1_sword"]);
		} else {
			GameScript.ObjectMoveOut (GO_detail1["room8detail1_sword"]);
		}
		if (Globals.flags["item28Use"] == false) {
			GameScript.ObjectMoveIn (GO_detail2["room8detail2_base_hole"]);
            GameScript.ObjectMoveOut(GO_detail2["room8detail2_lever"]);
        } else {
            GameScript.ObjectMoveOut(GO_detail2["room8detail2_base_hole"]);
            GameScript.ObjectMoveIn(GO_detail2["room8detail2_lever"]);
        }
	}

	/// <summary>
	/// Setting the coin flag makes the redraw at the end move the coin out of the close-up, so it
	/// cannot be collected twice.
	/// </summary>
	public static void HintCoin10Get()
	{
		Globals.coins["hintCoin10Get"] = true;
		Globals.count["hintCoin"]++;
		Sound.PlaySE ("Sound/Item_get", SoundMode.SE, 1f);
		GameScript.StartEventMode (new string[]{"textonly ヒントコインを入手しました@"});
		ChangeImagesByFlag ();
	}

	/// <summary>
	/// With the holy water selected, the item is consumed and the poison image hides. Otherwise,
	/// the first tap plays a longer exchange, and its script sets tapTextEvent through the "flag"
	/// command. Every later tap shows only a one-line hint.
	/// </summary>
	public static void OnClick_HolyWaterUse() {
		if(Globals.selectedItem == SelectingItem.Item.aqua_garden) {
			GameScript.LostItem(SelectingItem.Item.aqua_garden);
			Globals.flags["item24Use"] = true;
			ChangeImagesByFlag();
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "18");
			Sound.PlaySE("Sound/flash", SoundMode.SE, 1f);
			GameScript.StartEventMode(new string[]{
                "text 靴の安全を確保しました！@ sakura_warai",
                "text 靴が汚れるから、進まなかった訳じゃ無いんだけど…@ charlotte_hajirai",
            });
		} else if(Globals.flags["tapTextEvent"] == false) { 
		    GameScript.StartEventMode(new string[]
            {
                "text 毒沼？これじゃあ、先に進めないよ！@ charlotte_odoroki",
                "text そうだよね、やっぱり靴が汚れるのは嫌だよね！@ sakura_ikari",
                "flag tapTextEvent true",
				"changeimagesbyflag()"
            });
		}
		else
		{
			GameScript.StartEventMode (new string[]{"text 毒沼を何とかしないと、進めないわ@ charlotte_komari"});
		}
	}
		
	/// <summary>
	/// Needs no item. The first tap opens the box for good, and a redraw swaps in box_open.
	/// </summary>
	public static void OnClick_BoxOpen() {
		Globals.flags["boxOpen"] = true;
		ChangeImagesByFlag();
		Sound.PlaySE("Sound/key_open", SoundMode.SE, 1f);
	}

	/// <summary>
	/// Gives the sword only when itemAll is false. Otherwise it shows the notice that the item bar
	/// is full, and the sword stays in place.
	/// </summary>
	public static void OnClickDetail_SwordGet() {
		if(Globals.flags["itemAll"] == false) {
			GameScript.GetItem(25);
			Globals.flags["item25Get"] = true;
			ChangeImagesByFlag();
			// This must come after ChangeImagesByFlag, because that call deactivates the ItemGet
			// window. In the other order the window would be hidden straight away.
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_25");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/curse", SoundMode.SE, 1f);
			GameScript.StartEventMode(new string[] {
				"text この剣…呪われています@ sakura_ikari",
				"changeimagesbyflag()"
			});
		} else {
			GameScript.StartEventMode(new string[] {
				"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"
			});
		}
	}

	/// <summary>
	/// Compares the selected item with the number 27 directly. Using it sets item27Use, and the
	/// redraw then replaces the closed panel with an open one.
	/// </summary>
	public static void OnClick_KeyUse() {
		if(Globals.selectedItem == 27) {
			GameScript.LostItem(27);
			Globals.flags["item27Use"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/key_open", SoundMode.SE, 1f);
			GameScript.StartEventMode(new string[] {
				"text スライムから貰った鍵の出番です♪@ sakura_warai"
			});
		} else {
			GameScript.StartEventMode(new string[] {
				"text 鍵がかかってるみたいね@ charlotte_hohoemi"
			});
		}
	}

	/// <summary>
	/// Setting item28Use turns on the wall buttons, swaps emblem1 for emblem2, shows open2 instead
	/// of open1, and puts the lever into the base hole.
	/// </summary>
	public static void OnClickDetail_LeverUse(){
		if(Globals.selectedItem == SelectingItem.Item.lever) {
			GameScript.LostItem(SelectingItem.Item.lever);
			Globals.flags["item28Use"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/mono_in", SoundMode.SE, 1f);
			GameScript.StartEventMode(new string[]{
				"text これで操作できます@ sakura_hohoemi"
			});
		} else {
			GameScript.StartEventMode(new string[]{
				"text レバーがないみたい@ charlotte_komari"
			});
		}
	}

	/// <summary>
	/// The door only opens after the wall-button sequence has been solved. Before that the tap just
	/// plays a line.
	/// </summary>
	public static void OnClick_LastDoorOpen() {
		if(Globals.flags["R8_WallQuestClear"] == false) {
			GameScript.StartEventMode(new string[] {
				"text 鍵穴はないみたい…どうやって開けようかな？@ charlotte_nigawarai"
			});
		} else {
			Globals.flags["lastDoorOpen"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/big_door", SoundMode.SE, 1f);
			GameScript.StartEventMode(new string[]{
				"text ようやく外に出れます♪@ sakura_warai",
				"text 魔王軍の皆さん、お邪魔しました…@ charlotte_nigawarai",
			});
		}
	}

	/// <summary>
	/// Plays the whole ending as one event script. The first two steps set changeBackground and
	/// redraw, which moves black_out in. Each voice command comes before its big-text line. The
	/// last step is the "gameclear" command.
	/// </summary>
	public static void OnClick_GameClear() {
		GameScript.StartEventMode(new string[]{
				"flag changeBackground true",
				"changeimagesbyflag()",
				"voice s_32",
				"textbig 竜王の悪に負けずに脱出できましたね。@ sakura_warai",
				"voice c_25",
		        "textbig 何かこっちが悪い気がしたよ。@ charlotte_nigawarai",
				"voice c_26",
		        "textbig 村の長老が、『竜王の怒りが日増しに増えていく』って言ってたけど@ charlotte_ikari",
				"voice c_27",
		        "textbig この理由が、今日わかった気がする…@ charlotte_nigawarai",
				"voice s_33",
		        "textbig 難しいことは、わたしにはよく分からないけど@ sakura_nigawarai",
				"voice s_34",
		        "textbig 武器庫にあった剣売れば、放課後クレープ食べ放題だよ。@ sakura_warai",
				"voice c_28",
           		"textbig えっ？@ charlotte_odoroki",
				"voice s_35",
		        "textbig 来月も竜王城行く？@ sakura_warai",
				"voice c_29",
				"textbig 行く…@ charlotte_hajirai",
				"voice s_36",
		        "textbig そうこなくっちゃ！@ sakura_warai",
				"voice s_37",
				"textbig 悪い竜王はゆるさない！正義の魔法少女サクラと@ sakura_hohoemi",
				"voice c_30",
		        "textbig シャルロットでした！@ charlotte_hohoemi",
		        "gameclear"
		});
	}

	/// <summary>
	/// Counts the presses stored in the current attempt. Slots 1 to 5 of order hold the pressed
	/// button numbers, and slot 0 is never used.
	/// </summary>
	public static int count_button;
	public static int[] order = new int[6];

	/// <summary>
	/// Resets the wall-button progress unless the puzzle is already cleared. After a clear, the
	/// stored sequence stays unchanged.
	/// </summary>
	public static void R8_WallQuestSetImage() {
		if(!Globals.flags["R8_WallQuestClear"]) {
			for(int i = 1; i <= 5;i++) {
				count_button = 0;
				order[i] = 0;
			}
		}
	}

     /// <summary>
     /// Only a number from 1 to 4 is stored in the next slot, and the judge runs after every call.
     /// </summary>
     public static void R8_WallQuestClickButton(int buttonNumber) {
         for(int i = 1; i <= 4;i++) {
             if(buttonNumber == i) {
                 if(count_button <= 5) {
                     count_button++;
                     order[count_button] = buttonNumber;
                 } else {
                     return;
                 }
             }
         }
         R8_WallQuestClearJudge();
     }
 
     /// <summary>
     /// Checks only the newest slot against the sequence 3, 4, 2, 1, 3. A wrong press resets
     /// everything, and that press is dropped rather than treated as a new start. For example,
     /// pressing 3 then 3 puts 3 in slot 2, which expects 4. The reset clears both presses, so the
     /// player has to press 3 again.
     /// </summary>
     public static void R8_WallQuestClearJudge() {
        if(count_button == 1) {
            if(order[1] != 3) {
                R8_WallQuestSetImage();
            }
         } else if(count_button == 2) {
             if(order[2] != 4) {
                R8_WallQuestSetImage();
            }
         } else if(count_button == 3) {
             if(order[3] != 2) {
                R8_WallQuestSetImage();
            }
         } else if(count_button == 4) {
             if(order[4] != 1) {
                R8_WallQuestSetImage();
            }
         } else if(count_button == 5) {
             if(order[5] != 3) {
                R8_WallQuestSetImage();
            }
         }
         // Because any wrong press resets the slots, this full match can only be true right after
         // the fifth correct press.
         if(order[1] == 3 && order[2] == 4 && order[3] == 2 && order[4] == 1 && order[5] == 3) {
				Globals.flags["R8_WallQuestClear"] = true;
				ChangeImagesByFlag ();
				dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "21");
				Sound.PlaySE("Sound/key_open", SoundMode.SE, 1f);
				GameScript.StartEventMode (new string[]{"text やったね♪@ charlotte_warai"});
         }
     }
}
