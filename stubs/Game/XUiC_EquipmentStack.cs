// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>One equipment slot of the character window: the item worn and its count label (stackValue).</summary>
public class XUiC_EquipmentStack : XUiController
{
	public ItemStack itemStack = new ItemStack();
	public XUiController stackValue;

	public override void Init()
	{
		base.Init();
		stackValue = GetChildById("stackValue");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (stackValue != null)
		{
			((XUiV_Label)stackValue.ViewComponent).Text = itemStack.count > 1 ? itemStack.count.ToString() : "";
		}
	}
}
