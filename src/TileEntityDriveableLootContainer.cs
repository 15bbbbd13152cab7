/*
 * Defines a loot container tile entity for a placed vehicle block. Besides its loot, it stores the
 * vehicle's health, durability, thirteen per-part percentages and the array of installed parts.
 * read and write append these values after the base container data in a fixed order.
 * InitRepairableVehicleParts derives health from the block's vehicle item, rolls a random starting
 * durability and sizes the parts array to the block's vehicle type. The parts array can also be
 * replaced or fetched directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

public class TileEntityDriveableLootContainer : TileEntityLootContainer
{
	public float Durability;
	public float baseDurability;
	public float maxDurability;

	public float vehicleHealth;
	public float baseVehicleHealth;
	
	public float GasPerc;
	public float OilPerc;
	public float FLHeadlightPerc;
	public float FRHeadlightPerc;
	public float EnginePerc;
	public float BatteryPerc;
	public float CarburetorPerc;
	public float AltenatorPerc;
	public float TransmissionPerc;
	public float FLTirePerc;
	public float FRTirePerc;
	public float RLTirePerc;
	public float RRTirePerc;
	
	/// <summary>
	/// Set from the tile's block value; InitRepairableVehicleParts reassigns it as a
	/// BlockVehicleRebirth.
	/// </summary>
	public Block block = null;

	public ItemValue[] itemValues = new ItemValue[0];

	public TileEntityDriveableLootContainer(Chunk _chunk) : base(_chunk)
	{
		block = this.blockValue.Block;
		
		for (int i = 0; i < itemValues.Length; i++)
		{
			itemValues[i] = ItemValue.None;
		}

		Durability = 0.0f;
		baseDurability = 0.0f;
		maxDurability = 0.0f;

		vehicleHealth = 0.0f;
		baseVehicleHealth = 0.0f;
		
		GasPerc = 0.0f;
		OilPerc = 0.0f;
		FLHeadlightPerc = 0.0f;
		FRHeadlightPerc = 0.0f;
		EnginePerc = 0.0f;
		BatteryPerc = 0.0f;
		CarburetorPerc = 0.0f;
		AltenatorPerc = 0.0f;
		TransmissionPerc = 0.0f;
		FLTirePerc = 0.0f;
		FRTirePerc = 0.0f;
		RLTirePerc = 0.0f;
		RRTirePerc = 0.0f;
	}

	/// <summary>
	/// If the parts array cannot be read, the method returns at once and every later field keeps
	/// its current value.
	/// </summary>
	public override void read(PooledBinaryReader _br, TileEntity.StreamModeRead _eStreamMode)
	{
		base.read(_br, _eStreamMode);
		try
		{
			this.itemValues = GameUtils.ReadItemValueArray(_br);
		}
		catch
		{
			return;
		}

		Durability = _br.ReadSingle();
		baseDurability = _br.ReadSingle();
		maxDurability = _br.ReadSingle();

		vehicleHealth = _br.ReadSingle();
		baseVehicleHealth = _br.ReadSingle();

		GasPerc = _br.ReadSingle();
		OilPerc = _br.ReadSingle();
		FLHeadlightPerc = _br.ReadSingle();
		FRHeadlightPerc = _br.ReadSingle();
		EnginePerc = _br.ReadSingle();
		BatteryPerc = _br.ReadSingle();
		CarburetorPerc = _br.ReadSingle();
		AltenatorPerc = _br.ReadSingle();
		TransmissionPerc = _br.ReadSingle();
		FLTirePerc = _br.ReadSingle();
		FRTirePerc = _br.ReadSingle();
		RLTirePerc = _br.ReadSingle();
		RRTirePerc = _br.ReadSingle();
	}

	/// <summary>
	/// Writes in the order read expects: the parts array, three durability values, two health
	/// values, then the thirteen percentages.
	/// </summary>
	public override void write(PooledBinaryWriter stream, TileEntity.StreamModeWrite _eStreamMode)
	{
		base.write(stream, _eStreamMode);
		GameUtils.WriteItemValueArray(stream, this.itemValues);
		
		stream.Write(Durability);
		stream.Write(baseDurability);
		stream.Write(maxDurability);
		
		stream.Write(vehicleHealth);
		stream.Write(baseVehicleHealth);
		
		stream.Write(GasPerc);
		stream.Write(OilPerc);
		stream.Write(FLHeadlightPerc);
		stream.Write(FRHeadlightPerc);
		stream.Write(EnginePerc);
		stream.Write(BatteryPerc);
		stream.Write(CarburetorPerc);
		stream.Write(AltenatorPerc);
		stream.Write(TransmissionPerc);
		stream.Write(FLTirePerc);
		stream.Write(FRTirePerc);
		stream.Write(RLTirePerc);
		stream.Write(RRTirePerc);
	}

	/// <summary>
	/// Does nothing unless the block defines VehicleType.
	/// </summary>
	public void InitRepairableVehicleParts()
	{
		block = this.blockValue.Block as BlockVehicleRebirth;
		GameRandom random = new GameRandom();

		if(block.Properties.Values.ContainsKey("VehicleType"))
		{
			// The seed adds the frame count to the truncated high-resolution timestamp; unchecked
			// lets the sum wrap instead of throwing.
			random.SetSeed(unchecked((int)Stopwatch.GetTimestamp() + GameManager.frameCount));

			int vehicleMaxHealth = 0;

			// Maximum health comes from the HealthMax passive effect of the item named by
			// vehicle_entity_class plus "Placeable". With no such property or item, it stays 0.
			if(block.Properties.Values.ContainsKey("vehicle_entity_class"))
			{
				ItemValue item;
				item = ItemClass.GetItem(block.Properties.Values["vehicle_entity_class"] + "Placeable", false);
				if (item != null)
				{
					vehicleMaxHealth = (int)EffectManager.GetValue(PassiveEffects.HealthMax, item, 0f, null, null, item.ItemClass != null ? item.ItemClass.ItemTags : FastTags<TagGroup.Global>.none, true, true, true, true, true, 1, false, false);
				}
			}

			this.vehicleHealth = vehicleMaxHealth;
			this.baseVehicleHealth = vehicleHealth;
			this.maxDurability = vehicleHealth;
			// Starting durability is a random share of health between the two spawn percentages;
			// for example, health 1000 with 0.2 and 0.5 gives a value from 200 to 500.
			this.baseDurability = random.RandomRange(Convert.ToSingle(block.Properties.Values["spawn_min_repaired_percent"]) * vehicleHealth, Convert.ToSingle(block.Properties.Values["spawn_max_repaired_percent"]) * vehicleHealth);
			this.Durability = this.baseDurability;

			List < RepairableVehicleSlotsEnum > VehicleParts = RebirthVariables.localVehicleTypes[block.Properties.Values["VehicleType"]];

			// One slot per part of the vehicle type, with every slot set to None by the loop
			// below.
			this.itemValues = new ItemValue[VehicleParts.Count];

			RepairableVehicleSlotsEnum curSlot;
			foreach (RepairableVehicleSlotsEnum vehiclePart in VehicleParts)
			{
				ItemValue vehiclePartItem = ItemClass.GetItem(RebirthVariables.localVehicleParts[vehiclePart].itemName);
				DictionarySave<string, string> dict = vehiclePartItem.ItemClass.Properties.Values;

				curSlot = (RepairableVehicleSlotsEnum)Enum.Parse(typeof(RepairableVehicleSlotsEnum), dict["VehicleSlot"]);

				for (int i = 0; i < VehicleParts.Count; i++)
				{
					random.SetSeed(unchecked((int)Stopwatch.GetTimestamp() + GameManager.frameCount + i));

					this.itemValues[i] = ItemValue.None;
				}
			}

			float damageValue = 0.0f;
			// Health rises for each non-empty part whose name matches a part of the type. The
			// amount grows with its unused share of uses, its quality and that part's durability
			// per quality level.
			foreach (ItemValue VARIABLE in this.itemValues)
			{
				if (VARIABLE != ItemValue.None)
				{
					string itemName = VARIABLE.ItemClass.GetItemName();
					foreach (RepairableVehicleSlotsEnum check in VehicleParts)
					{
						if (RebirthVariables.localVehicleParts[check].itemName == itemName)
						{
							damageValue += ((VARIABLE.MaxUseTimes - VARIABLE.UseTimes) / VARIABLE.MaxUseTimes) * RebirthVariables.localVehicleParts[check].durabilityPerQuality * VARIABLE.Quality;
							break;
						}
					}
				}
			}

			this.vehicleHealth += damageValue;
		
			// Flags the tile entity as changed after the new values are set.
			setModified();
		}
	}

	public void SetRepairableVehicleParts(ItemValue[] newItemValues)
	{
		// Keeps the caller's array itself, so later edits to that array affect this container.
		itemValues = newItemValues;
	}

	public ItemValue[] GetRepairableVehicleParts()
	{
		return itemValues;
	}

	public override TileEntityType GetTileEntityType()
	{
		return (TileEntityType)243;
	}
}
