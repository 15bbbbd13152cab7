// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>What the traders share: the item they pay and are paid in.</summary>
public static class TraderInfo
{
	public static string CurrencyItem = "casinoCoin";
}
