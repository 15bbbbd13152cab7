// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

/// <summary>A trader's saved state: which trader, when its stock was last renewed, and its stock.</summary>
public class TraderData
{
	public static byte FileVersion = 1;

	public int TraderID = -1;
	public ulong lastInventoryUpdate;
	public List<ItemStack> PrimaryInventory = new List<ItemStack>();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Read(byte _version, BinaryReader _br)
	{
		TraderID = _br.ReadInt32();
		lastInventoryUpdate = _br.ReadUInt64();
		_br.ReadByte();
		ReadInventoryData(_br);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Write(BinaryWriter _bw)
	{
		_bw.Write(TraderID);
		_bw.Write(lastInventoryUpdate);
		_bw.Write(FileVersion);
		WriteInventoryData(_bw);
	}

	/// <summary>The stock: a count, then each stack's item type and count.</summary>
	public void ReadInventoryData(BinaryReader _br)
	{
		PrimaryInventory.Clear();
		int stacks = _br.ReadInt32();
		for (int i = 0; i < stacks; i++)
		{
			int type = _br.ReadInt32();
			PrimaryInventory.Add(new ItemStack(new ItemValue(type), _br.ReadInt32()));
		}
	}

	public void WriteInventoryData(BinaryWriter _bw)
	{
		_bw.Write(PrimaryInventory.Count);
		foreach (ItemStack stack in PrimaryInventory)
		{
			_bw.Write(stack.itemValue.type);
			_bw.Write(stack.count);
		}
	}
}
