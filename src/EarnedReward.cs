using System.Collections.Generic;

/// <summary>
/// One reward shown after a battle, a daily gacha or an inbox claim. type holds the item's Type
/// from the data model, compared with the constants below.
/// </summary>
public class EarnedReward
{
	public const string SIMPLE_REWARD = "simple";
	public const string SPECIAL_REWARD = "special";
	public const string INBOX_REWARD = "inbox";
	public const string COMING_SOON = "comingSoon";
	public const string THANKS_FOR_PLAY = "thanksForPlay";

	// Only the first reward decides the route after a battle, so special rewards come first and
	// the thanks-for-play one, which leaves for the region list, comes last.
	static readonly List<string> order = new List<string> { SPECIAL_REWARD, SIMPLE_REWARD, INBOX_REWARD, COMING_SOON, THANKS_FOR_PLAY };

	public string type;
	public int amount;
	public string itemId;
	public string itemName;
	public string spriteName;
	public bool comicValue;
	public int regionValueOnList;

	public static int SortRewards(EarnedReward a, EarnedReward b)
	{
		return order.IndexOf(a.type).CompareTo(order.IndexOf(b.type));
	}
}
