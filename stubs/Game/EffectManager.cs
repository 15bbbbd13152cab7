// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Works out a stat: the value given plus what the entity adds to it and what the item adds (for the tags asked, or untagged without tags).</summary>
public static class EffectManager
{
	public static float GetValue(PassiveEffects _passiveEffect, ItemValue _originalItemValue = null, float _originalValue = 0f, EntityAlive _entity = null, Recipe _recipe = null, FastTags<TagGroup.Global> tags = default, bool calcEquipment = true, bool calcHoldingItem = true, bool calcProgression = true, bool calcBuffs = true, bool calcChallenges = true, int craftingTier = 1, bool useMods = true, bool _useDurability = false)
	{
		float value = _originalValue;
		if (_entity != null && _entity.passiveEffects.TryGetValue(_passiveEffect, out float fromEntity))
		{
			value += fromEntity;
		}
		ItemClass itemClass = _originalItemValue?.ItemClass;
		if (itemClass == null)
		{
			return value;
		}
		var tagNames = tags.GetTagNames();
		if (tagNames.Count == 0)
		{
			tagNames.Add("");
		}
		foreach (string tag in tagNames)
		{
			value += itemClass.Effects.TryGetValue((_passiveEffect, tag), out float add) ? add : 0f;
		}
		return value;
	}
}
