/*
 * Runs the more-hint screen, which shows the extended text for the hint last chosen in HintList.
 * Initialize binds the back buttons and the banner, so Control.subLayouts["HintMore"] has to be
 * registered before it runs. DisplayMoreHint sets the ads, switches the Hint layout off and this
 * one on, and loads the sprite named more_hint_ followed by HintList.hintNumber.
 */
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public class HintMore{

    //ゲームオブジェクト配列（ゲームオブジェクトID管理用）
    public static Dictionary<string, UnityEngine.GameObject> GO = new Dictionary<string, GameObject>();

    //アナリティクス対象のパッケージとクリック時のタグ（トラッキング用）
    private static string hintMoreTargetPackage_AnalyticsTag = "DragonCastle_banner";

    public static void Initialize() {
        //ゲームオブジェクトの格納
        GO = GameObjectUtils.FindAllChildrenGameObject (Control.subLayouts["HintMore"]);

        // hint_back_arrow and hint_back_stage do the same thing: the game's ad layout is restored
        // and this layout is hidden.
        ClickEvent.SetOnClickEvent (GO["hint_back_arrow"], () =>
                                    {
                                        GameScript.SetAdPosition ();
                                        Control.subLayouts["HintMore"].SetActive(false);
                                    }
        );

        ClickEvent.SetOnClickEvent (GO["hint_back_stage"], () =>
                                    {
                                        GameScript.SetAdPosition ();
                                        Control.subLayouts["HintMore"].SetActive(false);
                                    }
        );

        ClickEvent.SetOnClickEvent (GO["hint_back_hint"], () =>
                                    {
                                        Hint.SetAdPosition ();
                                        Hint.DisplayHint();
                                    }
        );

        ClickEvent.SetOnClickEvent (GO["banner"], () => {
            // タグパラメータ付きの形式でURLを開く.タグを付けておくと、アフィリ経由でユーザーが入ってきてインストールされた場合にアナリティクス上で把握できる
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.MIVATRA.dragonClicker&referrer=utm_source%3D" + hintMoreTargetPackage_AnalyticsTag + "%26utm_medium%3D" + hintMoreTargetPackage_AnalyticsTag + "%26utm_content%3D" + hintMoreTargetPackage_AnalyticsTag);
        });


    }

    public static void DisplayMoreHint() {

        SetAdPosition();

        HintPop.NowPoint();

        Control.subLayouts["Hint"].SetActive(false);
        Control.subLayouts["HintMore"].SetActive(true);

        // Hint 7 loads more_hint_7. hintNumber stays 0 until a slot in the list has been picked.
        ImageUtils.ChangeSprite( GO["more_hint_text"], "more_hint_" + HintList.hintNumber);
        ImageUtils.ChangeSprite(GO["banner"], "banner1");
    }

    public static void SetAdPosition() {
        AdManager am = AdManager.GetInstance();
        am.HideAll();

        // Of all the registered ads, only the bottom icon ad is shown, and it is then moved to (0,
        // -365).
        am.ShowSelect (new string[] { "IMobileIconAd_bottom" });
        am.Get ("IMobileIconAd_bottom").Move (0, -365);
    }
}
