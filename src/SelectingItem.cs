/// <summary>
/// Item numbers, named for the items: an item is item_N in the bag and item_get_N in the popup.
/// </summary>
public class SelectingItem
{
	public class Item
	{
		public const int com16_bougyosei_mikiri = 16;
		public const int key_blue = 17;
		public const int key_red = 19;
		public const int stone_block4 = 21;
		public const int book_water = 22;
		public const int ladle = 23;
		public const int aqua_garden = 24;
		public const int holy_water = 25;
		public const int hunter_sword = 26;
		public const int lever = 28;
	}
}
