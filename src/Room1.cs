/*
 * Runs the first room of stage 1 as shared static state. Initialize looks up the room layout and
 * its three detail layouts, indexes their child objects by name, and wires each clickable object
 * to a handler. Each handler reads or sets entries in Globals.flags and Globals.coins and changes
 * the inventory. It then calls ChangeImagesByFlag, which rebuilds what is visible from those flags
 * alone. OnChangeRoom runs on each visit: it closes the detail views, resets an unsolved button
 * puzzle and plays the intro dialogue once. Initialize must run before any other member, because
 * they all index the dictionaries it fills.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.LS;

/// <summary>
/// All working members are static, so the room's state is shared across the game rather than held
/// by a component instance.
/// </summary>
public class Room1 : MonoBehaviour
{
    /// <summary>
    /// Detail views opened from the room: 1 from the lever images, 2 from the pedestal images
    /// quest1 to quest3, and 3 from the pedestal hole images.
    /// </summary>
    static public GameObject detailLayout1;
    static public GameObject detailLayout2;
    static public GameObject detailLayout3;
    /// <summary>
    /// Number of presses recorded so far in the current button-puzzle attempt. R1_ButtonSetImage
    /// sets it back to 0.
    /// </summary>
    static public int count_button;
    /// <summary>
    /// Child objects of the Room1 layout, keyed by name. Initialize replaces these empty
    /// dictionaries outright, so any lookup made before it runs throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>{};
    public static Dictionary<string, GameObject> GO_detail1 = new Dictionary<string, GameObject>{};
    public static Dictionary<string, GameObject> GO_detail2 = new Dictionary<string, GameObject>{};
    public static Dictionary<string, GameObject> GO_detail3 = new Dictionary<string, GameObject>{};
    /// <summary>
    /// Presses of the current attempt, stored from index 1: order[1] is the first press and
    /// order[4] the fourth. order[0] is never written.
    /// </summary>
    public static int[] order = new int[5]; 
    /// <summary>
    /// Must run once before OnChangeRoom or ChangeImagesByFlag. Every name looked up here must
    /// exist among the layouts' children, or the dictionary lookup throws.
    /// </summary>
    public static void Initialize () {
        detailLayout1 = Control.subLayouts["Room1Detail1"];
        detailLayout2 = Control.subLayouts["Room1Detail2"];
        detailLayout3 = Control.subLayouts["Room1Detail3"];
        GO = GameObjectUtils.FindAllChildrenGameObject(Control.subLayouts["Room1"]);
        GO_detail1 = GameObjectUtils.FindAllChildrenGameObject(detailLayout1);
        GO_detail2 = GameObjectUtils.FindAllChildrenGameObject(detailLayout2);
        GO_detail3 = GameObjectUtils.FindAllChildrenGameObject(detailLayout3);
        // HintPop.UPCoin receives two callbacks. The first grants the coin through HintCoin1Get;
        // the second opens the TitlePop layout.
        ClickEvent.SetOnClickEvent(GO["room1_hint_coin"], delegate () {
            HintPop.UPCoin(
                HintPop.coinGet,
                delegate ()
                {
                    HintCoin1Get();
                },
                delegate ()
                {
                    Control.subLayouts["TitlePop"].SetActive(true);
                }
            );
        }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(GO["room1_slime"], delegate () { OnClick_HuntingHornGet(); }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(GO["room1_door_open"], delegate () { OnClick_MoveStage2(); }, UIButtonMessage.Trigger.OnClick);
        // Each lever image stands for one stage of the lever, and ChangeImagesByFlag moves only
        // one of them in at a time, so all four open the same detail view. Here the loop index
        // only builds the name at registration, so no copy is needed.
        for (int i = 1; i <= 4; i++)
        {
            ClickEvent.SetOnClickEvent(GO["room1_lever" + i], delegate () { GameScript.SetDetailModeArrow(); GameScript.StartEventMode("text"); detailLayout1.SetActive(true); }, UIButtonMessage.Trigger.OnClick);
        }
        // The yellow ball is taken from inside the lever view.
        ClickEvent.SetOnClickEvent(GO_detail1["room1detail1_ball_yellow"], delegate () { OnClickDetail_BallYellow1Get(); }, UIButtonMessage.Trigger.OnClick);
        // Clicking the raised lever tries to use item 15. Clicking the red ball that appears on it
        // afterwards pulls the lever down.
        ClickEvent.SetOnClickEvent(GO_detail1["room1detail1_lever_up"], delegate () { OnClickDetail_BallHoleUse(); }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(GO_detail1["room1detail1_ball_red_up"], delegate () { OnClickDetail_LeverDown(); }, UIButtonMessage.Trigger.OnClick);
        for (int i = 1; i <= 3; i++)
        {
            ClickEvent.SetOnClickEvent(GO["room1_panel_quest" + i], delegate () { GameScript.SetDetailModeArrow(); GameScript.StartEventMode("text"); detailLayout2.SetActive(true); }, UIButtonMessage.Trigger.OnClick);
        }
        ClickEvent.SetOnClickEvent(GO_detail2["room1detail2_button4_slime"], delegate () { OnClickDetail_FeatherUse(); }, UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(GO_detail2["room1detail2_button4_hole"], delegate () { OnClickDetail_CrystalBallUse(); }, UIButtonMessage.Trigger.OnClick);
        // Registers the four puzzle buttons; button k reports the number k.
        for (int i = 1; i <= 4; i++)
        {
            // A C# for loop shares one variable across all iterations, so without this copy every
            // delegate would read 5 after the loop ends. The copy gives each delegate its own
            // button number.
            int i_copy = i;
            ClickEvent.SetOnClickEvent(GO_detail2["button" + i_copy], delegate ()
            {
                // Presses count only once the crystal (item 14) is in place and while the puzzle
                // is unsolved. In every other case, including after solving, the same remark is
                // shown.
                if (!Globals.flags["R1_ButtonQuestClear"] && Globals.flags["item14Use"])
                {
                    R1_ButtonClick(i_copy);
                }
                else
                {
                    GameScript.StartEventMode("text 紫水晶みたいね@ charlotte_hohoemi");
                }
            }, UIButtonMessage.Trigger.OnClick);
        }
        for (int i = 1; i <= 2; i++)
        {
            ClickEvent.SetOnClickEvent(GO["room1_panel_quest_hole" + i], delegate () {
                GameScript.SetDetailModeArrow();
                GameScript.StartEventMode("text");
                detailLayout3.SetActive(true);
            }, UIButtonMessage.Trigger.OnClick);
        }
        // Once the puzzle is solved this object is moved in, and clicking it swaps the button view
        // straight for the hole view.
        ClickEvent.SetOnClickEvent(GO_detail2["answer_after"], delegate () {
            GameScript.SetDetailModeArrow();
            GameScript.StartEventMode("text");
            detailLayout2.SetActive(false);
            detailLayout3.SetActive(true);
        },UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(GO_detail3["room1detail3_ball"], delegate () { OnClickDetail_BallHoleGet(); },UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(GO["room1_emblem"], delegate () {
            GameScript.StartEventMode(
                "text ただの飾りね@ charlotte_hohoemi"
            );
        },UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(GO["room1_door_close"], delegate () {
            GameScript.StartEventMode(
                "text 開かないみたいね@ charlotte_hohoemi"
            );
        },UIButtonMessage.Trigger.OnClick);
        ClickEvent.SetOnClickEvent(GO_detail1["room1detail1_lever_down"],  () => 
        {
        GameScript.StartEventMode(
            "text もう扉は開いてるみたいね@ charlotte_hohoemi"
        );
        }
        ,UIButtonMessage.Trigger.OnClick);
        // Shows text only after item 15 has been taken. Before that, a click on the hole does
        // nothing.
        ClickEvent.SetOnClickEvent(GO_detail3["room1detail3_hole"],  () => 
        {
            if ( Globals.flags["item15Get"] ) 
            {
              GameScript.StartEventMode(
                "text 何も無いみたいです@ charlotte_hohoemi"
              );
            }
        }
        ,UIButtonMessage.Trigger.OnClick);
    }
    
    /// <summary>
    /// Entry point for each visit to the room.
    /// </summary>
    public static void OnChangeRoom () {
        // Closes all three detail views, so a visit always starts in the room view.
        detailLayout1.SetActive(false);
        detailLayout2.SetActive(false);
        detailLayout3.SetActive(false);
        
        // Clears a half-entered button sequence so each visit starts the puzzle fresh. A solved
        // puzzle is left as it is.
        R1_ButtonSetImage();
        GameScript.SetRoomModeArrow();
        ChangeImagesByFlag();
        Globals.flags["GameStarted"] = true;

        // The dialogue script ends with a flag command for R1_firstEvent and a refresh step, which
        // is what limits the intro to the first visit.
        if (!Globals.flags["R1_firstEvent"]) {
            GameScript.StartEventMode(
                "textonly @",
                "voice s_1",
                "textbig ここのお城はいつもガッポリ♪@ sakura_hohoemi",
                "voice s_2",
                "textbig 魔族は、なぜかゴールドを壺の中に閉まってたりするんだよ。@ sakura_nigawarai",
                "voice s_3",
                "textbig 壺とかあったらドンドン割っちゃってね。@ sakura_warai",
                "voice c_1",
                "textbig 何でだろう悪い気がするね。。。@ charlotte_komari",
                "voice s_4",
                "textbig 私達は正義の魔法少女だから、大丈夫だよ♪@ sakura_warai",
                "voice s_5",
                "textbig 来月わたし、魔法少女メグたんのDVD買いたいから@ sakura_nigawarai",
                "voice c_2",
                "textbig それ、ただの盗賊じゃない！！@ charlotte_ikari",
                "flag R1_firstEvent true",
                "changeimagesbyflag()"
            );
        }
    }
    
    void Loop () {
    }
    
    /// <summary>
    /// Rebuilds the room from flags alone, so it can be called after any change and repeated
    /// without side effects on the flags.
    /// </summary>
    public static void ChangeImagesByFlag () 
    {
        // Hides the item-get popup first. Callers that want the popup shown must activate it after
        // calling this method.
        Control.subLayouts["ItemGet"].SetActive(false);

        if ( !Globals.coins["hintCoin1Get"] ) 
        {
            GameScript.ObjectMoveIn(GO["room1_hint_coin"]);
        } 
        else 
        {
            GameScript.ObjectMoveOut(GO["room1_hint_coin"]);
        }


        //扉
        if ( !Globals.flags["leverDown"] ) 
        {
            GameScript.ObjectMoveIn(GO["room1_door_close"]);
            GameScript.ObjectMoveOut(GO["room1_door_open"]);
        } 
        else 
        {
            GameScript.ObjectMoveOut(GO["room1_door_close"]);
            GameScript.ObjectMoveIn(GO["room1_door_open"]);
        }


        //レバー
        if ( !Globals.flags["item1Get"] ) //黄色い玉取得前
        {
            GameScript.ObjectMoveIn(GO["room1_lever1"]);
            GameScript.ObjectMoveOut(GO["room1_lever2"]);
            GameScript.ObjectMoveOut(GO["room1_lever3"]);
            GameScript.ObjectMoveOut(GO["room1_lever4"]);
        } 
        else //1取得
        {
            GameScript.ObjectMoveOut(GO["room1_lever1"]);

            if ( !Globals.flags["item15Use"] ) //穴あき玉未使用
            {
                GameScript.ObjectMoveIn(GO["room1_lever2"]);
                GameScript.ObjectMoveOut(GO["room1_lever3"]);
                GameScript.ObjectMoveOut(GO["room1_lever4"]);
            }
            else //穴あき利用
            {
                GameScript.ObjectMoveOut(GO["room1_lever2"]);
                if ( !Globals.flags["leverDown"] ) //レバー下がってない
                {
                    GameScript.ObjectMoveIn(GO["room1_lever3"]);
                    GameScript.ObjectMoveOut(GO["room1_lever4"]);
                }
                else //レバー下がっている
                {
                    GameScript.ObjectMoveOut(GO["room1_lever3"]);
                    GameScript.ObjectMoveIn(GO["room1_lever4"]);
                }
            }
        }
        //台座
        if ( !Globals.flags["item8Use"] )
        {
            GameScript.ObjectMoveIn(GO["room1_panel_quest1"]);
            GameScript.ObjectMoveOut(GO["room1_panel_quest2"]);
            GameScript.ObjectMoveOut(GO["room1_panel_quest3"]);
            GameScript.ObjectMoveOut(GO["room1_panel_quest_hole1"]);
            GameScript.ObjectMoveOut(GO["room1_panel_quest_hole2"]);
        }
        else
        {
            GameScript.ObjectMoveOut(GO["room1_panel_quest1"]);
            if ( !Globals.flags["item14Use"] )//即席水晶未使用
            {
                GameScript.ObjectMoveIn(GO["room1_panel_quest2"]);
                GameScript.ObjectMoveOut(GO["room1_panel_quest3"]);
                GameScript.ObjectMoveOut(GO["room1_panel_quest_hole1"]);
                GameScript.ObjectMoveOut(GO["room1_panel_quest_hole2"]);
            }
            else
            {
                GameScript.ObjectMoveOut(GO["room1_panel_quest2"]);
                if ( !Globals.flags["R1_ButtonQuestClear"] )
                {
                    GameScript.ObjectMoveIn(GO["room1_panel_quest3"]);
                    GameScript.ObjectMoveOut(GO["room1_panel_quest_hole1"]);
                    GameScript.ObjectMoveOut(GO["room1_panel_quest_hole2"]);
                }
                else
                {
                    GameScript.ObjectMoveOut(GO["room1_panel_quest3"]);
                    if ( !Globals.flags["item15Get"] )
                    {
                        GameScript.ObjectMoveIn(GO["room1_panel_quest_hole1"]);
                        GameScript.ObjectMoveOut(GO["room1_panel_quest_hole2"]);
                    }
                    else
                    {
                        GameScript.ObjectMoveOut(GO["room1_panel_quest_hole1"]);
                        GameScript.ObjectMoveIn(GO["room1_panel_quest_hole2"]);
                    }
                }
            }
        }

        //スライム
        if ( !Globals.flags["item8Use"] ) 
        {
            GameScript.ObjectMoveOut(GO["room1_slime"]);
        } 
        else 
        {
            GameScript.ObjectMoveIn(GO["room1_slime"]);
        }

        //黄色い玉
        if ( !Globals.flags["item1Get"] ) 
        {
            GameScript.ObjectMoveIn(GO_detail1["room1detail1_ball_yellow"]);
        } else {
            GameScript.ObjectMoveOut(GO_detail1["room1detail1_ball_yellow"]);
        }

        //detail1
        if ( !Globals.flags["item15Use"] ) 
        {
            GameScript.ObjectMoveIn(GO_detail1["room1detail1_lever_up"]);
            GameScript.ObjectMoveOut(GO_detail1["room1detail1_ball_red_up"]);
            GameScript.ObjectMoveOut(GO_detail1["room1detail1_ball_red_down"]);
            GameScript.ObjectMoveOut(GO_detail1["room1detail1_lever_down"]);
        }
        else if ( !Globals.flags["leverDown"] ) 
        {
            GameScript.ObjectMoveIn(GO_detail1["room1detail1_lever_up"]);
            GameScript.ObjectMoveIn(GO_detail1["room1detail1_ball_red_up"]);
            GameScript.ObjectMoveOut(GO_detail1["room1detail1_ball_red_down"]);
            GameScript.ObjectMoveOut(GO_detail1["room1detail1_lever_down"]);
        } 
        else 
        {
            GameScript.ObjectMoveOut(GO_detail1["room1detail1_lever_up"]);
            GameScript.ObjectMoveOut(GO_detail1["room1detail1_ball_red_up"]);
            GameScript.ObjectMoveIn(GO_detail1["room1detail1_ball_red_down"]);
            GameScript.ObjectMoveIn(GO_detail1["room1detail1_lever_down"]);
        }
      

        //detail2
        if ( !Globals.flags["item8Use"] ) 
        {
            GameScript.ObjectMoveIn(GO_detail2["room1detail2_button4_slime"]);
        } 
        else 
        {
            GameScript.ObjectMoveOut(GO_detail2["room1detail2_button4_slime"]);
        }

        if ( !Globals.flags["item14Use"] ) 
        {
            GameScript.ObjectMoveIn(GO_detail2["room1detail2_button4_hole"]);
        } 
        else 
        {
            GameScript.ObjectMoveOut(GO_detail2["room1detail2_button4_hole"]);
        }


        // This link to the hole view exists only after the puzzle is solved.
        if ( !Globals.flags["R1_ButtonQuestClear"] )
        {
            GameScript.ObjectMoveOut(GO_detail2["answer_after"]);
        }
        else
        {
            GameScript.ObjectMoveIn(GO_detail2["answer_after"]);
        }

        
        //detail3
        if ( !Globals.flags["item15Get"] ) 
        {
            GameScript.ObjectMoveIn(GO_detail3["room1detail3_ball"]);
        } 
        else 
        {
            GameScript.ObjectMoveOut(GO_detail3["room1detail3_ball"]);
        }

    }
  
    /// <summary>
    /// Marks the coin taken before the refresh, so the refresh moves it out. Each call adds one to
    /// the hint-coin count.
    /// </summary>
    public static void HintCoin1Get () 
    {
        Globals.coins["hintCoin1Get"] = true;
        Globals.count["hintCoin"]++;
        Sound.PlaySE("Sound/Item_get", SoundMode.SE, 1.0f);
        GameScript.StartEventMode("textonly ヒントコインを入手しました@");
        ChangeImagesByFlag();
    }

    /// <summary>
    /// Picks up item 1 unless itemAll is set. The ItemGet popup is activated after
    /// ChangeImagesByFlag because that call hides the popup.
    /// </summary>
    public static void OnClickDetail_BallYellow1Get () 
    {
        if ( !Globals.flags["itemAll"] ) 
        {
            GameScript.GetItem(1);
            Globals.flags["item1Get"] = true;
            ChangeImagesByFlag();
            ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_1");
            Control.subLayouts["ItemGet"].SetActive(true);
            Sound.PlaySE("Sound/Item_get", SoundMode.SE, 1.0f);
            GameScript.StartEventMode(
                "text 黄色い玉を手に入れました♪@ sakura_warai",
                "text レバーの取手じゃなかったみたいね@ charlotte_hohoemi",
                "changeimagesbyflag()"
            );
        } 
        else 
        {
            GameScript.StartEventMode("textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@");
        }    
    }


    /// <summary>
    /// Uses item 8 only when it is the selected item. Otherwise the text depends on whether item 8
    /// was already used. Setting item8Use moves the pedestal on to quest2, brings the slime in and
    /// removes button4_slime.
    /// </summary>
    public static void OnClickDetail_FeatherUse () 
    {
        if ( Globals.selectedItem == 8 )
        {
            GameScript.LostItem(8);
            Globals.flags["item8Use"] = true;
            ChangeImagesByFlag();
            GameScript.StartEventMode(
                "text コショコショ～っと@ sakura_hajirai"
            );
        } 
        else if ( !Globals.flags["item8Use"] ) 
        {
            GameScript.StartEventMode(
                "text 何かプニプニする…!@ charlotte_komari"
            );
        }
        else 
        {
            GameScript.StartEventMode(
                "text 穴が開いています!@ charlotte_hohoemi"
            );
        }
    }
    
    /// <summary>
    /// The dialogue itself gives item 9 and sets item9Get through script commands. The analytics
    /// event is sent when the dialogue starts, not when it ends.
    /// </summary>
    public static void OnClick_HuntingHornGet () 
    {
        if ( !Globals.flags["item9Get"])
        {
            GameScript.StartEventMode(
                "voice c_5",
                "textbig モンスターよ！！@ charlotte_ikari",
                "text ま、待って、僕は良いスライムだよ@ slime",
                "voice s_10",
                "textbig シャルロットちゃん大丈夫だよ。その子は月10ゴールドで契約してあるから@ sakura_warai",
                "voice c_6",
                "textbig ？？@ charlotte_odoroki",
                "voice s_11",
                "textbig 月10ゴールドあげるかわりに、竜王城からお宝を盗むお手伝いをしてもらってるの@ sakura_hohoemi",
                "text そうだよ、僕は良いスライムだよ。@ slime",
                "voice c_7",
                "textbig ちっとも良くないじゃない！！@ charlotte_ikari",
                "itemgetwindow 9",
                "se Item_get",
                "text 龍の角笛をもらいました♪@ sakura_warai",
                "itemget 9",
                "flag item9Get true",
                "changeimagesbyflag()"
            );
            // Reports stage progress step 6 to analytics.
            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director","clear", "6"); 
        }
        else
        {
            GameScript.StartEventMode(
                "text 僕、責任感強いスライムだから、10ゴールド分はきっちり仕事するよ！!@ slime",
                "text まずは、城を守りなさいよ!@ charlotte_nigawarai"
            );
        }
    }

    /// <summary>
    /// Uses item 14 only when it is selected. Setting item14Use is the condition the puzzle-button
    /// handlers in Initialize check before recording any press.
    /// </summary>
    public static void OnClickDetail_CrystalBallUse () 
    {
        if ( Globals.selectedItem == 14 ) 
        {
            GameScript.LostItem(14);
            Globals.flags["item14Use"] = true;
            ChangeImagesByFlag();
            Sound.PlaySE("Sound/mono_in", SoundMode.SE, 1.0f);
            GameScript.StartEventMode(
                "text ここの水晶みたいね@ sakura_warai",
                "text 何か遠くで音がしたような・・・@ charlotte_ikari"
            );
        } 
        else 
        {
            GameScript.StartEventMode(
                "text 穴が開いています@ charlotte_hohoemi"
            );
        }
    }
    
    /// <summary>
    /// Picks up item 15 unless itemAll is set. Setting item15Get moves the pedestal to quest_hole2
    /// and the ball out of the hole view.
    /// </summary>
    public static void OnClickDetail_BallHoleGet () 
    {
        if ( !Globals.flags["itemAll"] ) 
        {
            GameScript.GetItem(15);
            Globals.flags["item15Get"] = true;
            ChangeImagesByFlag();
            ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_15");
            Control.subLayouts["ItemGet"].SetActive(true);
            Sound.PlaySE("Sound/Item_get", SoundMode.SE, 1.0f);
            GameScript.StartEventMode(
                "text この玉、穴が開いてる@ sakura_warai",
                "changeimagesbyflag()"
            );
        } 
        else 
        {
            GameScript.StartEventMode("textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@");
        }    
    }

    /// <summary>
    /// Uses item 15 only when it is selected. If item 15 was already used and another item is
    /// selected, the click shows nothing at all.
    /// </summary>
    public static void OnClickDetail_BallHoleUse () 
    {
        if ( Globals.selectedItem == 15 )
        {
            GameScript.LostItem(15);
            Globals.flags["item15Use"] = true;
            ChangeImagesByFlag();
            Sound.PlaySE("Sound/mono_in", SoundMode.SE, 1.0f);
            GameScript.StartEventMode(
                "text これでレバーが使えます@ sakura_ikari"
            );
        } 
        else if ( !Globals.flags["item15Use"] ) 
        {
            GameScript.StartEventMode(
                "text このレバー動かないわ@ charlotte_komari"
            );
        }

    }

    /// <summary>
    /// Sets leverDown with no checks of its own. The object wired to it, ball_red_up, is moved in
    /// only while item15Use is set and leverDown is not.
    /// </summary>
    public static void OnClickDetail_LeverDown () 
    {
        Globals.flags["leverDown"] = true;
        ChangeImagesByFlag();
        dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director","clear", "11");
        Sound.PlaySE("Sound/big_door", SoundMode.SE, 1.0f);
        GameScript.StartEventMode(
            "text これで扉が開いたわ@ charlotte_warai"
        );
    }
    /// <summary>
    /// Leaves room 1 by setting stage 2, room 5 and stage1Clear. It then changes the textures and
    /// the active room layout before refreshing.
    /// </summary>
    public static void OnClick_MoveStage2 () 
    {
        Globals.nowStage = 2;
        Globals.nowRoom = 5;
        Globals.flags["stage1Clear"] = true;        
        GameScript.ChangeTexture();
        GameScript.SetActiveRoomLayout();
        ChangeImagesByFlag();
    }


    
    /// <summary>
    /// Changes no sprite. If the puzzle is unsolved, it zeroes count_button and order[1..4],
    /// discarding any partial attempt.
    /// </summary>
    public static void R1_ButtonSetImage()
    {
        if ( !Globals.flags["R1_ButtonQuestClear"] )
        {
            for(int i = 1; i <= 4; i++)
            {
                    count_button = 0;
                    order[i] = 0;
            }
        }
    }
    
    /// <summary>
    /// Stores the press as the next entry of order, then has R1_ButtonClearJudge check it. The loop
    /// only matches numbers 1 to 4, so any other number records nothing but still runs the judge.
    /// </summary>
    public static void R1_ButtonClick(int buttonNumber)
    {
        if ( !Globals.flags["R1_ButtonQuestClear"] )
        {
            for(int i = 1; i <= 4; i++)
            {
                if(buttonNumber == i)
                {
                    if(count_button <= 4)
                    {
                        count_button++;
                        order[count_button] = buttonNumber;
                    }
                    else
                    {
                        return;
                    }
                }
            }
            R1_ButtonClearJudge();
        }
    }
    
    /// <summary>
    /// Checks only the newest press against the answer 3, 4, 2, 1 and wipes the attempt on a
    /// mismatch. A wrong press is therefore discarded, not counted as the start of a new attempt.
    /// </summary>
    public static void R1_ButtonClearJudge()
    {
        // Example: pressing 3 then 1 gives count_button 2 and order[2] = 1, not 4, so everything
        // resets and the next press is checked as the first again.
        if(count_button == 1)
        {
            if( order[1] != 3 )
            {
                R1_ButtonSetImage();
            }
        }
        else if(count_button == 2)
        {
            if( order[2] != 4)
            {
                R1_ButtonSetImage();
            }
        }
        else if(count_button == 3)
        {
            if( order[3] != 2 )
            {
                R1_ButtonSetImage();
            }
        }
        else if(count_button == 4)
        {
            if( order[4] != 1 )
            {
                R1_ButtonSetImage();
            }
        }
        
        // Passes only after four correct presses in a row, since any wrong press has already
        // zeroed order.
        if(order[1] == 3 && order[2] == 4 && order[3] == 2 && order[4] == 1)
        {
            Globals.flags["R1_ButtonQuestClear"] = true;
            ChangeImagesByFlag();           
            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director","clear", "10");
            Sound.PlaySE("Sound/object", SoundMode.SE, 1.0f);
            GameScript.StartEventMode ("text こんな謎まで用意して、魔王軍も大変なのね…@ charlotte_nigawarai");

        }
    }
}
