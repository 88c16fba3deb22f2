// Stand-in for NGUI, the UI toolkit the game draws with (not served by any registry): the widgets
// keep what the game sets on them, and the player prints it. Only the members called are here.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UIAtlas : MonoBehaviour
{
	public Texture texture;
	public TextAsset spriteData;
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
	}
}
