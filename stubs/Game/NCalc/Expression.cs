// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Globalization;

namespace NCalc
{
	/// <summary>An expression of the data-patch conditions. The stand-in evaluates literals only: 'text', numbers, true and false.</summary>
	public class Expression
	{
		readonly string text;

		public Expression(string _expression)
		{
			text = _expression.Trim();
		}

		public object Evaluate()
		{
			if (text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\'')
			{
				return text.Substring(1, text.Length - 2);
			}
			if (bool.TryParse(text, out bool flag))
			{
				return flag;
			}
			return double.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}
