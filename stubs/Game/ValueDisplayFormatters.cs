// Stand-in for the host game's API, written from the mod's calls, not the game's code.

public static class ValueDisplayFormatters
{
	static readonly (int value, string numeral)[] numerals = { (1000, "M"), (900, "CM"), (500, "D"), (400, "CD"), (100, "C"), (90, "XC"), (50, "L"), (40, "XL"), (10, "X"), (9, "IX"), (5, "V"), (4, "IV"), (1, "I") };

	/// <summary>A distance in metres: "12 m", or "1.5 km" from 1000 on.</summary>
	public static string Distance(float _distance) => _distance < 1000f ? (int)_distance + " m" : (_distance / 1000f).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " km";

	/// <summary>The number in Roman numerals (0 and below: "").</summary>
	public static string RomanNumber(int _value)
	{
		string text = "";
		foreach ((int value, string numeral) in numerals)
		{
			for (; _value >= value; _value -= value)
			{
				text += numeral;
			}
		}
		return text;
	}
}
