using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	/// <summary>
	/// A scenery: one screen of the game, drawn in its own layout.
	/// </summary>
	public class SceneryBase
	{
		public GameObject selfLayout;

		public SceneryBase(string layoutName)
		{
			selfLayout = GameObject.Find(layoutName);
		}

		/// <summary>A child of the layout, by name or by a slash path.</summary>
		public GameObject Find(string path)
		{
			return selfLayout.transform.Find(path).gameObject;
		}
	}

	public interface ISceneryBase
	{
		/// <summary>Called once, at game start.</summary>
		void Initialize();

		/// <summary>Called each time the scenery is entered.</summary>
		void OnChangeScenery();

		/// <summary>Called every frame while the scenery is shown.</summary>
		void Loop();
	}
}
