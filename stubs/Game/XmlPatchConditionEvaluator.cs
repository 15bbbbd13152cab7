// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;
using NCalc;

/// <summary>Evaluates the conditions of the XML data patches; functions in them are handed to NCalcEvaluateFunction.</summary>
public class XmlPatchConditionEvaluator
{
	/// <summary>The game's own condition functions; the stand-in has none, so the result is left as it is.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void NCalcEvaluateFunction(string _name, FunctionArgs _args, bool _ignoreCase)
	{
	}
}
