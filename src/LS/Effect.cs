namespace com.dornetro.unityLibraries.LS
{
	public class Effect
	{
		/// <summary>
		/// Covers the screen at once with the black sprite of the library's layout; GameStart
		/// lifts it.
		/// </summary>
		public static void InstantBlackOut()
		{
			UISprite black = LS.layout.GetComponent<UISprite>();
			black.atlas = LS.atlas;
			black.spriteName = "black";
			LS.layout.SetActive(true);
		}
	}
}
