/*
 * Handles the hint coin popup and the coin balance kept on a point server. The popup has six child
 * panels, and each Display method activates exactly one before showing the layout and
 * repositioning the ad. The balance lives in coinCount_private, and only LoadFromServer writes it:
 * UseCoin and UPCoin call LoadFromServer after a successful server change, and the *ConnectConf
 * methods call it before moving on to the next screen or falling back to TitlePop. Every server
 * call passes appUUID, which Initialize builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.LS;

using Random = System.Random;

public class HintPop
{
	/// <summary>
	/// One shared utility instance, fetched at class load, serves every balance read, add and spend
	/// here.
	/// </summary>
	static LinkBlastPointServerUtils pointUtils = LinkBlastPointServerUtils.GetInstance();

	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

	/// <summary>
	/// A read failure sets this to 0 rather than leaving the last known value.
	/// </summary>
	private static int coinCount_private = 0;

	public static int coinCount
	{
		get {return coinCount_private;}
	}
	
	public static int coinGet = 1;
	public static int coinUseHint = 1;
	public static int coinUseHintMore = 3;

	/// <summary>
	/// Recomputed by CoinRest from Globals.count["hintCoin"] each time the remaining-coins panel
	/// opens.
	/// </summary>
	public static int hintCoinRest = 10;

	private static string appUUID = string.Empty;

	public static void Initialize()
	{
		// Built only while still empty, so calling Initialize again keeps the identifier from the
		// first call. It is the device UUID and the app id joined by "_".
		if (appUUID == string.Empty)
		{
			appUUID = com.dornetro.unityLibraries.LS.Globals.UUID + "_" + com.dornetro.unityLibraries.LS.Globals.dornetroAppId;
		}

		GO = GameObjectUtils.FindAllChildrenGameObject(Control.subLayouts["HintPop"]);

		// Both coin-get panels' yes buttons call the same launcher. Their no buttons close the
		// popup and restore the ad layout of the screen beneath it: HintList for a normal hint,
		// HintMore for an extended hint.
		ClickEvent.SetOnClickEvent(
			Control.subLayouts["HintPop"].transform.Find("hintCoinGet/hint_popup_yes"),
			() => {
				MainScript.launchOfferWall_metaps();
			}
		);

		ClickEvent.SetOnClickEvent(
			Control.subLayouts["HintPop"].transform.Find("hintCoinGet/hint_popup_no"),
			() => {
				HintList.SetAdPosition();
				Control.subLayouts["HintPop"].SetActive(false);
			}
		);


		ClickEvent.SetOnClickEvent(
			Control.subLayouts["HintPop"].transform.Find("hintMoreCoinGet/hint_popup_yes"),
			() => {
				MainScript.launchOfferWall_metaps();
			}
		);

		ClickEvent.SetOnClickEvent(
			Control.subLayouts["HintPop"].transform.Find("hintMoreCoinGet/hint_popup_no"),
			() => {
				HintMore.SetAdPosition();
				Control.subLayouts["HintPop"].SetActive(false);
			}
		);

		ClickEvent.SetOnClickEvent(
			Control.subLayouts["HintPop"].transform.Find("hintCoinUse/hint_popup_yes"),
			() => {

					// The hint unlock is recorded once the server accepts the spend, even if the
					// balance reload after it fails. A refused spend hides this popup and shows
					// TitlePop.
					UseCoin(coinUseHint, "hint",
					        () => {
								Globals.coins["coinUse_Hint" + HintList.hintNumber] = true;
								HintList.DisplayHintList();
								Control.subLayouts["HintPop"].SetActive(false);
					        },
					        () => {
								Control.subLayouts["HintPop"].SetActive(false);
								Control.subLayouts["TitlePop"].SetActive(true);
					        }
					       );
			}
		);

		ClickEvent.SetOnClickEvent(
			Control.subLayouts["HintPop"].transform.Find("hintCoinUse/hint_popup_no"),
			() => {
				HintList.SetAdPosition();
				Control.subLayouts["HintPop"].SetActive(false);
			}
		);

		ClickEvent.SetOnClickEvent(
			Control.subLayouts["HintPop"].transform.Find("hintMoreCoinUse/hint_popup_yes"),
			() => {
				// The extended-hint spend costs coinUseHintMore. On success it sets this hint's
				// coinUse_HintMore flag and redraws Hint, so DisplayHint now slides in the "after"
				// button instead of the "before" one.
				UseCoin(coinUseHintMore, "hintMore",
				        () => {
							Globals.coins["coinUse_HintMore" + HintList.hintNumber] = true;
							Hint.DisplayHint();
							Control.subLayouts["HintPop"].SetActive(false);
				        },
				        () => {
							Control.subLayouts["HintPop"].SetActive(false);
							Control.subLayouts["TitlePop"].SetActive(true);
				        }
				   );
			}
		);

		ClickEvent.SetOnClickEvent(
			Control.subLayouts["HintPop"].transform.Find("hintMoreCoinUse/hint_popup_no"),
			() => {
				HintMore.SetAdPosition();
				Control.subLayouts["HintPop"].SetActive(false);
			}
		);

		// The remaining-coins and completion panels each have only a close button, which returns
		// to the hint list's ad layout.
		ClickEvent.SetOnClickEvent(
			Control.subLayouts["HintPop"].transform.Find("hintCoinRest/hint_popup_batsu"),
			() => {
				HintList.SetAdPosition();
				Control.subLayouts["HintPop"].SetActive(false);
			}
		);
		
		ClickEvent.SetOnClickEvent(
			Control.subLayouts["HintPop"].transform.Find("hintCoinComp/hint_popup_batsu"),
			() => {
				HintList.SetAdPosition();
				Control.subLayouts["HintPop"].SetActive(false);
			}
		);


		
	}

	public static void DisplayCoinGet_Hint()
	{
		// Each Display method sets all six panels explicitly, so whichever panel an earlier call
		// left on is switched off.
		Control.subLayouts["HintPop"].transform.Find("hintCoinGet").gameObject.SetActive(true);
		Control.subLayouts["HintPop"].transform.Find("hintMoreCoinGet").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinUse").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintMoreCoinUse").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinComp").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinRest").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].SetActive(true);

		SetAdPosition();
	}

	public static void DisplayCoinGet_HintMore()
	{
		Control.subLayouts["HintPop"].transform.Find("hintCoinGet").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintMoreCoinGet").gameObject.SetActive(true);
		Control.subLayouts["HintPop"].transform.Find("hintCoinUse").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintMoreCoinUse").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinComp").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinRest").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].SetActive(true);

		SetAdPosition();
	}

	public static void DisplayCoinUse_Hint()
	{
		Control.subLayouts["HintPop"].transform.Find("hintCoinGet").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintMoreCoinGet").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinUse").gameObject.SetActive(true);
		Control.subLayouts["HintPop"].transform.Find("hintMoreCoinUse").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinComp").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinRest").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].SetActive(true);

		SetAdPosition();
	}

	public static void DisplayCoinUse_HintMore()
	{
		Control.subLayouts["HintPop"].transform.Find("hintCoinGet").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintMoreCoinGet").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinUse").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintMoreCoinUse").gameObject.SetActive(true);
		Control.subLayouts["HintPop"].transform.Find("hintCoinComp").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinRest").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].SetActive(true);

		SetAdPosition();
	}

	public static void DisplayCoinRest()
	{
		Control.subLayouts["HintPop"].transform.Find("hintCoinGet").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintMoreCoinGet").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinUse").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintMoreCoinUse").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinComp").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinRest").gameObject.SetActive(true);

		Control.subLayouts["HintPop"].SetActive(true);
		// Runs after the panel is active, so the two number images it fills are already visible.
		CoinRest();

		SetAdPosition();
	}

	public static void DisplayCoinComp()
	{
		Control.subLayouts["HintPop"].transform.Find("hintCoinGet").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintMoreCoinGet").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinUse").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintMoreCoinUse").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].transform.Find("hintCoinComp").gameObject.SetActive(true);
		Control.subLayouts["HintPop"].transform.Find("hintCoinRest").gameObject.SetActive(false);
		Control.subLayouts["HintPop"].SetActive(true);

		SetAdPosition();
	}

	public static void CoinRest()
	{
		// The remaining count is 10 minus the hintCoin counter. For example, a counter of 3 gives
		// 7, and a counter of 0 gives 10. A counter above 10 would give a negative value.
		if (Globals.count["hintCoin"] == 0)
		{
			hintCoinRest = 10;
		}
		else
		{
			hintCoinRest = 10 - Globals.count["hintCoin"];
		}

		ImageUtils.SetImageNumbers(hintCoinRest, new Transform[]
		{
			Control.subLayouts["HintPop"].transform.Find("hintCoinRest/restCoin/number1"),
			Control.subLayouts["HintPop"].transform.Find("hintCoinRest/restCoin/number2")});
	}

	public static void LoadFromServer(Action successAction, Action failedAction)
	{
		// The server call returns -1 to signal failure, and any other value is taken as the
		// balance. The call returns before the chosen callback runs, so both callbacks see the
		// updated coinCount.
		var result = pointUtils.GetPointByServer(appUUID);

		if (result != -1)
		{
			coinCount_private = result;

			successAction();
		}
		else
		{
			coinCount_private = 0;
			failedAction();
		}
	}

	/// <summary>
	/// After a successful add, the balance is fetched again instead of being adjusted locally. If
	/// that fetch fails, successAction still runs, as the add went through.
	/// </summary>
	public static void UPCoin(int upPoint, Action successAction, Action failedAction)
	{
		var result = pointUtils.ServerPointUp(upPoint, appUUID);

		switch (result)
		{
		// Only SUCCESS counts, and every other PointUpResult value goes to failedAction without
		// touching coinCount.
		case LinkBlastPointServerUtils.PointUpResult.SUCCESS:
			LoadFromServer(successAction, successAction);
			break;
		default:
			failedAction();
			break;
		}
	}

	public static void UseCoin(int usePoint, string tag, Action successAction, Action failedAction)
	{
		var random = new Random();

		// The key is a timestamp to ten-thousandths of a second, then "_" and a random double in
		// [0, 1). Two spends in the same tick still get different keys unless both draws match. It
		// is sent together with the tag.
		var eventKey = DateTime.Now.ToString("yyyyMMddHHmmss.ffff") + "_" + random.NextDouble();

		// The spend is sent to the server without checking coinCount locally first. The server's
		// yes or no alone decides which callback runs.
		var result = pointUtils.ServerPointUse(appUUID, usePoint, new string[]{tag, eventKey});

		if (result)
		{
			// A successful spend is followed by a fresh read, so coinCount reflects what the
			// server holds. The spend went through, so successAction runs even if the read fails.
			LoadFromServer(successAction, successAction);
		}
		else
		{
			failedAction();
		}

	}

	public static void NowPoint()
	{
		// The one balance is written into the two-digit displays of HintList, Hint and HintMore,
		// so all three screens agree after any read. A failed read shows TitlePop and leaves those
		// displays unchanged.
		LoadFromServer(
			() => {
				ImageUtils.SetImageNumbers(
					coinCount, 
					new Transform[]{
						Control.subLayouts["HintList"].transform.Find("nowPoint/number_1"),
						Control.subLayouts["HintList"].transform.Find("nowPoint/number_2")
					}
				);

				ImageUtils.SetImageNumbers(
					coinCount,
					new Transform[]{
						Control.subLayouts["Hint"].transform.Find("nowPoint/number_1"), 
						Control.subLayouts["Hint"].transform.Find("nowPoint/number_2")}
				);

				ImageUtils.SetImageNumbers(
					coinCount, 
					new Transform[]{
						Control.subLayouts["HintMore"].transform.Find("nowPoint/number_1"),
						Control.subLayouts["HintMore"].transform.Find("nowPoint/number_2")
					}
				);
			},
			() => {
				Control.subLayouts["TitlePop"].SetActive(true);
			}
		);
	}

	public static void StartConnectConf()
	{
		// StartConnectConf, ContinueConnectConf and HintConnectConf share one pattern. Each reads
		// the balance first and continues only if the server answered, otherwise showing TitlePop.
		LoadFromServer(
			() => {
				TitleScript.OnClick_Start();
			},
			() => {
				Control.subLayouts["TitlePop"].SetActive(true);
			}
		);
	}

	public static void ContinueConnectConf()
	{
		LoadFromServer(
			() => {
				TitleScript.OnClick_Continue();
			},
			() => {
				Control.subLayouts["TitlePop"].SetActive(true);
			}
		);
	}

	public static void HintConnectConf()
	{
		LoadFromServer(
			() => {
				// The hint list always reopens at its first page after this check.
				HintList.page = 1;
				HintList.DisplayHintList();
			},
			() => {
				Control.subLayouts["TitlePop"].SetActive(true);
			}
		);
	}

	public static void SetAdPosition()
	{
		var ad = AdManager.GetInstance();
		
		ad.HideAll();
		ad.ShowSelect(new string[]{"IMobileIconAd_bottom"});
		
		// This offset is for screens with the popup open. Closing a popup calls the underlying
		// screen's SetAdPosition to put the ad back.
		ad.Get("IMobileIconAd_bottom").Move(0, -220);
	}
}
