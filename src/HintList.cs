/*
 * Runs the hint list screen, with 21 hints shown four per page over six pages. Each slot either
 * opens its hint or, while the hint is still locked, a coin dialog. Initialize binds click
 * handlers to children found under Control.subLayouts["HintList"], so that layout has to be
 * registered first and has to contain every child name looked up. page and hintNumber are shared
 * statics: PageMove reads page to draw the slots, and OnClick_HintList writes hintNumber, which
 * HintMore reads to choose its text. A hint counts as paid once Globals.coins holds true for
 * coinUse_Hint followed by its number.
 */
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public class HintList{

    //ゲームオブジェクト配列（ゲームオブジェクトID管理用）
    public static Dictionary<string, UnityEngine.GameObject> GO = new Dictionary<string, GameObject>();

    //ページ
    public static int page = 1;

    //ヒント列挙用
    public static int hintNumber = 0;

    //アナリティクス対象のパッケージとクリック時のタグ（トラッキング用）
    private static string hintListTargetPackage_AnalyticsTag = "DragonCastle_banner";

    public static void Initialize() {
        //ゲームオブジェクトの格納
        GO = GameObjectUtils.FindAllChildrenGameObject (Control.subLayouts["HintList"]);

        ClickEvent.SetOnClickEvent (GO["hint_back_arrow"], () =>
                                    {
                                        GameScript.SetAdPosition ();
                                        // ヒント一覧に戻る
                                        Control.subLayouts["HintList"].SetActive(false);
                                    }
        );

        ClickEvent.SetOnClickEvent (GO["hint_coin_conf"], () => { // コイン確認

            // 残りが10個なら
            if (Globals.count ["hintCoin"] == 10) {
                HintPop.DisplayCoinComp ();

            // 残りが少ないなら
            } else {
                HintPop.DisplayCoinRest ();
            }
            
        });

        // The offer wall receives a user id built from the app UUID and the app id; see
        // MainScript.launchOfferWall_metaps.
        ClickEvent.SetOnClickEvent (GO["hint_coin_get"], () => { // コイン取得

            MainScript.launchOfferWall_metaps ();

        });

        ClickEvent.SetOnClickEvent (GO["hint_page_move_arrow_right"], () =>
                                    {
                                        // page changes with no bounds check. PageMove moves the
                                        // right arrow out on page 6 and the left arrow out on page
                                        // 1.
                                        page++;
                                        PageMove();
                                    }
        );

        ClickEvent.SetOnClickEvent (GO["hint_page_move_arrow_left"], () =>
                                    {
                                        page--;
                                        PageMove();
                                    }
        );

        for (int i =1 ; i <= 4; i++) {
            // A separate copy for each pass is needed because every closure shares a for loop's
            // variable. Capturing i directly would hand 5 to every handler once the loop ends.
            int i_copy = i;
            ClickEvent.SetOnClickEvent (GO["hint_list_button" + i_copy], () =>
                                        {
                                            OnClick_HintList(i_copy);
                                        }
            );
        }

        ClickEvent.SetOnClickEvent (GO["banner"], () => {
            // タグパラメータ付きの形式でURLを開く.タグを付けておくと、アフィリ経由でユーザーが入ってきてインストールされた場合にアナリティクス上で把握できる
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.MIVATRA.dragonClicker&referrer=utm_source%3D" + hintListTargetPackage_AnalyticsTag + "%26utm_medium%3D" + hintListTargetPackage_AnalyticsTag + "%26utm_content%3D" + hintListTargetPackage_AnalyticsTag);
        });

        ClickEvent.SetOnClickEvent (GO["hint_list_banner"], () => {
            // 一覧ページのバナーをおしたらカテゴリーページに飛ぶ
            Application.OpenURL("http://portal.example/category.html?category=escape");
        });
    }

    //ヒントの一覧表示
    public static void DisplayHintList() {
        Control.subLayouts["Hint"].SetActive(false);
        Control.subLayouts["HintMore"].SetActive(false);
        Control.subLayouts["HintList"].SetActive(true);

        PageMove();

        SetAdPosition ();

        HintPop.NowPoint();

        // 獲得フラグ管理
        if (Globals.count["hintCoin"] == 10) {
            for(int i = 1; i <= 21; i++) {
                Globals.coins["coinUse_Hint" + i]     = true;
                Globals.coins["coinUse_HintMore" + i] = true;
            }
            GameScript.ObjectMoveOut( GO["hint_list_before1"] );
            GameScript.ObjectMoveOut( GO["hint_list_before2"] );
            GameScript.ObjectMoveOut( GO["hint_list_before3"] );
            GameScript.ObjectMoveOut( GO["hint_list_before4"] );

        } else {
            PageMove();
        }

        ImageUtils.ChangeSprite(GO["banner"], "banner1");
        
    }

    //ページの表示切り替え
    public static void PageMove() {

        for(int i = 1; i <= 4; i++) {

            //ボタン画像の差し替え
            ImageUtils.ChangeSprite( GO["hint_list_button" + i ], "hint_list_button" + ((page - 1)*4 + i));

            //コイン使用済みフラグ管理
            if (!Globals.coins["coinUse_Hint"+((page - 1)*4 + i)]) {
                // A locked hint shows its overlay sprite, and a paid one gets the dummy sprite
                // instead.
                ImageUtils.ChangeSprite( GO["hint_list_before"  + i ], "hint_list_before"  + ((page - 1)*4 + i));
            } else {
                ImageUtils.ChangeSprite( GO["hint_list_before"  + i ], "dummy");
            }

        }

        //ページ操作ボタンの管理
        if (page == 1) {
            GameScript.ObjectMoveIn( GO["hint_page_move_arrow_right"] );
            GameScript.ObjectMoveOut( GO["hint_page_move_arrow_left"] );

        }else if (page == 6) {
            GameScript.ObjectMoveOut( GO["hint_page_move_arrow_right"] );
            GameScript.ObjectMoveIn( GO["hint_page_move_arrow_left"] );
            // Page 6 holds only hint 21, so slots 2 to 4 lose their overlays whatever the flags
            // for 22 to 24 say.
            ImageUtils.ChangeSprite( GO["hint_list_before2"], "dummy");
            ImageUtils.ChangeSprite( GO["hint_list_before3"], "dummy");
            ImageUtils.ChangeSprite( GO["hint_list_before4"], "dummy");

        }else{
            GameScript.ObjectMoveIn( GO["hint_page_move_arrow_right"] );
            GameScript.ObjectMoveIn( GO["hint_page_move_arrow_left"] );
        }

    }

    // ヒント一覧のボタンが押された時
    public static void OnClick_HintList(int listNumber){

        for(int i = 1; i <= 4; i++) {

            // Slots 2 to 4 of the last page hold no hint, as there are only 21.
            if (listNumber == i && (page - 1)*4 + i <= 21) {
                // Set before branching, so screens opened next, such as HintMore, can tell which
                // hint was chosen.
                hintNumber = (page - 1)*4 + i;

                //コイン使用済みフラグ管理
                if (!Globals.coins["coinUse_Hint"+((page - 1)*4 + i)]) {

                    // コインがなかったらコイン取得に飛ばす
                    if (HintPop.coinCount == 0) {
                        // With no coins left, a locked hint leads to the coin-get dialog.
                        // Otherwise the coin-use dialog asks to spend one.
                        HintPop.DisplayCoinGet_Hint();
                    } else {
                        HintPop.DisplayCoinUse_Hint();
                    }

                } else {

                    // A hint already paid for opens at once, and the list is hidden.
                    Hint.DisplayHint();
                    Control.subLayouts["HintList"].SetActive(false);
                }
            }
        }
    }

    // 広告を非表示にする
    public static void SetAdPosition() {
        // Every ad is hidden while the list is up. HintMore.SetAdPosition brings the bottom icon
        // ad back when that screen opens.
        AdManager am = AdManager.GetInstance();
        am.HideAll();
    }
}
