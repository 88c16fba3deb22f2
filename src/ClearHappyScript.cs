/*
 * Runs the ending screen for the "aliveclear" ending and mirrors the bad ending. Initialize
 * attaches the Title, review, "more", next and banner handlers to named objects in the layout.
 * OnChangeScenery makes the back key return to Title and sends an analytics clear event. It
 * differs from the bad ending only in the referrer tag of the "more" link and in the analytics
 * label.
 */
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public class ClearHappyScript : SceneryBase, ISceneryBase{
	public ClearHappyScript(string layoutName) : base(layoutName){}
	static string clearTargetPackage_AnalyticsTag1 = "DraculaEscVIP_yoko";
	static string clearTargetPackage_AnalyticsTag2 = "DraculaEscVIP_aliveclear";

	public void Initialize(){
		ClickEvent.SetOnClickEvent(Find("clear_button_top"),
		                           delegate(){
			Control.changeScenery("Title");
		},UIButtonMessage.Trigger.OnClick);
		
		// Uses the market: scheme with the package id from Globals, so the store app opens on the
		// page of this game.
		ClickEvent.SetOnClickEvent(Find("clear_button_review"),
		                           delegate(){
			Application.OpenURL("market://details?id="+com.dornetro.unityLibraries.LS.Globals.androidPackage);
		},UIButtonMessage.Trigger.OnClick);
		
		// Tagged "aliveclear" in all three referrer fields. The banner below keeps the shared yoko
		// tag, so a click there cannot be traced to either ending.
		ClickEvent.SetOnClickEvent(Find("clear_button_more"),
		                           delegate(){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.MIVATRA.dragonClicker&referrer=utm_source%3DDraculaEscVIP_aliveclear%26utm_medium%3DDraculaEscVIP_aliveclear%26utm_content%3DDraculaEscVIP_aliveclear");
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("clear_button_next"),
		                           delegate(){
			Application.OpenURL("http://moe.example/category.html?category=escape");
		},UIButtonMessage.Trigger.OnClick);
		
		ClickEvent.SetOnClickEvent(Find("banner"),
		                           delegate(){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.MIVATRA.dragonClicker&referrer=utm_source%3DDraculaEscVIP_yoko%26utm_medium%3DDraculaEscVIP_yoko%26utm_content%3DDraculaEscVIP_yoko");
		},UIButtonMessage.Trigger.OnClick);
	}
	
	public void OnChangeScenery(){

		Control.SetBackKeyEvent(delegate(){
			Control.changeScenery("Title");
		});
// Uses label "aliveclear", which sets this ending apart from the deadclear event in the bad
// ending.
dornetroUnityPlugin2.sendGoogleAnalyticsEvent ("director", "clear", "aliveclear");
	}
	
	public void Loop(){
	}
}
