/*
 * Runs one room of a point-and-click puzzle. Initialize resolves the room layout and six detail
 * layouts into name-keyed child lookups and wires every click handler. OnChangeRoom closes all
 * detail views, resets the ring puzzle, may play a one-time dialogue and redraws the room. Each
 * handler that changes progress writes a flag or coin entry in Globals and then calls
 * ChangeImagesByFlag, which rebuilds what is shown from those entries alone rather than from
 * earlier visibility. The ring puzzle in detail 5 keeps its progress in the shared count field,
 * which the stick, OK-button and reset methods all read or write. Initialize must run before any
 * other method, since all of them index the dictionaries it fills.
 */
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public class Room6 : MonoBehaviour
{
    /// <summary>
    /// Detail views opened over the room, each by clicking its object in the room; OnChangeRoom
    /// hides all six together.
    /// </summary>
    public static GameObject detailLayout1;
    public static GameObject detailLayout2;
    public static GameObject detailLayout3;
    public static GameObject detailLayout4;
    public static GameObject detailLayout5;
    public static GameObject detailLayout6;
    
    /// <summary>
    /// Child objects by name for the room layout and each detail layout. Initialize replaces these
    /// dictionaries wholesale, so any lookup made before that call hits these empty ones and the
    /// indexer throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
    public static Dictionary<string, GameObject> GO_detail1 = new Dictionary<string, GameObject>();
    public static Dictionary<string, GameObject> GO_detail2 = new Dictionary<string, GameObject>();
    public static Dictionary<string, GameObject> GO_detail3 = new Dictionary<string, GameObject>();
    public static Dictionary<string, GameObject> GO_detail4 = new Dictionary<string, GameObject>();
    public static Dictionary<string, GameObject> GO_detail5 = new Dictionary<string, GameObject>();
    public static Dictionary<string, GameObject> GO_detail6 = new Dictionary<string, GameObject>();

    //①探す数を変数にセット
    public static int count = 0;
    
    /// <summary>
    /// Must run once before OnChangeRoom or any click, since every other method here indexes the
    /// layouts and dictionaries filled below.
    /// </summary>
    public static void Initialize()
    {
        // These keys must exist in Control.subLayouts; the layouts are cached so the click lambdas
        // below can toggle them without looking them up again.
        detailLayout1 = Control.subLayouts["Room6Detail1"];
        detailLayout2 = Control.subLayouts["Room6Detail2"];
        detailLayout3 = Control.subLayouts["Room6Detail3"];
        detailLayout4 = Control.subLayouts["Room6Detail4"];
        detailLayout5 = Control.subLayouts["Room6Detail5"];
        detailLayout6 = Control.subLayouts["Room6Detail6"];
        
        // Each dictionary maps a child's name to its object, and every key used below must be
        // present in the matching dictionary or the registration fails on lookup.
        GO = GameObjectUtils.FindAllChildrenGameObject(Control.subLayouts["Room6"]);
        GO_detail1 = GameObjectUtils.FindAllChildrenGameObject(detailLayout1);
        GO_detail2 = GameObjectUtils.FindAllChildrenGameObject(detailLayout2);
        GO_detail3 = GameObjectUtils.FindAllChildrenGameObject(detailLayout3);
        GO_detail4 = GameObjectUtils.FindAllChildrenGameObject(detailLayout4);
        GO_detail5 = GameObjectUtils.FindAllChildrenGameObject(detailLayout5);
        GO_detail6 = GameObjectUtils.FindAllChildrenGameObject(detailLayout6);

        //background
        ClickEvent.SetOnClickEvent(GO_detail2["room6detail2_hint_coin"], () => {
            HintPop.UPCoin(HintPop.coinGet, HintCoin7Get, delegate {
                Control.subLayouts["TitlePop"].SetActive(true);
            });
        });
        
        //pillar shield
        ClickEvent.SetOnClickEvent(GO["room6_pillar_shield1"], OnClick_ShieldUse);
        
        //pillar sword
        ClickEvent.SetOnClickEvent(GO["room6_pillar_sword"], ()=> {
            // Every detail opener follows the same order: arrows switch to detail mode, an event
            // starts, and only then is the detail layout shown.
            GameScript.SetDetailModeArrow();
            GameScript.StartEventMode("text");
            detailLayout1.SetActive(true);
        });
        // The sword slot lives inside detail 1, so an item can only be used on it after the pillar
        // view is open.
        ClickEvent.SetOnClickEvent(GO_detail1["room6detail1_sword1"], OnClickDetail_SwordUse);
        
        //pillar spear
        ClickEvent.SetOnClickEvent(GO["room6_pillar_spear"], ()=> {
            GameScript.SetDetailModeArrow();
            GameScript.StartEventMode("text");
            detailLayout2.SetActive(true);
        });
        
        //pillar bow
        ClickEvent.SetOnClickEvent(GO["room6_pillar_bow"], ()=> {
            GameScript.SetDetailModeArrow();
            GameScript.StartEventMode("text");
            detailLayout3.SetActive(true);
        });
        
        //shield
        ClickEvent.SetOnClickEvent(GO["room6_shield_down"], ()=> {
            GameScript.SetDetailModeArrow();
            GameScript.StartEventMode("text");
            detailLayout4.SetActive(true);
        });
        // Both pickups sit in detail 4, which is reachable only once shield_down is shown after
        // item16Use.
        ClickEvent.SetOnClickEvent(GO_detail4["room6detail4_key_blue"], OnClickDetail_KeyBlueGet);
        ClickEvent.SetOnClickEvent(GO_detail4["room6detail4_dia_drop"], OnClickDetail_DiaGet);
        
        //magic circle
        //circle panel
        ClickEvent.SetOnClickEvent(GO["room6_circle_panel"], () => {
            GameScript.SetDetailModeArrow();
            GameScript.StartEventMode("text お宝入ってるかな？早く開けて下さい♪@ sakura_warai");
            detailLayout5.SetActive(true);
        });
        
        //wall question
        ClickEvent.SetOnClickEvent(GO_detail5["room6detail5_pole"], R6_WallQuestClickStick);
        // The stick and the OK button share state only through count; OK judges whatever count
        // holds at that moment.
        ClickEvent.SetOnClickEvent(GO_detail5["room6detail5_button_ok"], R6_WallQuestClearJudge);
        
        //circle hole
        for(int i = 1; i <= 2; i++) ClickEvent.SetOnClickEvent(GO["room6_circle_hole" + i], ()=> {
            GameScript.SetDetailModeArrow();
            GameScript.StartEventMode("text");
            detailLayout6.SetActive(true);
        });
        // After the puzzle is solved, answer_after becomes a route into detail 6 from detail 5,
        // closing detail 5 first so only one detail view is open.
        ClickEvent.SetOnClickEvent(GO_detail5["answer_after"], () => {
            GameScript.SetDetailModeArrow();
            GameScript.StartEventMode("text");
            detailLayout5.SetActive(false);
            detailLayout6.SetActive(true);
        });
        ClickEvent.SetOnClickEvent(GO_detail6["room6detail6_key_red"], OnClickDetail_KeyRedGet);
        ClickEvent.SetOnClickEvent(GO_detail1["room6detail1_sword2"], ()=> {
            GameScript.StartEventMode("text 勇者の剣です♪@ sakura_warai");
        });
        ClickEvent.SetOnClickEvent(GO_detail1["room6detail1_magic1"], ()=> {
            GameScript.StartEventMode("text この魔方陣、力を失くしているわ@ charlotte_komari");
        });
        ClickEvent.SetOnClickEvent(GO_detail1["room6detail1_magic2"], ()=> {
            GameScript.StartEventMode("text 魔法陣が力を取り戻している！@ charlotte_odoroki");
        });
        ClickEvent.SetOnClickEvent(GO_detail2["room6detail2_spear"], ()=> {
            GameScript.StartEventMode("text 槍か…持って帰るの大変そうだな～@ sakura_komari");
        });
        ClickEvent.SetOnClickEvent(GO_detail3["room6detail3_bow"], ()=> {
            GameScript.StartEventMode("text 木の弓か…需要が低そうです@ sakura_ikari");
        });
        ClickEvent.SetOnClickEvent(GO_detail4["room6detail4_shield"], ()=> {
            GameScript.StartEventMode("text 良さそうな盾だけど、傷つけちゃった@ sakura_nigawarai");
        });
        // Before item19Get this click does nothing; afterwards it only gives a remark.
        ClickEvent.SetOnClickEvent(GO_detail6["room6detail6_hole"], () => {
            if(Globals.flags["item19Get"]) {
                GameScript.StartEventMode("text 何も無いみたいね@ charlotte_hohoemi");
            }
        });
    }
    
    /// <summary>
    /// Runs when the player enters this room. Closing every detail view and resetting the ring
    /// count means a half-finished attempt is never carried back in.
    /// </summary>
    public static void OnChangeRoom()
    {
        detailLayout1.SetActive(false);
        detailLayout2.SetActive(false);
        detailLayout3.SetActive(false);
        detailLayout4.SetActive(false);
        detailLayout5.SetActive(false);
        detailLayout6.SetActive(false);
        
        R6_WallQuestResetMove();

        // Fires once after the ring puzzle is solved: the last queued step names storyEvent4, and
        // while that flag stays true this guard skips the dialogue on later visits.
        if(Globals.flags["R6_WallQuestClear"] && !Globals.flags["storyEvent4"]) {
            GameScript.StartEventMode(
                "voice s_21",
                "textbig 武器が一杯だね～@ sakura_odoroki",
                "voice s_22",
                "textbig これだけあるとどれを持っていくか悩んじゃうね♪@ sakura_nigawarai",
                "voice c_10",
                "textbig ダメだよ。今は脱出することだけに専念して@ charlotte_ikari",
                "voice s_23",
                "textbig でも今持っていかないと、竜王が勝手にこの武器を違う場所にもって行っちゃうかも。@ sakura_komari",
                "voice c_11",
                "textbig 勝手にって、この武器は竜王の物だし@ charlotte_nigawarai",
                "voice s_24",
                "textbig 竜王の物はわたしの物、わたしの物はわたしの物！@ sakura_ikari",
                "voice c_12",
                "textbig 竜王をなんだと思ってるの！@ charlotte_ikari",
                "flag storyEvent4 true"
            );
        }
        // Arrows go back to room mode because every detail view was just closed.
        GameScript.SetRoomModeArrow();

        ChangeImagesByFlag();
    }
    
    private void Loop()
    {
        
	}
    
    /// <summary>
    /// Recomputes the visibility of every flag-dependent object from Globals, so it can be called
    /// any number of times and after any change. Each pair is moved in and out together, so only
    /// one state of the sword, magic circle, shield and circle is visible. It also hides the
    /// item-get pop-up, which is why the item handlers show that pop-up only after calling it.
    /// </summary>
    public static void ChangeImagesByFlag()
    {
        Control.subLayouts["ItemGet"].SetActive(false);

        // item26Use swaps both the sword and the magic circle, here in the room and again in
        // detail 1 further down.
        if(!Globals.flags["item26Use"])
        {
            GameScript.ObjectMoveIn(GO["room6_sword1"]);
            GameScript.ObjectMoveOut(GO["room6_sword2"]);
            
            GameScript.ObjectMoveIn(GO["room6_magic_circle1"]);
            GameScript.ObjectMoveOut(GO["room6_magic_circle2"]);
        }
        else
        {
            GameScript.ObjectMoveOut(GO["room6_sword1"]);
            GameScript.ObjectMoveIn(GO["room6_sword2"]);
            
            GameScript.ObjectMoveOut(GO["room6_magic_circle1"]);
            GameScript.ObjectMoveIn(GO["room6_magic_circle2"]);
        }

        // Once item16Use is set, the second pillar image and shield_down appear, and the blue key
        // and diamond each stay visible until their own get flag is set.
        if(!Globals.flags["item16Use"]) {
            GameScript.ObjectMoveIn(GO["room6_pillar_shield1"]);
            GameScript.ObjectMoveOut(GO["room6_pillar_shield2"]);

            GameScript.ObjectMoveOut(GO["room6_shield_down"]);

            GameScript.ObjectMoveOut(GO["room6_dia_drop"]);
            GameScript.ObjectMoveIn(GO["room6_key_blue"]);
        }
        else
        {
            GameScript.ObjectMoveOut(GO["room6_pillar_shield1"]);
            GameScript.ObjectMoveIn(GO["room6_pillar_shield2"]);
            
            GameScript.ObjectMoveIn(GO["room6_shield_down"]);

            if(!Globals.flags["item17Get"]) {
                GameScript.ObjectMoveIn(GO["room6_key_blue"]);
            }
            else {
                GameScript.ObjectMoveOut(GO["room6_key_blue"]);
            }

            if(!Globals.flags["item18Get"]) {
                GameScript.ObjectMoveIn(GO["room6_dia_drop"]);
            }
            else {
                GameScript.ObjectMoveOut(GO["room6_dia_drop"]);
            }
        }

        // Solving the ring puzzle hides the panel and shows both holes, except hole1, which is
        // hidden again once item19Get records the red key as taken.
        if(!Globals.flags["R6_WallQuestClear"]) {
            GameScript.ObjectMoveIn(GO["room6_circle_panel"]);

            GameScript.ObjectMoveOut(GO["room6_circle_hole2"]);
            GameScript.ObjectMoveOut(GO["room6_circle_hole1"]);
        }
        else {
            GameScript.ObjectMoveOut(GO["room6_circle_panel"]);

            GameScript.ObjectMoveIn(GO["room6_circle_hole2"]);
            if(!Globals.flags["item19Get"]) {
                GameScript.ObjectMoveIn(GO["room6_circle_hole1"]);
            }
            else {
                GameScript.ObjectMoveOut(GO["room6_circle_hole1"]);
            }
        }

        //background
        if(!Globals.coins["hintCoin7Get"]) {
            GameScript.ObjectMoveIn(GO_detail2["room6detail2_hint_coin"]);
        }
        else {
            GameScript.ObjectMoveOut(GO_detail2["room6detail2_hint_coin"]);
        }

        //pillar sword
        if(!Globals.flags["item26Use"]) {
            GameScript.ObjectMoveIn(GO_detail1["room6detail1_sword1"]);
            GameScript.ObjectMoveOut(GO_detail1["room6detail1_sword2"]);
            GameScript.ObjectMoveIn(GO_detail1["room6detail1_magic1"]);
            GameScript.ObjectMoveOut(GO_detail1["room6detail1_magic2"]);
        }
        else
        {
            GameScript.ObjectMoveOut(GO_detail1["room6detail1_sword1"]);
            GameScript.ObjectMoveIn(GO_detail1["room6detail1_sword2"]);
            GameScript.ObjectMoveOut(GO_detail1["room6detail1_magic1"]);
            GameScript.ObjectMoveIn(GO_detail1["room6detail1_magic2"]);
        }
        
        //shield
        if(!Globals.flags["item17Get"]) {
            GameScript.ObjectMoveIn(GO_detail4["room6detail4_key_blue"]);
        }
        else {
            GameScript.ObjectMoveOut(GO_detail4["room6detail4_key_blue"]);
        }
        if(!Globals.flags["item18Get"]) {
            GameScript.ObjectMoveIn(GO_detail4["room6detail4_dia_drop"]);
        }
        else {
            GameScript.ObjectMoveOut(GO_detail4["room6detail4_dia_drop"]);
        }

        //wall question
        if(!Globals.flags["R6_WallQuestClear"]) {
            GameScript.ObjectMoveOut(GO_detail5["answer_after"]);
        }
        else {
            GameScript.ObjectMoveIn(GO_detail5["answer_after"]);
        }

        //circle hole
        if(!Globals.flags["item19Get"]) {
            GameScript.ObjectMoveIn(GO_detail6["room6detail6_key_red"]);
        }
        else {
            GameScript.ObjectMoveOut(GO_detail6["room6detail6_key_red"]);
        }
    }
    
    /// <summary>
    /// Records the coin both in its own entry and in the hintCoin counter, then redraws, which
    /// moves the coin out of detail 2.
    /// </summary>
    public static void HintCoin7Get()
    {
        Globals.coins["hintCoin7Get"] = true;
        Globals.count["hintCoin"]++;
        Sound.PlaySE("Sound/Item_get", SoundMode.SE, 1f);
        GameScript.StartEventMode("textonly ヒントコインを入手しました@");
        ChangeImagesByFlag();
    }
    
    /// <summary>
    /// Only com16_bougyosei_mikiri advances the pillar. It is removed from the inventory before
    /// item16Use is set, and any other selection or none gives a single remark with no state
    /// change.
    /// </summary>
    public static void OnClick_ShieldUse()
    {
        if(Globals.selectedItem == SelectingItem.Item.com16_bougyosei_mikiri)
        {
            GameScript.LostItem(SelectingItem.Item.com16_bougyosei_mikiri);
            Globals.flags["item16Use"] = true;
            ChangeImagesByFlag();
            Sound.PlaySE("Sound/striking", SoundMode.SE, 1f);
            GameScript.StartEventMode(
                "text ここの盾だったのかな？@ sakura_hohoemi",
                "text 台座が！@ charlotte_odoroki"
            );
        }
        else {
            GameScript.StartEventMode("text ここだけ何もないわ@ charlotte_hohoemi");
        }
    }
    
    /// <summary>
    /// When the itemAll flag is set, the key stays in place and only a warning shows. Otherwise the
    /// item is added, the flag set and the view redrawn before the item-get pop-up appears, because
    /// ChangeImagesByFlag hides that pop-up and calling it afterwards would close it at once.
    /// </summary>
    public static void OnClickDetail_KeyBlueGet()
    {
        if(!Globals.flags["itemAll"])
        {
            GameScript.GetItem(SelectingItem.Item.key_blue);
            Globals.flags["item17Get"] = true;
            ChangeImagesByFlag();
            
            // The pop-up's child named item is given the sprite for this pickup before the pop-up
            // is shown.
            ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_17");
            Control.subLayouts["ItemGet"].SetActive(true);
            
            Sound.PlaySE("Sound/Item_get", SoundMode.SE, 1f);
            
            GameScript.StartEventMode(
                "text 青い鍵です@ sakura_warai",
                "changeimagesbyflag()"
            );
        }
        else {
            GameScript.StartEventMode("textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@");
        }
    }
    
    /// <summary>
    /// Same sequence as the blue key, but passes the item as the number 18 rather than as an enum
    /// member.
    /// </summary>
    public static void OnClickDetail_DiaGet()
    {
        if(!Globals.flags["itemAll"])
        {
            GameScript.GetItem(18);
            Globals.flags["item18Get"] = true;
            ChangeImagesByFlag();
            
            ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_18");
            Control.subLayouts["ItemGet"].SetActive(true);
            
            Sound.PlaySE("Sound/Item_get", SoundMode.SE, 1f);
            
            GameScript.StartEventMode(
                "text ダイヤが盾からとれちゃった@ sakura_nigawarai",
                "changeimagesbyflag()"
            );
             
        }
        else {
            GameScript.StartEventMode("textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@");
        }
    }
    
    /// <summary>
    /// Same sequence again for the red key, recorded as item19Get, which also hides hole1 in the
    /// room and the key in detail 6.
    /// </summary>
    public static void OnClickDetail_KeyRedGet()
    {
        if(!Globals.flags["itemAll"])
        {
            GameScript.GetItem(SelectingItem.Item.key_red);
            Globals.flags["item19Get"] = true;
            ChangeImagesByFlag();
            
            ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_19");
            Control.subLayouts["ItemGet"].SetActive(true);
            
            Sound.PlaySE("Sound/Item_get", SoundMode.SE, 1f);
            
            GameScript.StartEventMode(
                "text 赤い鍵です@ sakura_warai",
                "changeimagesbyflag()"
            );
        }
        else {
            GameScript.StartEventMode("textonly ！アイテム欄がいっぱいです。今あるアイテムを使って下さい。@");
        }
    }
    
    /// <summary>
    /// hunter_sword is consumed and sets item26Use, which switches the sword and magic-circle
    /// images in the room and in detail 1. Item id 25 gets its own refusal line and everything else
    /// gets the default one; neither of those changes any state.
    /// </summary>
    public static void OnClickDetail_SwordUse()
    {
        if(Globals.selectedItem == SelectingItem.Item.hunter_sword)
        {
            GameScript.LostItem(SelectingItem.Item.hunter_sword);
            Globals.flags["item26Use"] = true;
            ChangeImagesByFlag();
            // Reports an analytics event when this step is cleared.
            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "19");
            Sound.PlaySE("Sound/flash", SoundMode.SE, 1f);
            
            GameScript.StartEventMode(
                "text ちゃんと鞘に入れないとね♪@ sakura_hohoemi"
            );
        }
        else if(Globals.selectedItem == 25) {
            GameScript.StartEventMode("text これは違うみたいね@ sakura_nigawarai");
        }
        else {
            GameScript.StartEventMode("text 鞘だけで、剣が無いみたいね@ charlotte_hohoemi");
        }
    }
    
    //②探す数の回数ステイッキーを押させる
    public static void R6_WallQuestResetMove()
    {
        count = 0;

        //音符5つを配置
        GameScript.ObjectMoveIn(GO_detail5["ring11"]);
        GameScript.ObjectMoveIn(GO_detail5["ring12"]);
        GameScript.ObjectMoveIn(GO_detail5["ring13"]);
        GameScript.ObjectMoveIn(GO_detail5["ring14"]);
        GameScript.ObjectMoveIn(GO_detail5["ring15"]);

        //スかしの音符5つを配置
        GameScript.ObjectMoveOut(GO_detail5["ring21"]);
        GameScript.ObjectMoveOut(GO_detail5["ring22"]);
        GameScript.ObjectMoveOut(GO_detail5["ring23"]);
        GameScript.ObjectMoveOut(GO_detail5["ring24"]);
        GameScript.ObjectMoveOut(GO_detail5["ring25"]);
    }
    
    //③順番通りに移動された場合の動き
    public static void R6_WallQuestClickStick()
    {
        // Each press advances count and swaps the next ring pair, so press N turns ring1N into
        // ring2N. The sixth press resets instead of counting, so after six presses count is 0 and
        // every ring1N is shown again; a seventh press starts over at 1.
        count++;
        if(count <= 5)
        {
            // 押したステイッキーを入れ替える
            GameScript.ObjectMoveOut(GO_detail5["ring1" + count]);
            GameScript.ObjectMoveIn(GO_detail5["ring2" + count]);
        }
        else
        {
            R6_WallQuestResetMove();
        }
    }
    
    //④正解の確認
    public static void R6_WallQuestClearJudge()
    {
        // The answer is exactly three presses. With three, ring11 to ring13 have been swapped and
        // OK sets R6_WallQuestClear. With two or four, the attempt is simply reset and no message
        // is shown.
        if(count == 3)
        {
            Globals.flags["R6_WallQuestClear"] = true;
            ChangeImagesByFlag();
            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "12");
            Sound.PlaySE("Sound/small_door", SoundMode.SE, 1f);

            GameScript.StartEventMode("text 私、何やってるんだろ？@ charlotte_nigawarai");
        }
        else
        {
            R6_WallQuestResetMove();
        }
    }
}
