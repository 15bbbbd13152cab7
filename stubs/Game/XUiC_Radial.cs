// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>The radial menu: what it was opened with, as the player sees it.</summary>
public class XUiC_Radial : XUiController
{
	/// <summary>What it shows, in order: the entity or block it was set up for, or the menu's kind.</summary>
	public readonly List<object> Shown = new List<object>();

	public void Open() => IsOpen = true;

	public void SetCurrentEntityData(WorldBase _world, Entity _entity, ITileEntity _te, EntityAlive _entityFocusing) => Shown.Add(_entity);

	public void SetCurrentBlockData(World _world, Vector3i _blockPos, int _clrIdx, BlockValue _blockValue, EntityPlayerLocal _entityFocusing) => Shown.Add(_blockValue);

	public void SetupBlockShapeData() => Shown.Add("blockShapes");

	public void SetActivatableItemData(EntityPlayerLocal _epl) => Shown.Add("activatableItems");

	public void SetupToolbeltMenu(int _direction) => Shown.Add("toolbelt " + _direction);
}
