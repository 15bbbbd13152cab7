// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.IO;

/// <summary>One item: its type (an index into ItemClass.list) and its own state: quality and use.</summary>
public class ItemValue
{
	public static readonly ItemValue None = new ItemValue(0);

	public int type;
	public ushort Quality;
	public float UseTimes;
	/// <summary>How many uses the item has in all; UseTimes counts the ones used up.</summary>
	public int MaxUseTimes;
	public ItemValue[] Modifications = new ItemValue[0];
	/// <summary>Named values the item carries.</summary>
	public Dictionary<string, object> Metadata = new Dictionary<string, object>();

	public ItemValue()
	{
	}

	public ItemValue(int _type, bool _bCreateDefaultParts = false)
	{
		type = _type;
	}

	/// <summary>An item of a random quality between the two; the stand-in installs no mods.</summary>
	public ItemValue(int _type, int minQuality, int maxQuality, bool _bCreateDefaultModItems = false, string[] modsToInstall = null, float modInstallDescendingChance = 1f)
	{
		type = _type;
		Quality = (ushort)(minQuality + new System.Random().Next(maxQuality - minQuality + 1));
	}

	public ItemClass ItemClass => type >= 0 && type < ItemClass.list.Length ? ItemClass.list[type] : null;

	public bool HasQuality => ItemClass != null && ItemClass.HasQuality;

	public bool IsEmpty() => type == 0;

	/// <summary>The block a block item places (its item class has the block's name); air for other items.</summary>
	public BlockValue ToBlockValue() => ItemClass is ItemClassBlock ? Block.GetBlockValue(ItemClass.Name) : BlockValue.Air;

	public float PercentUsesLeft => MaxUseTimes > 0 ? 1f - UseTimes / MaxUseTimes : 0f;

	/// <summary>A modification (the item class is one).</summary>
	public bool IsMod => ItemClass != null && ItemClass.IsMod;

	public bool HasMetadata(string _key, TypedMetadataValue.TypeTag _typeTag = TypedMetadataValue.TypeTag.None) => Metadata.ContainsKey(_key);

	public object GetMetadata(string _key) => Metadata.TryGetValue(_key, out object value) ? value : null;

	public void SetMetadata(string _key, object _value, TypedMetadataValue.TypeTag _typeTag) => Metadata[_key] = _value;

	public ItemValue Clone()
	{
		var clone = (ItemValue)MemberwiseClone();
		clone.Modifications = (ItemValue[])Modifications.Clone();
		clone.Metadata = new Dictionary<string, object>(Metadata);
		return clone;
	}

	public void Write(BinaryWriter _bw)
	{
		_bw.Write(type);
		_bw.Write(Quality);
		_bw.Write(UseTimes);
	}

	public void Read(BinaryReader _br)
	{
		type = _br.ReadInt32();
		Quality = _br.ReadUInt16();
		UseTimes = _br.ReadSingle();
	}
}
