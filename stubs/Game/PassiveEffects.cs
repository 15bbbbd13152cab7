// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The stats that items, buffs and progression modify.</summary>
public enum PassiveEffects
{
	BlockDamageModifier,
	CanPickupSpecialBlocks,
	DamageModifier,
	DegradationMax,
	HealthMax,
	MagazineSize,
	MaxRange,
	MaxUseTimes,
	QuestTierMaxTurnIn,
	ModSlots,
	Speed,
	StaminaLossPerSecond,
	RoundsPerMinute,
	GameStage,
	DamageBonus,
	GeneralDamageResist,
	ExpGain,
	CriticalChance,
	ProjectileSticks,
	EquipmentHoldingKillXP
}
