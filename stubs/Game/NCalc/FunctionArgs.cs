// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace NCalc
{
	/// <summary>A function call in an expression: its arguments, and the result the function sets.</summary>
	public class FunctionArgs
	{
		public Expression[] Parameters = new Expression[0];
		public object Result;
	}
}
