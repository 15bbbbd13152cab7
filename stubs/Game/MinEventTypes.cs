// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The events an entity fires to its buffs and items.</summary>
public enum MinEventTypes
{
	onOtherLootOpen,
	onSelfBuffStart,
	onSelfBuffUpdate,
	onSelfBuffFinish,
	onSelfBuffRemove,
	onSelfPrimaryActionHit,
	onSelfPrimaryActionEnd,
	onSelfKilled,
	onOtherKilled,
	onBlockKilled,
	onSelfDied
}
