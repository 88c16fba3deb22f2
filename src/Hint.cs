/*
 * Runs the hint detail screen. Initialize caches the Hint layout's children by name and wires its
 * buttons, so it must run before DisplayHint, which reads those cached entries. DisplayHint hides
 * the hint list and extended-hint layouts, shows this one, refreshes the coin balance through
 * HintPop.NowPoint, and swaps in the sprite for the current HintList.hintNumber. The per-hint
 * flags in Globals.coins decide which of the two extended-hint buttons slides in. The popups in
 * HintPop write those flags.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries.LS;

public class Hint
{
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
	private static string hintTargetPackage_AnalyticsTag = "DragonCastle_banner";

	public static void Initialize()
	{
		// GO is replaced here, not merged. Every later GO["..."] lookup throws
		// KeyNotFoundException if the layout lacks a child of that name.
		GO = GameObjectUtils.FindAllChildrenGameObject(Control.subLayouts["Hint"]);
		
		ClickEvent.SetOnClickEvent(
			GO["hint_back_arrow"], 
			() => {
				GameScript.SetAdPosition();
				Control.subLayouts["Hint"].SetActive(false);
			}
		);
		
		ClickEvent.SetOnClickEvent(
			GO["hint_back_list"], 
			() => {
				HintList.DisplayHintList();
			}
		);
		
		ClickEvent.SetOnClickEvent(
			GO["hint_more_hint_before"],
			() => {
				// HintPop.coinCount holds the balance from the last server read, compared against
				// a fixed threshold. A balance of 2 opens the get-coins panel, and a balance of 3
				// opens the spend panel.
				if (HintPop.coinCount <= 2)
				{
					HintPop.DisplayCoinGet_HintMore();
				}
				else
				{
					HintPop.DisplayCoinUse_HintMore();
				}

				HintPop.SetAdPosition();
			}
		);
		
		ClickEvent.SetOnClickEvent(
			GO["hint_more_hint_after"],
			() => {
				HintMore.SetAdPosition();
				HintMore.DisplayMoreHint();
			}
		);

		ClickEvent.SetOnClickEvent(GO["banner"], () => {
			// The referrer query string is URL-encoded ("%3D" is "=", "%26" is "&"), and it
			// carries the same tag as source, medium and content.
			Application.OpenURL(
				"https://play.google.com/store/apps/details?id=com.MIVATRA.dragonClicker&referrer=utm_source%3D" +
				hintTargetPackage_AnalyticsTag +
				"%26utm_medium%3D" +
				hintTargetPackage_AnalyticsTag +
				"%26utm_content%3D" +
				hintTargetPackage_AnalyticsTag
			);
		});
	}

	public static void DisplayHint()
	{
		SetAdPosition();
		HintPop.NowPoint();
		Control.subLayouts["HintList"].SetActive(false);
		Control.subLayouts["HintMore"].SetActive(false);
		Control.subLayouts["Hint"].SetActive(true);

		// Appending string.Empty turns the hint number into the event's label string.
		dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "hint", HintList.hintNumber + string.Empty);

		// The sprite name is built from the hint number, so hint 5 loads "hint_5".
		ImageUtils.ChangeSprite(GO["hint_text"], "hint_" + HintList.hintNumber);

		// A hint number with no entry reads as false, not unlocked. Only one of the two
		// extended-hint buttons is moved in.
		if (Globals.coins["coinUse_HintMore" + HintList.hintNumber] == false)
		{
			GameScript.ObjectMoveIn(GO["hint_more_hint_before"]);
			GameScript.ObjectMoveOut(GO["hint_more_hint_after"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO["hint_more_hint_before"]);
			GameScript.ObjectMoveIn(GO["hint_more_hint_after"]);
		}

		ImageUtils.ChangeSprite(GO["banner"], "banner1");
	}

	public static void SetAdPosition()
	{
		var ad = AdManager.GetInstance();
		
		ad.HideAll();
		// Every ad is hidden first, then only the bottom icon ad is shown and moved. Its vertical
		// offset here differs from the one HintPop uses for its popups.
		ad.ShowSelect(new string[]{"IMobileIconAd_bottom"});
		
		ad.Get("IMobileIconAd_bottom").Move(0, -365);
	}
}
