// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The row of buttons under a backpack or container grid (sort, move all, ...): the host wires its own buttons in Init.</summary>
public class XUiC_ContainerStandardControls : XUiController
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void Init()
	{
		base.Init();
	}
}
