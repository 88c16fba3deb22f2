using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	/// <summary>
	/// Entry of the library: keeps its own layout and atlas, starts the game at the first scenery
	/// and runs every frame of the current one.
	/// </summary>
	public class LS
	{
		public static bool debugMode = false;

		// Layout_LS carries the library's own black-out, drawn from its own atlas.
		public static GameObject layout;
		public static UIAtlas atlas;

		public static void Set_LS_Layout(GameObject layoutObject)
		{
			layout = layoutObject;
		}

		public static void Set_LS_AtlasFromHierarchy(UIAtlas layoutAtlas)
		{
			atlas = layoutAtlas;
		}

		/// <summary>
		/// Initializes every registered scenery once, so each can reach the others' objects, then
		/// shows the first scenery and lifts the black-out.
		/// </summary>
		public static void GameStart()
		{
			foreach (ISceneryBase scenery in Control.scripts.Values)
			{
				scenery.Initialize();
			}
			Control.changeScenery(Control.gameFirstScenery);
			layout.SetActive(false);
		}

		/// <summary>
		/// Runs the back-key action when the key is pressed, then the current scenery's frame.
		/// </summary>
		public static void Loop()
		{
			if (Input.GetKeyDown(KeyCode.Escape) && Control.backKeyEvent != null)
			{
				Control.backKeyEvent();
			}
			Control.scripts[Control.nowScenery].Loop();
		}
	}
}
