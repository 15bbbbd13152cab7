// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The trader's window; {showrestock} shows when the stock is restocked.</summary>
public class XUiC_TraderWindow : XUiController
{
	public bool restocks = true;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetBindingValue(ref string value, string bindingName)
	{
		if (bindingName == "showrestock")
		{
			value = restocks.ToString();
			return true;
		}
		return false;
	}
}
