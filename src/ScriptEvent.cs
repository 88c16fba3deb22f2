/*
 * Carries out the commands of the event scripts. Each method gets the words of one command line,
 * where words[1] and words[2] are its arguments, as in "text Hello@ face". The three text modes
 * share one rule. Each one blanks the other two text areas and hides their character art. A
 * trailing "@" sets GameScript.eventPause and is cut off. Methods that touch room objects dispatch
 * on Globals.nowRoom to the room classes 1 to 8.
 */
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public class ScriptEvent {

	public static void text(string[] words) {
		GameScript.textAreaBig.text = "";
        GameScript.ObjectMoveOut (GameScript.GO ["BigCharacter"]);

		GameScript.textAreaOnly.text = "";
		GameScript.ObjectMoveOut (GameScript.GO ["NoCharacter"]);

        // When there is no text word, the text defaults to a single space. The trailing-character
        // check then still has a character to read.
        string str=" ";

         if(words.Length >= 2) { str = words[1]; }
         // For example, "Hello@" sets eventPause and displays "Hello".
         if(str.Substring(str.Length - 1, 1) == "@") {
             GameScript.eventPause = true;
             str = str.Substring(0, str.Length - 1);
         }
		GameScript.textArea.text = str;
	
	// The third word names a face. The small portrait takes the sprite "mini_" plus that name, so
	// "komari" becomes mini_komari.
	if (words.Length >= 3) {
			ImageUtils.ChangeSprite( GameScript.GO ["MiniCharacter"].transform.Find ("MiniFace"), "mini_" + words [2]);
			GameScript.ObjectMoveIn (GameScript.GO ["MiniCharacter"]);
     	} else {
			GameScript.ObjectMoveOut (GameScript.GO ["MiniCharacter"]);
		}
	}

	public static void textbig(string[] words) {
		GameScript.textArea.text = "";
		GameScript.ObjectMoveOut (GameScript.GO ["MiniCharacter"]);

		GameScript.textAreaOnly.text = "";
		GameScript.ObjectMoveOut (GameScript.GO ["NoCharacter"]);

		string str=" ";

		if(words.Length >= 2) { str = words[1]; }

		if(str.Substring(str.Length - 1, 1) == "@") {
			GameScript.eventPause = true;
			str = str.Substring(0, str.Length - 1);
		}

		GameScript.textAreaBig.text = str;

		// Here the face name goes to FaceAnimation.change_face, not to a sprite lookup.
		if (words.Length >= 3) {
			FaceAnimation.change_face(words [2]);
			GameScript.ObjectMoveIn (GameScript.GO ["BigCharacter"]);
		} else {
			GameScript.ObjectMoveOut (GameScript.GO ["BigCharacter"]);
		}
	}

	public static void textonly(string[] words) {
		GameScript.textArea.text = "";
		GameScript.ObjectMoveOut (GameScript.GO ["MiniCharacter"]);

		GameScript.textAreaBig.text = "";
		GameScript.ObjectMoveOut (GameScript.GO ["BigCharacter"]);		
		
		string str=" ";

		// The no-character panel only appears when there is text to show.
		if(words.Length >= 2) { str = words[1];
			GameScript.ObjectMoveIn (GameScript.GO ["NoCharacter"]);
		} else {
			GameScript.ObjectMoveOut (GameScript.GO ["NoCharacter"]);
		}

		if(str.Substring(str.Length - 1, 1) == "@") {
			GameScript.eventPause = true;
			str = str.Substring(0, str.Length - 1);
		}

		GameScript.textAreaOnly.text = str;
	}

	/// <summary>
	/// Accepts only the exact words "true" or "false". Anything else logs an error and leaves the
	/// flag unchanged. For example, "flag tapTextEvent true" sets tapTextEvent.
	/// </summary>
	public static void flag(string[] words) {
		if( words[2] == "true" ) Globals.flags[words[1]] = true;
		else if( words[2] == "false" ) Globals.flags[words[1]] = false;
        else Debug.LogError( "ScriptEvent : syntax error itemget true or false" );
	}

	/// <summary>
	/// Redraws whichever room is current. A room number outside 1 to 8 only logs an error.
	/// </summary>
	public static void CallChangeImagesByFlag() {
		if (Globals.nowRoom == 1)
		{
			Room1.ChangeImagesByFlag();
		}
		else if (Globals.nowRoom == 2)
		{
			Room2.ChangeImagesByFlag();
		}
		else if (Globals.nowRoom == 3)
		{
			Room3.ChangeImagesByFlag();
		}
		else if (Globals.nowRoom == 4)
		{
			Room4.ChangeImagesByFlag();
		}
		else if (Globals.nowRoom == 5)
		{
			Room5.ChangeImagesByFlag();
		}
		else if (Globals.nowRoom == 6)
		{
			Room6.ChangeImagesByFlag();
		}
		else if (Globals.nowRoom == 7)
		{
			Room7.ChangeImagesByFlag();
		}
		else if (Globals.nowRoom == 8)
		{
			Room8.ChangeImagesByFlag();
		}
		else
		{
			Debug.LogError("ScriptEvent : CallChangeImagesByFlag() script not found");
		}
	}

	/// <summary>
	/// For example, "voice s_32" plays Sound/Voice/s_32 on the voice channel.
	/// </summary>
	public static void voice(string[] words) {
        Sound.PlaySE("Sound/Voice/" + words[1], SoundMode.Voice, 1f);
	}

	public static void se(string[] words) {
        Sound.PlaySE("Sound/" + words[1], SoundMode.SE, 1f);
	}

	/// <summary>
	/// Looks up the object by name in the current room's GO map. Outside rooms 1 to 8 this does
	/// nothing and logs nothing, unlike CallChangeImagesByFlag.
	/// </summary>
	public static void objectmovein(string[] words) {
		if (Globals.nowRoom == 1)
		{
			GameScript.ObjectMoveIn (Room1.GO [words [1]]);
		}
		else if (Globals.nowRoom == 2)
		{
			GameScript.ObjectMoveIn (Room2.GO [words [1]]);
		}
		else if (Globals.nowRoom == 3)
		{
			GameScript.ObjectMoveIn (Room3.GO [words [1]]);
		}
		else if (Globals.nowRoom == 4)
		{
			GameScript.ObjectMoveIn (Room4.GO [words [1]]);
		}
		else if (Globals.nowRoom == 5)
		{
			GameScript.ObjectMoveIn (Room5.GO [words [1]]);
		}
		else if (Globals.nowRoom == 6)
		{
			GameScript.ObjectMoveIn (Room6.GO [words [1]]);
		}
		else if (Globals.nowRoom == 7)
		{
			GameScript.ObjectMoveIn (Room7.GO [words [1]]);
		}
		else if (Globals.nowRoom == 8)
		{
			GameScript.ObjectMoveIn (Room8.GO [words [1]]);
		}
	}

	public static void objectmoveout(string[] words) {
		if (Globals.nowRoom == 1)
		{
			GameScript.ObjectMoveOut (Room1.GO [words [1]]);
		}
		else if (Globals.nowRoom == 2)
		{
			GameScript.ObjectMoveOut (Room2.GO [words [1]]);
		}
		else if (Globals.nowRoom == 3)
		{
			GameScript.ObjectMoveOut (Room3.GO [words [1]]);
		}
		else if (Globals.nowRoom == 4)
		{
			GameScript.ObjectMoveOut (Room4.GO [words [1]]);
		}
		else if (Globals.nowRoom == 5)
		{
			GameScript.ObjectMoveOut (Room5.GO [words [1]]);
		}
		else if (Globals.nowRoom == 6)
		{
			GameScript.ObjectMoveOut (Room6.GO [words [1]]);
		}
		else if (Globals.nowRoom == 7)
		{
			GameScript.ObjectMoveOut (Room7.GO [words [1]]);
		}
		else if (Globals.nowRoom == 8)
		{
			GameScript.ObjectMoveOut (Room8.GO [words [1]]);
		}
	}

	/// <summary>
	/// For example, "itemgetwindow 25" shows sprite item_get_25. Room8 sets the same sprite
	/// directly when the sword is picked up.
	/// </summary>
	public static void itemgetwindow(string[] words) {
		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_" + words[1]);
		Control.subLayouts["ItemGet"].SetActive(true);
        Sound.PlaySE("Sound/Item_Get", SoundMode.SE, 1f);
	}
}
