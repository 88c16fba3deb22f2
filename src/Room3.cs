/*
 * Drives one room of a point-and-click puzzle game through static state: Initialize looks up the
 * room's main and six detail layouts, collects their child objects into name-keyed dictionaries,
 * and attaches click handlers to them. Each handler checks the selected item or a progress flag in
 * Globals.flags, updates flags, and then calls ChangeImagesByFlag, which redraws every object's
 * visibility from the flags alone. OnChangeRoom hides the detail layouts, resets the panel puzzle
 * and redraws. Initialize must run before OnChangeRoom or any handler, because it is what fills
 * the layout fields and dictionaries they read.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.LS;

/// <summary>
/// Every member the game calls is static, so layouts, dictionaries and puzzle state are shared by
/// the class rather than owned by a component instance, and they keep their values between room
/// visits.
/// </summary>
public class Room3 : MonoBehaviour
{
	//それぞれの詳細画面
	public static GameObject detailLayout1;
	public static GameObject detailLayout2;
	public static GameObject detailLayout3;
	public static GameObject detailLayout4;
	public static GameObject detailLayout5;
	public static GameObject detailLayout6;

	//メインゲームオブジェクト格納先
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
	//詳細ゲームオブジェクト格納先
	public static Dictionary<string, GameObject> GO_detail1 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail2 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail3 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail4 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail5 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail6 = new Dictionary<string, GameObject>();

	//パズルで使用するパネル用配列
	public static int[] panel = new int[] {0, 1, 1, 1, 1};

	//部屋が切り替わる時に呼ばれる
	public static void Initialize()
	{
		//詳細画面のレイアウトの遷移先を辞書型に格納するのん
		detailLayout1 = Control.subLayouts["Room3Detail1"];
		detailLayout2 = Control.subLayouts["Room3Detail2"];
		detailLayout3 = Control.subLayouts["Room3Detail3"];
		detailLayout4 = Control.subLayouts["Room3Detail4"];
		detailLayout5 = Control.subLayouts["Room3Detail5"];
		detailLayout6 = Control.subLayouts["Room3Detail6"];

		//メインゲームオブジェクトを検索して格納するのん
		GO = GameObjectUtils.FindAllChildrenGameObject(Control.subLayouts["Room3"]);
		//詳細ゲームオブジェクトを検索して格納するのん
		GO_detail1 = GameObjectUtils.FindAllChildrenGameObject(detailLayout1);
		GO_detail2 = GameObjectUtils.FindAllChildrenGameObject(detailLayout2);
		GO_detail3 = GameObjectUtils.FindAllChildrenGameObject(detailLayout3);
		GO_detail4 = GameObjectUtils.FindAllChildrenGameObject(detailLayout4);
		GO_detail5 = GameObjectUtils.FindAllChildrenGameObject(detailLayout5);
		GO_detail6 = GameObjectUtils.FindAllChildrenGameObject(detailLayout6);

		//ヒントコインゲット
		ClickEvent.SetOnClickEvent(GO["room3_hint_coin"], ()=>
		{
			HintPop.UPCoin(HintPop.coinGet, ()=>
			{
				HintCoin4Get();
			},
			()=>
			{
				Control.subLayouts["TitlePop"].SetActive(true);
			});
		}, UIButtonMessage.Trigger.OnClick);

		//柱クリック
		ClickEvent.SetOnClickEvent(GO["room3_pillar1"], ()=>
		{
			OnClick_ClubUse_Pillar();
		}, UIButtonMessage.Trigger.OnClick);

		//ボールゲット
		ClickEvent.SetOnClickEvent(GO["room3_club_ball"], ()=>
		{
			Room2.OnClick_BallRedGet();
		}, UIButtonMessage.Trigger.OnClick);

		//剣ゲット
		ClickEvent.SetOnClickEvent(GO["room3_sword"], ()=>
		{
			OnClick_SwordGet();
		}, UIButtonMessage.Trigger.OnClick);

		//パズル詳細表示
		for (int i = 1; i <= 5; ++i)
		{
			ClickEvent.SetOnClickEvent(GO["room3_panel_quest" + i], ()=>
			{
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode(new string[] {"text"});
				detailLayout1.SetActive(true);
			}, UIButtonMessage.Trigger.OnClick);

		}

		// Until item4Use is set this saucer hands off to OnClickDetail_StatueUse, which checks for
		// item 3; after item4Use it opens detail layout 3 instead.
		ClickEvent.SetOnClickEvent(GO_detail1["room3detail1_saucer_right"], ()=>
		{
			if (!Globals.flags["item4Use"])
			{
				OnClickDetail_StatueUse();
			}
			else
			{
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode(new string[] {"text"});
				detailLayout1.SetActive(false);
				detailLayout3.SetActive(true);
			}
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO_detail3["room3detail3_saucer"], ()=>
		{
			OnClickDetail_ClothRight();
		}, UIButtonMessage.Trigger.OnClick);
		// Before item4Use this handler does nothing at all.
		ClickEvent.SetOnClickEvent(GO_detail1["room3detail1_saucer_left"], ()=>
		{
			if (Globals.flags["item4Use"])
			{
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode(new string[] {"text"});
				detailLayout1.SetActive(false);
				detailLayout2.SetActive(true);
			}
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO_detail2["room3detail2_saucer"], ()=>
		{
			OnClickDetail_ClothLeft();
		}, UIButtonMessage.Trigger.OnClick);
		// While item3Use is unset the base only shows a dialogue line; afterwards it opens the
		// panel puzzle in detail layout 4.
		ClickEvent.SetOnClickEvent(GO_detail1["room3detail1_base"], ()=>
		{
			if (Globals.flags["item3Use"])
			{
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode(new string[] {"text"});
				detailLayout1.SetActive(false);
				detailLayout4.SetActive(true);
			}
			else
			{
				GameScript.StartEventMode(new string[] {"text どうやって開けるのかな？@ sakura_komari"});
			}
		}, UIButtonMessage.Trigger.OnClick);

		//パズル、パネル押した時
		for (int i = 1; i <= 4; ++i)
		{
			// Each handler needs its own copy of the loop counter. A lambda that captured i
			// directly would see its final value, 5, and index past the end of panel.
			int i_copy = i;
			ClickEvent.SetOnClickEvent(GO_detail4["panel" + i_copy], ()=>
			{
				R3_PanelClickPanel(i_copy);
			}, UIButtonMessage.Trigger.OnClick);
		}

		// Judging is skipped once the puzzle is cleared, so pressing OK again cannot re-send the
		// clear event or reset the panels.
		ClickEvent.SetOnClickEvent(GO_detail4["room3detail4_button_ok"], ()=>
		{
			if (!Globals.flags["R3_PanelQuestClear"])
			{
				R3_PanelClearJudge();
			}
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(GO_detail1["room3detail1_hole"], ()=>
		{
			GameScript.SetDetailModeArrow();
			GameScript.StartEventMode(new string[] {"text"});
			detailLayout1.SetActive(false);
			detailLayout5.SetActive(true);
		}, UIButtonMessage.Trigger.OnClick);

		// Only reachable after the clear, since ChangeImagesByFlag moves answer_after in only when
		// R3_PanelQuestClear is set.
		ClickEvent.SetOnClickEvent(GO_detail4["answer_after"], ()=>
		{
			GameScript.SetDetailModeArrow();
			GameScript.StartEventMode(new string[] {"text"});
			detailLayout4.SetActive(false);
			detailLayout5.SetActive(true);
		}, UIButtonMessage.Trigger.OnClick);

		ClickEvent.SetOnClickEvent(GO_detail5["room3detail5_ball"], ()=>
		{
			OnClickDetail_BallYellow2Get();
		}, UIButtonMessage.Trigger.OnClick);

		//箱を開ける
		for (int i = 1; i <= 2; ++i)
		{
			ClickEvent.SetOnClickEvent(GO["room3_treasure_box_bottom" + i], ()=>
			{
				GameScript.SetDetailModeArrow();
				GameScript.StartEventMode(new string[] {"text"});
				detailLayout6.SetActive(true);
			}, UIButtonMessage.Trigger.OnClick);
		}

		//鍵付きの箱
		ClickEvent.SetOnClickEvent(GO_detail6["room3detail6_box_close"], ()=>
		{
			OnClickDetail_Key1Use();
		}, UIButtonMessage.Trigger.OnClick);

		//鍵、使用後
		ClickEvent.SetOnClickEvent(GO_detail6["room3detail6_bottle"], ()=>
		{
			OnClickDetail_PowderGet();
		}, UIButtonMessage.Trigger.OnClick);

		//タップした時のメッセージ
		//fj_room3の木箱
		ClickEvent.SetOnClickEvent(GO["room3_wood_box"], ()=>
		{
			GameScript.StartEventMode(new string[] {"text 高くて手が届かないよ…@ charlotte_komari"});
		}, UIButtonMessage.Trigger.OnClick);

		//fj_room3の箱
		ClickEvent.SetOnClickEvent(GO["room3_treasure_box_top"], ()=>
		{
			GameScript.StartEventMode(new string[] {"text 高くて手が届かないよ…@ charlotte_komari"});
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["room3_pillar2"], ()=>
		{
			GameScript.StartEventMode(new string[] {"text 見事に埋まってるわね@ charlotte_nigawarai"});
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO_detail1["room3detail1_statue_left"], ()=>
		{
			GameScript.StartEventMode(new string[] {"text 趣味の悪い像ね@ charlotte_nigawarai"});
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO_detail1["room3detail1_statue_right"], ()=>
		{
			GameScript.StartEventMode(new string[] {"text 趣味の悪い像ね@ charlotte_nigawarai"});
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO_detail2["room3detail2_saucer_number"], ()=>
		{
			GameScript.StartEventMode(new string[] {"text 29？@ charlotte_komari"});
		}, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO_detail3["room3detail3_saucer_number"], ()=>
		{
			GameScript.StartEventMode(new string[] {"text 46？@ charlotte_komari"});
		}, UIButtonMessage.Trigger.OnClick);
		// The open box only speaks once item12Get is set; before that the bottle handler covers
		// the contents.
		ClickEvent.SetOnClickEvent(GO_detail6["room3detail6_box_open"], ()=>
		{
			if (Globals.flags["item12Get"])
			{
				GameScript.StartEventMode(new string[] {"text 何も無いみたいね@ charlotte_hohoemi"});
			}
		}, UIButtonMessage.Trigger.OnClick);
	}

	//部屋に入る度のみ処理
	public static void OnChangeRoom()
	{
		//それぞれの詳細画面を非表示にするのん
		detailLayout1.SetActive(false);
		detailLayout2.SetActive(false);
		detailLayout3.SetActive(false);
		detailLayout4.SetActive(false);
		detailLayout5.SetActive(false);
		detailLayout6.SetActive(false);

		//ギミック初期化(パズル)
		R3_PanelResetPanel();

		//部屋に入ったら右矢印にするのん
		GameScript.SetRoomModeArrow();

		//ゲームオブジェクト表示切り替え
		ChangeImagesByFlag();
	}

	//	毎フレーム処理
	void Loop()
	{
	}

	//画像切り替え
	public static void ChangeImagesByFlag()
	{
		// Any item-get popup is hidden here, so a popup opened just after a call to this method
		// stays up until the next call.
		Control.subLayouts["ItemGet"].SetActive(false);

		//ヒントコインゲットフラグが立っているかのチェック
		if (!Globals.flags["item9Use"])
		{
			GameScript.ObjectMoveOut(GO["room3_hint_coin"]);
		}
		else if (!Globals.coins["hintCoin4Get"])
		{
			GameScript.ObjectMoveIn(GO["room3_hint_coin"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO["room3_hint_coin"]);
		}

		//灰かラック最初かのチェック
		if (!Globals.flags["item9Use"])
		{
			//置いてないとき
			GameScript.ObjectMoveIn(GO["room3_rack"]);
			GameScript.ObjectMoveOut(GO["room3_rack_ash"]);
			GameScript.ObjectMoveIn(GO["room3_treasure_box_top"]);
			GameScript.ObjectMoveIn(GO["room3_wood_box"]);
			GameScript.ObjectMoveOut(GO["room3_sword"]);
			GameScript.ObjectMoveOut(GO["room3_sword_crazing"]);
			GameScript.ObjectMoveOut(GO["room3_treasure_box_bottom1"]);
			GameScript.ObjectMoveOut(GO["room3_treasure_box_bottom2"]);
			GameScript.ObjectMoveOut(GO["room3_treasure_box_bottom_bottle"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO["room3_rack"]);
			GameScript.ObjectMoveIn(GO["room3_rack_ash"]);
			GameScript.ObjectMoveOut(GO["room3_treasure_box_top"]);
			GameScript.ObjectMoveOut(GO["room3_wood_box"]);

			//剣取得済みかのチェック
			if (!Globals.flags["item10Get"])
			{
				GameScript.ObjectMoveIn(GO["room3_sword"]);
				GameScript.ObjectMoveIn(GO["room3_sword_crazing"]);
			}
			else
			{
				GameScript.ObjectMoveOut(GO["room3_sword"]);
				GameScript.ObjectMoveIn(GO["room3_sword_crazing"]);
			}

			//宝箱最初かのチェック
			if (!Globals.flags["item11Use"])
			{
				GameScript.ObjectMoveIn(GO["room3_treasure_box_bottom1"]);
				GameScript.ObjectMoveOut(GO["room3_treasure_box_bottom2"]);
				GameScript.ObjectMoveOut(GO["room3_treasure_box_bottom_bottle"]);
			}
			else
			{
				GameScript.ObjectMoveOut(GO["room3_treasure_box_bottom1"]);
				GameScript.ObjectMoveIn(GO["room3_treasure_box_bottom2"]);

				//粉手に入れたか
				if (!Globals.flags["item12Get"])
				{
					GameScript.ObjectMoveIn(GO["room3_treasure_box_bottom_bottle"]);
				}
				else
				{
					GameScript.ObjectMoveOut(GO["room3_treasure_box_bottom_bottle"]);
				}
			}
		}

		//柱最初かのチェック
		if (!Globals.flags["item2Use_Pillar"])
		{
			GameScript.ObjectMoveIn(GO["room3_pillar1"]);
			GameScript.ObjectMoveOut(GO["room3_pillar2"]);
			GameScript.ObjectMoveOut(GO["room3_pillar_crazing"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO["room3_pillar1"]);
			GameScript.ObjectMoveIn(GO["room3_pillar2"]);
			GameScript.ObjectMoveIn(GO["room3_pillar_crazing"]);
		}

		//黄色ボール3入手後か入手前か
		if (!Globals.flags["clubOut3"])
		{
			GameScript.ObjectMoveOut(GO["room3_club_ball"]);
			GameScript.ObjectMoveOut(GO["room3_club"]);

		}
		else if (!Globals.flags["item4Get"])
		{
			GameScript.ObjectMoveIn(GO["room3_club_ball"]);
			GameScript.ObjectMoveOut(GO["room3_club"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO["room3_club_ball"]);
			GameScript.ObjectMoveIn(GO["room3_club"]);
		}

		//柱、机マークの切り替え
		if (!Globals.flags["item2Use_Pillar"])
		{
			GameScript.ObjectMoveIn(GO["room3_crest"]);
			GameScript.ObjectMoveOut(GO["room3_panel_quest1"]);
			GameScript.ObjectMoveOut(GO["room3_panel_quest2"]);
			GameScript.ObjectMoveOut(GO["room3_panel_quest3"]);
			GameScript.ObjectMoveOut(GO["room3_panel_quest4"]);
			GameScript.ObjectMoveOut(GO["room3_panel_quest5"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO["room3_crest"]);
			if (!Globals.flags["item3Use"])
			{
				GameScript.ObjectMoveIn(GO["room3_panel_quest1"]);
				GameScript.ObjectMoveOut(GO["room3_panel_quest2"]);
				GameScript.ObjectMoveOut(GO["room3_panel_quest3"]);
				GameScript.ObjectMoveOut(GO["room3_panel_quest4"]);
				GameScript.ObjectMoveOut(GO["room3_panel_quest5"]);
			}
			else
			{
				GameScript.ObjectMoveOut(GO["room3_panel_quest1"]);
				//パズルフラグ切り替え
				if (!Globals.flags["R3_PanelQuestClear"])
				{
					GameScript.ObjectMoveIn(GO["room3_panel_quest2"]);
					GameScript.ObjectMoveOut(GO["room3_panel_quest3"]);
					GameScript.ObjectMoveOut(GO["room3_panel_quest4"]);
					GameScript.ObjectMoveOut(GO["room3_panel_quest5"]);
				}
				else
				{
					GameScript.ObjectMoveOut(GO["room3_panel_quest2"]);

					//黄色ボール手に入れる前か後
					if (!Globals.flags["item5Get"])
					{
						GameScript.ObjectMoveIn(GO["room3_panel_quest3"]);
						GameScript.ObjectMoveOut(GO["room3_panel_quest4"]);
						GameScript.ObjectMoveOut(GO["room3_panel_quest5"]);
					}
					else
					{
						GameScript.ObjectMoveOut(GO["room3_panel_quest3"]);
						if (!Globals.flags["item4Use"])
						{
							GameScript.ObjectMoveIn(GO["room3_panel_quest4"]);
							GameScript.ObjectMoveOut(GO["room3_panel_quest5"]);
						}
						else
						{
							GameScript.ObjectMoveOut(GO["room3_panel_quest4"]);
							GameScript.ObjectMoveIn(GO["room3_panel_quest5"]);
						}
					}
				}
			}
		}

		//置物
		if (!Globals.flags["item3Use"])
		{
			GameScript.ObjectMoveIn(GO_detail1["room3detail1_statue_left"]);
			GameScript.ObjectMoveOut(GO_detail1["room3detail1_statue_right"]);
		}
		else
		{
			if (!Globals.flags["item4Use"])
			{
				GameScript.ObjectMoveIn(GO_detail1["room3detail1_statue_left"]);
				GameScript.ObjectMoveIn(GO_detail1["room3detail1_statue_right"]);
			}
			else
			{
				GameScript.ObjectMoveOut(GO_detail1["room3detail1_statue_left"]);
				GameScript.ObjectMoveOut(GO_detail1["room3detail1_statue_right"]);
			}

		}

		//かんぬかないか
		if (!Globals.flags["R3_PanelQuestClear"])
		{
			GameScript.ObjectMoveIn(GO_detail1["room3detail1_base"]);
			GameScript.ObjectMoveOut(GO_detail1["room3detail1_ball"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO_detail1["room3detail1_base"]);
			if (!Globals.flags["item5Get"])
			{
				GameScript.ObjectMoveIn(GO_detail1["room3detail1_ball"]);
			}
			else
			{
				GameScript.ObjectMoveOut(GO_detail1["room3detail1_ball"]);
			}

		}
		//受け皿右か
		if (!Globals.flags["item6Use_Right"])
		{
			GameScript.ObjectMoveIn(GO_detail3["room3detail3_saucer"]);
			GameScript.ObjectMoveOut(GO_detail3["room3detail3_saucer_number"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO_detail3["room3detail3_saucer"]);
			GameScript.ObjectMoveIn(GO_detail3["room3detail3_saucer_number"]);
		}

		//受け皿左か
		if (!Globals.flags["item6Use_Left"])
		{
			GameScript.ObjectMoveIn(GO_detail2["room3detail2_saucer"]);
			GameScript.ObjectMoveOut(GO_detail2["room3detail2_saucer_number"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO_detail2["room3detail2_saucer"]);
			GameScript.ObjectMoveIn(GO_detail2["room3detail2_saucer_number"]);
		}

		//正解切り替え
		if (!Globals.flags["R3_PanelQuestClear"])
		{
			GameScript.ObjectMoveOut(GO_detail4["answer_after"]);
		}
		else
		{
			GameScript.ObjectMoveIn(GO_detail4["answer_after"]);
		}

		//入手済み黄色ボール4
		if (!Globals.flags["item5Get"])
		{
			GameScript.ObjectMoveIn(GO_detail5["room3detail5_ball"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO_detail5["room3detail5_ball"]);
		}

		//木箱、鍵開けて使用後か否か
		if (!Globals.flags["item11Use"])
		{
			GameScript.ObjectMoveIn(GO_detail6["room3detail6_box_close"]);
			GameScript.ObjectMoveOut(GO_detail6["room3detail6_box_open"]);
			GameScript.ObjectMoveOut(GO_detail6["room3detail6_bottle"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO_detail6["room3detail6_box_close"]);
			GameScript.ObjectMoveIn(GO_detail6["room3detail6_box_open"]);
			if (!Globals.flags["item12Get"])
			{
				GameScript.ObjectMoveIn(GO_detail6["room3detail6_bottle"]);
			}
			else
			{
				GameScript.ObjectMoveOut(GO_detail6["room3detail6_bottle"]);
			}
		}
	}

	//ヒントコインゲット
	public static void HintCoin4Get()
	{
		Globals.coins["hintCoin4Get"] = true;
		Globals.count["hintCoin"]++;

		Sound.PlaySE("Sound/Item_get");

		GameScript.StartEventMode(new string[] {"textonly ヒントコインを入手しました@"});
		ChangeImagesByFlag();
	}

	//棍棒で柱を叩く
	public static void OnClick_ClubUse_Pillar()
	{
		if (Globals.selectedItem == 2)
		{
			//花瓶割るの済んでるかのチェック
			if (Globals.flags["item2Use_VaseLeft"] && Globals.flags["item2Use_VaseRight"])
			{
				GameScript.LostItem(2);
				Globals.flags["clubOut3"] = true;
			}

			Globals.flags["item2Use_Pillar"] = true;
			ChangeImagesByFlag();

			Sound.PlaySE("Sound/striking");
			GameScript.StartEventMode(new string[] {"text 日頃のストレスを発散です！@ sakura_ikari"});
		}
		else
		{
			GameScript.StartEventMode(new string[] {"text 変な柱ですね@ charlotte_hohoemi"});
		}
	}

	//像を置く
	public static void OnClickDetail_StatueUse()
	{
		if (Globals.selectedItem == 3)
		{
			GameScript.LostItem(3);
			Globals.flags["item3Use"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/putting");
			GameScript.StartEventMode(new string[] {"text ここの悪魔像ですね@ sakura_warai"});
		}
		else if (!Globals.flags["item3Use"])
		{
			GameScript.StartEventMode(new string[] {"text こっちには像が無いみたい@ charlotte_hohoemi"});
		}
	}

	//黄色ボールゲット
	public static void OnClickDetail_BallYellow2Get()
	{
		//アイテム欄満杯かのチェック
		if (!Globals.flags["itemAll"])
		{
			GameScript.GetItem(5);
			Globals.flags["item5Get"] = true;
			ChangeImagesByFlag();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_5");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/Item_get");
			GameScript.StartEventMode(new string[] {"text また黄色い玉だ@ sakura_nigawarai", "changeimagesbyflag()"});
		}
		else
		{
			GameScript.StartEventMode(new string[] {"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"});
		}
	}

	//右の受け皿を磨く
	public static void OnClickDetail_ClothRight()
	{
		if (Globals.selectedItem == 6)
		{
			//左右両方磨いたらアイテム消費
			if (Globals.flags["item6Use_Left"])
			{
				GameScript.LostItem(6);
			}
			Globals.flags["item6Use_Right"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/polishing");
			GameScript.StartEventMode(new string[] {"text キュキュっとね@ sakura_warai"});
		}
		else
		{
			GameScript.StartEventMode(new string[] {"text 悪魔が居なくなってる！@ charlotte_hohoemi"});
		}
	}

	//左の受け皿を磨く
	public static void OnClickDetail_ClothLeft()
	{
		if (Globals.selectedItem == 6)
		{
			//左右両方磨いたらアイテム消費
			if (Globals.flags["item6Use_Right"])
			{
				GameScript.LostItem(6);
			}
			Globals.flags["item6Use_Left"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/polishing");
			GameScript.StartEventMode(new string[] {"text キュキュっとね@ sakura_warai"});
		}
		else
		{
			GameScript.StartEventMode(new string[] {"text 悪魔が居なくなってる！@ charlotte_hohoemi"});
		}
	}

	//剣ゲット
	public static void OnClick_SwordGet()
	{
		//アイテム欄満杯かのチェック
		if (!Globals.flags["itemAll"])
		{
			GameScript.GetItem(10);
			Globals.flags["item10Get"] = true;
			ChangeImagesByFlag();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_10");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/Item_get");
			// Sends an analytics event tagged director, clear, 7 when the sword is picked up.
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "7");
			GameScript.StartEventMode(new string[] {"text 鉄の剣です！安いけど、使い勝手は良い！@ sakura_ikari", "changeimagesbyflag()"});
		}
		else
		{
			GameScript.StartEventMode(new string[] {"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"});
		}
	}

	//下の宝箱 鍵を開ける
	public static void OnClickDetail_Key1Use()
	{
		//鍵使用判定
		if (Globals.selectedItem == 11)
		{
			GameScript.LostItem(11);
			Globals.flags["item11Use"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/key_open");
			GameScript.StartEventMode(new string[] {"text さ～て、何が入ってるのかな？@ sakura_hohoemi"});
		}
		else
		{
			GameScript.StartEventMode(new string[] {"text 鍵がかかってるみたい@ charlotte_komari"});
		}
	}

	//鍵開けた下の宝箱 鍵開けた後
	public static void OnClickDetail_PowderGet()
	{
		//アイテム欄満杯かのチェック
		if (!Globals.flags["itemAll"])
		{
			GameScript.GetItem(12);
			Globals.flags["item12Get"] = true;
			ChangeImagesByFlag();
			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_12");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/Item_get");
			GameScript.StartEventMode(new string[] {"text 悪魔に効果的な、聖なる粉です♪@ sakura_warai", "changeimagesbyflag()"});
		}
		else
		{
			GameScript.StartEventMode(new string[] {"textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@"});
		}
	}

	//パズル初期化
	public static void R3_PanelResetPanel()
	{
		if (!Globals.flags["R3_PanelQuestClear"])
		{
			panel[1] = 1;
			panel[2] = 1;
			panel[3] = 1;
			panel[4] = 1;
			R3_PanelSetPanelImage();
		}
		else
		{
			panel[1] = 2;
			panel[2] = 4;
			panel[3] = 3;
			panel[4] = 2;
			R3_PanelSetPanelImage();
		}
	}

	//パネルクリック時
	public static void R3_PanelClickPanel(int panelNumber)
	{
		if (!Globals.flags["R3_PanelQuestClear"])
		{
			panel[panelNumber]++;
			if (panel[panelNumber] > 4)
			{
				panel[panelNumber] = 1;
			}
			R3_PanelSetPanelImage();
		}
		else
		{
			GameScript.StartEventMode(new string[] {"text あれっ？ボタンが押せません@ sakura_komari"});
		}
	}

	//セット
	public static void R3_PanelSetPanelImage()
	{
		ImageUtils.ChangeSprite(GO_detail4["panel1"], "room3detail4_panel1" + panel[1]);
		ImageUtils.ChangeSprite(GO_detail4["panel2"], "room3detail4_panel2" + panel[2]);
		ImageUtils.ChangeSprite(GO_detail4["panel3"], "room3detail4_panel3" + panel[3]);
		ImageUtils.ChangeSprite(GO_detail4["panel4"], "room3detail4_panel4" + panel[4]);
	}

	//クリアしたか判定
	public static void R3_PanelClearJudge()
	{
		if (panel[1] == 2 && panel[2] == 4 && panel[3] == 3 && panel[4] == 2)
		{
			Globals.flags["R3_PanelQuestClear"] = true;

			//クリアしたら画像切り替え
			ChangeImagesByFlag();
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "3");
			Sound.PlaySE("Sound/small_door");
			GameScript.StartEventMode(new string[] {"text こんな問題、簡単です♪@ charlotte_warai"});
		}
		else
		{
			R3_PanelResetPanel();
		}
	}
}
