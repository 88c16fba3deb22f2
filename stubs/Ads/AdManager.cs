// Stand-in for the maker's ad manager and its ad networks (i-mobile icons and banner, the in-house
// web-view ad, full-screen and quit-confirmation ads). No ad service is reachable here: this prints
// which slots the game shows and where it puts them.
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IAdParamSet
{
	string key { get; }
}

public class IMobileIconAd
{
	public class ParamSet : IAdParamSet
	{
		public string key { get; set; }
		public int android_mediaId, android_spotId, iOS_mediaId, iOS_spotId;
		public bool titleEnable;
		public int x, y, width, height, iconNums, size;
	}
}

public class IMobileBannerAd
{
	public class ParamSet : IAdParamSet
	{
		public string key { get; set; }
		public int android_mediaId, android_spotId, iOS_mediaId, iOS_spotId;
	}
}

public class DornetroWebViewAd
{
	public class ParamSet : IAdParamSet
	{
		public string key { get; set; }
		public int height, y;
	}
}

/// <summary>One registered ad slot.</summary>
public class AdSlot
{
	public string key;

	/// <summary>Places the slot at an absolute position.</summary>
	public void Move(int x, int y)
	{
		Console.WriteLine("ad " + key + " at " + x + "," + y);
	}
}

public class AdManager
{
	static AdManager instance;

	readonly List<AdSlot> slots = new List<AdSlot>();

	public static AdManager GetInstance()
	{
		if (instance == null) instance = new AdManager();
		return instance;
	}

	public void Init(int osParam)
	{
	}

	public void Add(IAdParamSet[] paramSets)
	{
		foreach (IAdParamSet paramSet in paramSets)
		{
			slots.Add(new AdSlot { key = paramSet.key });
		}
	}

	public AdSlot Get(string key)
	{
		return slots.Find(slot => slot.key == key);
	}

	public void HideAll()
	{
		ShowSelect(new string[0]);
	}

	/// <summary>Shows exactly the slots named.</summary>
	public void ShowSelect(string[] keys)
	{
		List<string> shown = new List<string>();
		foreach (AdSlot slot in slots)
		{
			if (Array.IndexOf(keys, slot.key) >= 0) shown.Add(slot.key);
		}
		Console.WriteLine("ads shown: " + (shown.Count == 0 ? "none" : string.Join(", ", shown)));
	}
}

public class FullScreenRectangleAd
{
	public static void Show() { Console.WriteLine("ad full-screen rectangle shown"); }
}

public class AppStartTimeRectangleAd
{
	public static bool waitingFirstLoop;
}

public class FiveStarReview
{
	public static bool waitingFirstLoop;
}

public class AppFinishTimeConfirmAd
{
	/// <summary>The quit confirmation; here it is always confirmed, and the app quits.</summary>
	public static void Run()
	{
		Console.WriteLine("ad finish-time confirmation: quit");
		Application.Quit();
	}
}

/// <summary>The maker's native plugin: screen fitting, ad set-up, analytics and the offer wall.</summary>
public class dornetroUnityPlugin2
{
	public static int BASE_WIDTH;
	public static int BASE_HEIGHT;

	public static void Initialize()
	{
	}

	public static void setStageSizeFitBaseSize(GameObject camera)
	{
	}

	public static void initIMobileFullScreenAd(int androidMediaId, int androidSpotId, int iOSMediaId, int iOSSpotId, int interval)
	{
	}

	public static void initialize_metaps(string appId, string clientId, string secret, bool testMode)
	{
	}

	public static void startGoogleAnalyticsCombo(string trackingId, string unused)
	{
	}

	public static void sendGoogleAnalyticsEvent(string category, string action, string label)
	{
		Console.WriteLine("analytics: " + category + " " + action + " " + label);
	}

	/// <summary>Opens the offer wall that sells points; it grants nothing here.</summary>
	public static void launchOfferWall_metaps(string userId, string scenarioId)
	{
		Console.WriteLine("offer wall opened for " + userId);
	}
}
