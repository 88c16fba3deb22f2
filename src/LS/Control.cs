using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	/// <summary>
	/// Registry of the sceneries, their layouts and the sub-layouts, and the switch between them.
	/// </summary>
	public class Control
	{
		public static Dictionary<string, GameObject> layouts = new Dictionary<string, GameObject>();
		public static Dictionary<string, ISceneryBase> scripts = new Dictionary<string, ISceneryBase>();
		public static Dictionary<string, GameObject> subLayouts = new Dictionary<string, GameObject>();

		public static string gameFirstScenery;
		public static string nowScenery;
		public static Action backKeyEvent;

		public static void SetChildrenActive(GameObject parent, bool active)
		{
			for (int i = 0; i < parent.transform.childCount; i++)
			{
				parent.transform.GetChild(i).gameObject.SetActive(active);
			}
		}

		/// <summary>
		/// Hides every layout and sub-layout, shows the named scenery's layout, then calls its
		/// OnChangeScenery, which opens what that scenery needs.
		/// </summary>
		public static void changeScenery(string sceneryName)
		{
			foreach (GameObject layout in layouts.Values)
			{
				layout.SetActive(false);
			}
			foreach (GameObject subLayout in subLayouts.Values)
			{
				subLayout.SetActive(false);
			}
			layouts[sceneryName].SetActive(true);
			nowScenery = sceneryName;
			scripts[sceneryName].OnChangeScenery();
		}

		/// <summary>Replaces the action that the device back key runs.</summary>
		public static void SetBackKeyEvent(Action backKeyAction)
		{
			backKeyEvent = backKeyAction;
		}
	}
}
