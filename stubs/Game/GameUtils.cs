// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.IO;
using UnityEngine;

public static class GameUtils
{
	/// <summary>Reads a stack array as it is written: its length (ushort), then each stack.</summary>
	public static ItemStack[] ReadItemStack(BinaryReader _br)
	{
		var stacks = new ItemStack[_br.ReadUInt16()];
		for (int i = 0; i < stacks.Length; i++)
		{
			stacks[i] = new ItemStack().Read(_br);
		}
		return stacks;
	}

	/// <summary>Set while the game runs as the world editor, or as a playtest of a prefab.</summary>
	public static bool worldEditor;
	public static bool playtesting;

	public static bool IsWorldEditor() => worldEditor;

	public static bool IsPlaytesting() => playtesting;

	/// <summary>The first transform named _name below _parent, searched depth first.</summary>
	public static Transform FindDeepChild(Transform _parent, string _name) => _parent.FindInChilds(_name);

	/// <summary>World time runs 1000 ticks an hour, 24000 a day; day 1 starts at tick 0.</summary>
	public static int WorldTimeToDays(ulong _worldTime) => (int)(_worldTime / 24000UL) + 1;

	public static int WorldTimeToHours(ulong _worldTime) => (int)(_worldTime / 1000UL % 24UL);

	public static int WorldTimeToMinutes(ulong _worldTime) => (int)(_worldTime % 1000UL * 60UL / 1000UL);

	public static (int Days, int Hours, int Minutes) WorldTimeToElements(ulong _worldTime) => (WorldTimeToDays(_worldTime), WorldTimeToHours(_worldTime), WorldTimeToMinutes(_worldTime));

	public static ItemValue[] ReadItemValueArray(BinaryReader _br)
	{
		var values = new ItemValue[_br.ReadUInt16()];
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = new ItemValue();
			values[i].Read(_br);
		}
		return values;
	}

	public static void WriteItemValueArray(BinaryWriter _bw, ItemValue[] _values)
	{
		_bw.Write((ushort)_values.Length);
		foreach (ItemValue value in _values)
		{
			value.Write(_bw);
		}
	}

	/// <summary>The root of the model a hit belongs to: for an entity's part (tag E_...) the top of its transforms, else the transform itself.</summary>
	public static Transform GetHitRootTransform(string _tag, Transform _hitTransform)
	{
		if (_hitTransform == null || _tag == null || !_tag.StartsWith("E_"))
		{
			return _hitTransform;
		}
		Transform root = _hitTransform;
		while (root.parent != null)
		{
			root = root.parent;
		}
		return root;
	}

	/// <summary>Whether the hit's tag is a block's (B_...) or the terrain's (T_...).</summary>
	public static bool IsBlockOrTerrain(string _tag) => _tag != null && (_tag.StartsWith("B_") || _tag.StartsWith("T_"));
}
