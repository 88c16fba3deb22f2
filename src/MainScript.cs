/*
 * Boots the game from Unity's Start callback and then drives it every frame. Start first sets up
 * the library and app ids and fixes the design size at 720 by 1120. It then registers each screen
 * layout with its script, and every sub layout, by name in the Control dictionaries. Next it
 * configures and hides the ads and sets up sound and analytics. LS.GameStart comes last, so all of
 * this is in place when the first screen runs. Update forwards every frame to LS.Loop. The static
 * methods serve other screens: GameQuit hands off exit handling, and launchOfferWall_metaps serves
 * the hint coin button in HintList.
 */
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public class MainScript : MonoBehaviour {
    // Use this for initialization
    void Start () {
        dornetroUnityPlugin2.Initialize ();
        com.dornetro.unityLibraries.LS.Globals.init ();
        com.dornetro.unityLibraries.LS.Globals.SetDornetroAppIDs("YOUR_APP_ID", string.Empty);
        com.dornetro.unityLibraries.LS.Globals.dornetroAppCategory = "moe";
        com.dornetro.unityLibraries.LS.Globals.androidPackage = "com.MIVATRA.escapeFromDragonCastle";
        com.dornetro.unityLibraries.LS.Globals.appAppleId = string.Empty;

        //ゲーム作成時の横幅、縦幅
        dornetroUnityPlugin2.BASE_WIDTH  = 720;
        // These base sizes are also read further down: the DornetroAd y is -1120/2 + 150 = -410.
        dornetroUnityPlugin2.BASE_HEIGHT = 1120;

        // ゲーム画面のサイズを画面のアスペクト比に合わせて自動調整
        dornetroUnityPlugin2.setStageSizeFitBaseSize(GameObject.Find("Camera"));

        // レイアウトインスタンス登録
        LS.Set_LS_Layout(GameObject.Find("Layout_LS"));

        // The atlas comes from the UIAtlas component on the same Layout_LS object. GetComponent
        // returns null if that component is missing.
        LS.Set_LS_AtlasFromHierarchy(GameObject.Find("Layout_LS").GetComponent<UIAtlas>());

        // 画面を黒ベタに
        Effect.InstantBlackOut();

        // 各レイアウトが表示されるようにする
        Control.SetChildrenActive(GameObject.Find("Camera"), true);

        // GameObject.Find skips inactive objects, which is why the camera's children are set
        // active just before these lookups. A name that is not found stores null under its key.
        Control.layouts["Title"] = GameObject.Find("Layout_Title");
        Control.scripts["Title"] = new TitleScript("Layout_Title");
        Control.layouts["Game"] = GameObject.Find("Layout_Game");
        Control.scripts["Game"] = new GameScript ("Layout_Game");
        Control.layouts["Clear"] = GameObject.Find("Layout_Clear");
        Control.scripts["Clear"] = new ClearScript ("Layout_Clear");
        Control.layouts["ClearBad"] = GameObject.Find("Layout_ClearBad");
        Control.scripts["ClearBad"] = new ClearBadScript ("Layout_ClearBad");
        Control.layouts["ClearHappy"] = GameObject.Find("Layout_ClearHappy");
        Control.scripts["ClearHappy"] = new ClearHappyScript ("Layout_ClearHappy");

        // Sub layouts cover the rooms with their detail views, plus the hint, item and title
        // overlays. HintList and HintMore fetch theirs from here by key, e.g.
        // Control.subLayouts["HintList"], so these keys and those lookups have to match.
        Control.subLayouts["Room1"] = GameObject.Find("Layout_Room1");
        Control.subLayouts["Room1Detail1"] = GameObject.Find ("Layout_Room1_Detail1");
        Control.subLayouts["Room1Detail2"] = GameObject.Find("Layout_Room1_Detail2");
        Control.subLayouts["Room1Detail3"] = GameObject.Find("Layout_Room1_Detail3");
        Control.subLayouts["Room2"] = GameObject.Find("Layout_Room2");
        Control.subLayouts["Room2Detail1"] = GameObject.Find ("Layout_Room2_Detail1");
        Control.subLayouts["Room2Detail2"] = GameObject.Find("Layout_Room2_Detail2");
        Control.subLayouts["Room2Detail3"] = GameObject.Find("Layout_Room2_Detail3");
        Control.subLayouts["Room2Detail4"] = GameObject.Find("Layout_Room2_Detail4");
        Control.subLayouts["Room2Detail5"] = GameObject.Find("Layout_Room2_Detail5");
        Control.subLayouts["Room3"] = GameObject.Find("Layout_Room3");
        Control.subLayouts["Room3Detail1"] = GameObject.Find ("Layout_Room3_Detail1");
        Control.subLayouts["Room3Detail2"] = GameObject.Find("Layout_Room3_Detail2");
        Control.subLayouts["Room3Detail3"] = GameObject.Find("Layout_Room3_Detail3");
        Control.subLayouts["Room3Detail4"] = GameObject.Find("Layout_Room3_Detail4");
        Control.subLayouts["Room3Detail5"] = GameObject.Find("Layout_Room3_Detail5");
        Control.subLayouts["Room3Detail6"] = GameObject.Find("Layout_Room3_Detail6");
        Control.subLayouts["Room4"] = GameObject.Find("Layout_Room4");
        Control.subLayouts["Room4Detail1"] = GameObject.Find ("Layout_Room4_Detail1");
        Control.subLayouts["Room4Detail2"] = GameObject.Find("Layout_Room4_Detail2");
        Control.subLayouts["Room4Detail3"] = GameObject.Find("Layout_Room4_Detail3");
        Control.subLayouts["Room4Detail4"] = GameObject.Find("Layout_Room4_Detail4");
        Control.subLayouts["Room4Detail5"] = GameObject.Find("Layout_Room4_Detail5");
        Control.subLayouts["Room5"] = GameObject.Find("Layout_Room5");
        Control.subLayouts["Room5Detail1"] = GameObject.Find ("Layout_Room5_Detail1");
        Control.subLayouts["Room5Detail2"] = GameObject.Find("Layout_Room5_Detail2");
        Control.subLayouts["Room5Detail3"] = GameObject.Find("Layout_Room5_Detail3");
        Control.subLayouts["Room5Detail4"] = GameObject.Find("Layout_Room5_Detail4");
        Control.subLayouts["Room5Detail5"] = GameObject.Find("Layout_Room5_Detail5");
        Control.subLayouts["Room5Detail6"] = GameObject.Find("Layout_Room5_Detail6");
        Control.subLayouts["Room6"] = GameObject.Find("Layout_Room6");
        Control.subLayouts["Room6Detail1"] = GameObject.Find ("Layout_Room6_Detail1");
        Control.subLayouts["Room6Detail2"] = GameObject.Find("Layout_Room6_Detail2");
        Control.subLayouts["Room6Detail3"] = GameObject.Find("Layout_Room6_Detail3");
        Control.subLayouts["Room6Detail4"] = GameObject.Find("Layout_Room6_Detail4");
        Control.subLayouts["Room6Detail5"] = GameObject.Find("Layout_Room6_Detail5");
        Control.subLayouts["Room6Detail6"] = GameObject.Find("Layout_Room6_Detail6");
        Control.subLayouts["Room7"] = GameObject.Find("Layout_Room7");
        Control.subLayouts["Room7Detail1"] = GameObject.Find ("Layout_Room7_Detail1");
        Control.subLayouts["Room7Detail2"] = GameObject.Find("Layout_Room7_Detail2");
        Control.subLayouts["Room8"] = GameObject.Find("Layout_Room8");
        Control.subLayouts["Room8Detail1"] = GameObject.Find ("Layout_Room8_Detail1");
        Control.subLayouts["Room8Detail2"] = GameObject.Find("Layout_Room8_Detail2");
        Control.subLayouts["Hint"] = GameObject.Find ("Layout_Hint");
        Control.subLayouts["HintMore"] = GameObject.Find ("Layout_HintMore");
        Control.subLayouts["HintList"] = GameObject.Find ("Layout_HintList");
        Control.subLayouts["HintPop"] = GameObject.Find ("Layout_HintPop");
        Control.subLayouts["ItemGet"] = GameObject.Find ("Layout_ItemGet");
        Control.subLayouts["Title_Dialog"] = GameObject.Find("Layout_Title_Dialog");
        Control.subLayouts["TitlePop"] = GameObject.Find("Layout_TitlePop");

        // ゲーム開始時シーンナリオ名を設定
        Control.gameFirstScenery = "Title";

        adInit.init();

        // AdID/OS取得後でないと、OSParam等がわからないのでここで登録
        AdManager adManager = AdManager.GetInstance();
        // Each ad is registered under a key that screens look up later by that string. For
        // example, HintMore.SetAdPosition shows and moves IMobileIconAd_bottom, so renaming a key
        // means renaming every place it is used.
        adManager.Add(new IAdParamSet[]{
            new IMobileIconAd.ParamSet()
            {
                key = "IMobileIconAd_bottom",
                android_mediaId = 0,
                android_spotId = 0,
                iOS_mediaId = 0,
                iOS_spotId = 0,
                titleEnable = true,
            },
            new IMobileIconAd.ParamSet()
            {
                key = "IMobileIconAd_top",
                android_mediaId = 0,
                android_spotId = 0,
                iOS_mediaId = 0,
                iOS_spotId = 0,
                x = 160,
                y = 507,
                width = 110,
                height = 100,
                iconNums = 1,
                size = 30,
            },
            new IMobileBannerAd.ParamSet()
            {
                key = "IMobileBannerAd",
                android_mediaId = 0,
                android_spotId = 0,
                iOS_mediaId = 0,
                iOS_spotId = 0,
            },
            new DornetroWebViewAd.ParamSet()
            {
                key = "DornetroAd",
                height = 168,
                y = (int)-dornetroUnityPlugin2.BASE_HEIGHT/2 + 150,
            },
        });
        // 一応全て非表示に
        dornetroUnityPlugin2.initIMobileFullScreenAd(0, 0, 0, 0, 0);
        // Every registered ad starts out hidden. Screens then show only the ads they need, as
        // HintMore does, or hide them all again, as HintList does.
        adManager.HideAll();

        // 音楽のボリュームを調整する
        Sound.SetBGMVolume(0.7f);

        // メタップス
        dornetroUnityPlugin2.initialize_metaps("YOUR_METAPS_APP_ID", "YOUR_METAPS_CLIENT_ID", "YOUR_METAPS_SECRET", false);
        // analyticsスタート
        dornetroUnityPlugin2.startGoogleAnalyticsCombo("UA-XXXXXXXX-X", string.Empty);
        // Sends one start event in the forProgrammer category each time Start runs.
        dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("forProgrammer", "start", "mainScript");
        
        // アプリ起動タイミングで表示する広告の設定
        AppStartTimeRectangleAd.waitingFirstLoop = true;

        // 評価してもらうための広告表示の設定
        FiveStarReview.waitingFirstLoop = true;

        // デバッグモード登録
        LS.debugMode = true;

        // ゲームスタート
        LS.GameStart ();
    }

    // Update is called once per frame
    void Update () {
        // 毎ループ実行
        LS.Loop ();
    }

    /// <summary>
    /// Exit handling is left entirely to AppFinishTimeConfirmAd.Run.
    /// </summary>
    public static void GameQuit(){
        AppFinishTimeConfirmAd.Run ();
    }

    /// <summary>
    /// The user id joins the library UUID and the app id with an underscore, so UUID abc and app id
    /// app1 give abc_app1. The second argument is the fixed literal scenarioId.
    /// </summary>
    public static void launchOfferWall_metaps(){
        // ユーザー毎のuuidとアプリのidを後に付ける
        dornetroUnityPlugin2.launchOfferWall_metaps (com.dornetro.unityLibraries.LS.Globals.UUID + "_" + com.dornetro.unityLibraries.LS.Globals.dornetroAppId, "scenarioId");
    }

    public void OnApplicationPause(bool pauseStatus){
    }
}
