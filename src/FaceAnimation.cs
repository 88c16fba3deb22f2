/*
 * Animates the large character portrait by swapping sprites on the body, etc, eye and lip children
 * of GameScript.GO["BigCharacter"]. change_face sets the character and expression that every later
 * sprite name is built from, so it has to run before Loop. Loop is meant to run each frame. It
 * blinks the eyes on a timer and, unless enableLipAnimation is false, opens and closes the mouth
 * only while the VOICE sound effect plays. Both timers are static fields counted down in seconds
 * by Time.deltaTime, so they are shared by the single portrait.
 */
using com.dornetro.unityLibraries.LS;

public class FaceAnimation {

    public static string expression;
    public static string character;

    // リップアニメーション有無フラグ（OFFしたい時はfalse)
    public static bool enableLipAnimation = true;

    // 目ぱちぱちの管理
    public static bool eye_open = true;
    public static float next_eye_wait = 1f;

    // リップシンク
    public static bool mouth_open = true;
    public static float next_mouth_wait = 0.2f;

    public static void Loop(){
        // 目ぱちぱちアニメーション
        eye_action();

        if (!enableLipAnimation) {
            return;
        }


        // リップシンクアニメーション
        lip_action();

    }

    public static void change_face(string changeExpression) {

        //キャラ名、表情切り分け
        string[] comb        = changeExpression.Split('_');
        // Only the first two parts are used. "x_smile" gives character x and expression smile,
        // "x_smile_2" drops the 2, and a name without '_' throws when comb[1] is read.
        character     = comb[0];
        expression = comb[1];

        //顔変更
        ImageUtils.ChangeSprite (GameScript.GO["BigCharacter"].transform.Find( "body"), character + "_body");
        ImageUtils.ChangeSprite (GameScript.GO["BigCharacter"].transform.Find("etc"),  character + "_" + expression + "_etc");
        ImageUtils.ChangeSprite (GameScript.GO["BigCharacter"].transform.Find( "eye"), character + "_" + expression + "_eye");
        ImageUtils.ChangeSprite (GameScript.GO["BigCharacter"].transform.Find( "lip"), character + "_" + expression + "_lip");
    }

    public static void eye_action() {

        // The remaining time goes negative on the frame it runs out; the overshoot is discarded
        // because the branches below assign a new wait instead of adding to it.
        next_eye_wait -= UnityEngine.Time.deltaTime;

        if (next_eye_wait > 0){
            return;
        }

        //開いている時
        if (eye_open) {

            //閉じる
            eye_open      = false;
            next_eye_wait = 0.1f;
            ImageUtils.ChangeSprite (GameScript.GO["BigCharacter"].transform.Find( "eye"), character + "_" + expression + "_eye_close");


        //閉じている時
        }else{

            //開く
            eye_open      = true;
            // The int overload of Range excludes its top, so this halves 4, 5 or 6 with integer
            // division, and the eyes stay open 2 or 3 seconds against 0.1 closed.
            next_eye_wait = UnityEngine.Random.Range (4, 7) /2;
            ImageUtils.ChangeSprite (GameScript.GO["BigCharacter"].transform.Find( "eye"), character + "_" + expression + "_eye");
        }
    }

    public static void lip_action() {

        //SEが再生していない時
        if (!Sound.IsPlayingSE (SE.VOICE)) {
            // With no voice playing, the lip is put back to its open sprite every frame.
            // mouth_open and the timer are left as they were and resume when the voice starts
            // again.
            ImageUtils.ChangeSprite (GameScript.GO["BigCharacter"].transform.Find( "lip"), character + "_" + expression + "_lip");
            return;
        }

        next_mouth_wait -= UnityEngine.Time.deltaTime;

        if (next_mouth_wait > 0){
            return;
        }

        //開いている時
        if (mouth_open) {

            //閉じる
            ImageUtils.ChangeSprite (GameScript.GO["BigCharacter"].transform.Find( "lip"), character + "_" + expression + "_lip_close");
            mouth_open      = false;
            next_mouth_wait = 0.1f;

        //閉じている時
        }else{

            //開く
            ImageUtils.ChangeSprite (GameScript.GO["BigCharacter"].transform.Find( "lip"), character + "_" + expression + "_lip");
            mouth_open      = true;
            // This is 1 or 2 divided by 10f, so the mouth stays open 0.1 or 0.2 seconds between
            // 0.1-second closes.
            next_mouth_wait = UnityEngine.Random.Range (1, 3) / 10f;
        }
    }
}
