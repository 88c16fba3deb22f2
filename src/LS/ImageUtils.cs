using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	public static class ImageUtils
	{
		public static void ChangeSprite(this GameObject target, string spriteName)
		{
			target.GetComponent<UISprite>().spriteName = spriteName;
		}

		public static void ChangeSprite(this Transform target, string spriteName)
		{
			ChangeSprite(target.gameObject, spriteName);
		}

		/// <summary>
		/// Draws the value one digit a slot, the first slot holding the highest digit; each slot's
		/// sprite is named by its digit, "0" to "9".
		/// </summary>
		public static void SetImageNumbers(int value, Transform[] digits)
		{
			for (int i = digits.Length - 1; i >= 0; i--)
			{
				ChangeSprite(digits[i], (value % 10).ToString());
				value /= 10;
			}
		}

		/// <summary>
		/// Swaps the texture of the atlas on that object and the sprite data that maps it.
		/// </summary>
		public static void ChangeAtlasTexture(GameObject atlasObject, string texturePath, string textPath)
		{
			UIAtlas atlas = atlasObject.GetComponent<UIAtlas>();
			atlas.texture = Resources.Load<Texture>(texturePath);
			atlas.spriteData = Resources.Load<TextAsset>(textPath);
			if (LS.debugMode)
			{
				Debug.Log("atlas " + atlasObject.name + ": " + texturePath);
			}
		}
	}
}
