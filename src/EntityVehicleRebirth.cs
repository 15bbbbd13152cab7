/*
 * Defines a drivable vehicle entity that also carries a health value, an array of installed parts,
 * oil and body durability figures, and an auto-loot switch, saving them after the base jeep data.
 * The switch lives in the buff custom variable $autoLoot: Read copies the saved flag into it, and
 * Write copies it back into the field before writing. When the vehicle enters the world with a
 * one-entry parts array, that array is resized to the part list of its VehicleType. While nobody
 * drives the vehicle, the server periodically pulls items from nearby loot containers into its bag
 * on the owner's behalf.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Timers;

public class EntityVehicleRebirth : EntityVJeep
{
	/// <summary>
	/// Starts at 1 and is set to the class's maximum health by Init.
	/// </summary>
	public override int Health 
	{
	    get;
	    set;
	} = 1;
    
	public ItemValue[] itemValues = new ItemValue[0]; // parts put in vehicle
    
	public float OilPerc = 0f;
	public float bodyDurability = 0f;
	public float baseBodyDurability = 0f;
	public float maxBodyDurability = 0f;

	public bool autoLoot = false;
	/// <summary>
	/// Seconds between auto-loot passes. Update re-rolls it to 5–8 on each pass and sets it to 15
	/// when a pass leaves items behind.
	/// </summary>
	public int autoLootTick = 10;
	/// <summary>
	/// Time.time of the last auto-loot pass.
	/// </summary>
	public float autoLootCheck = 0f; 
	
	public int vehicleDumpTick = 5;
	public float vehicleDumpCheck = 0f;

	public float SpeedBoostMultiplier = 1f;

	public EntityVehicleRebirth()
	{
	}

	public override void Init(int _entityClass)
	{
		base.Init(_entityClass);
		this.Health = GetMaxHealth();
	}

	/// <summary>
	/// Fields are read in the order Write stores them; changing one side without the other shifts
	/// every later value.
	/// </summary>
	public override void Read(byte _version, BinaryReader _br)
	{
		base.Read(_version, _br);
		this.Health = _br.ReadInt32();
		this.itemValues = GameUtils.ReadItemValueArray(_br);
		this.OilPerc = _br.ReadSingle();
		this.bodyDurability = _br.ReadSingle();
		this.baseBodyDurability = _br.ReadSingle();
		this.maxBodyDurability = _br.ReadSingle();

		this.autoLoot = _br.ReadBoolean();

		if(autoLoot)
			this.Buffs.SetCustomVar("$autoLoot", 1f, true);
		else
			this.Buffs.SetCustomVar("$autoLoot", 0f, true);
	}

	public override void Write(BinaryWriter _bw, bool _bNetworkWrite)
	{
		base.Write(_bw, _bNetworkWrite);
		_bw.Write(this.Health);

		GameUtils.WriteItemValueArray(_bw, this.itemValues);
		_bw.Write(this.OilPerc);
		_bw.Write(this.bodyDurability);
		_bw.Write(this.baseBodyDurability);
		_bw.Write(this.maxBodyDurability);

		// The buff variable is the live source of the flag, so the field is refreshed from it
		// before being saved.
		int autoLoot;
		autoLoot = (int)this.Buffs.GetCustomVar("$autoLoot", 0f);
		if(autoLoot == 1)
			this.autoLoot = true;
		else
			this.autoLoot = false;
		
		_bw.Write(this.autoLoot);
	}

	public override void OnAddedToWorld()
	{
		base.OnAddedToWorld();
		
		// Only a one-slot parts array is treated as unset. It is replaced by one None entry per
		// part slot of the vehicle type; for example, a type listing four slots gets four empty
		// slots.
		if(this.itemValues.Length == 1 && this.EntityClass.Properties.Values.ContainsKey("VehicleType"))
		{
			string vehicleType;
			vehicleType = this.EntityClass.Properties.Values["VehicleType"];
			ItemValue[] _entityTest = new ItemValue[]{ItemValue.None};
			
			List<RepairableVehicleSlotsEnum> VehicleParts = RebirthVariables.localVehicleTypes[vehicleType];
			
			this.itemValues = new ItemValue[VehicleParts.Count];

			foreach (string key in RebirthVariables.localVehicleTypes.Keys)
			{
				if(key == vehicleType)
				{
					List<RepairableVehicleSlotsEnum> typeList = RebirthVariables.localVehicleTypes[key];
					for (int i = 0; i < typeList.Count; i++)
					{
						this.itemValues[i] = ItemValue.None;
					}
					break;
				}
			}
		}
	}
	
	public override void UpdateWheelsSteering()
	{
        // With more than two wheels, the first two wheels steer. With two or fewer, only wheel 0
        // steers and the rest are held straight.
        if(wheels.Length > 2)
        {
	        this.wheels[0].wheelC.steerAngle = this.wheelDir;
	        this.wheels[1].wheelC.steerAngle = this.wheelDir;
        }
        else
        {
	        this.wheels[0].wheelC.steerAngle = this.wheelDir;
	        for(int i = 1; i < this.wheels.Length; i++)
	        {
		        this.wheels[i].wheelC.steerAngle = 0f;
	        }
        }
	}

	/// <summary>
	/// Removes one unit from every slot whose item has any of the given tags and whose name
	/// contains the text, ignoring case. It reads the loot container when there is one, else the
	/// bag, and writes the whole array back to the bag after each hit.
	/// </summary>
	private void takeFromEntityContainer(EntityAlive entity, string itemGroupOrName, FastTags<TagGroup.Global> fastTags)
	{
		ItemStack[] array = entity.bag.GetSlots();
		if (entity.lootContainer != null)
		{
			array = entity.lootContainer.GetItems();
		}
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] != null && array[i].itemValue != null && array[i].itemValue.ItemClass != null && array[i].itemValue.ItemClass.HasAnyTags(fastTags) && array[i].count > 0 && array[i].itemValue.ItemClass.Name.ContainsCaseInsensitive(itemGroupOrName))
			{
				ItemStack[] array2 = array;
				int num = i;
				int count = array2[num].count;
				array2[num].count = count - 1;
				// An emptied stack is replaced with a fresh empty stack.
				if (array[i].count == 0)
				{
					array[i] = ItemStack.Empty.Clone();
				}
				entity.bag.SetSlots(array);
				entity.bag.OnUpdate();
				if (entity.lootContainer != null)
				{
					entity.lootContainer.UpdateSlot(i, array[i]);
				}
			}
		}
	}

	public override void Update()
	{
		base.Update();
		
		// Auto-looting runs only on the server and only while the vehicle has no driver.
		if(!this.HasDriver)
		{
			if(ConnectionManager.Instance.IsServer)
			{
				if(Time.time - this.autoLootCheck > this.autoLootTick)
				{
					System.Random rndr = new System.Random();
					// Next excludes its upper bound, so the wait is 5 to 8 seconds.
					this.autoLootTick = rndr.Next(5, 9);
					this.autoLootCheck = Time.time;

					float autoLoot;
					autoLoot = this.Buffs.GetCustomVar("$autoLoot", 0f);
					
					if(autoLoot == 1)
					{
						// Loot goes to the vehicle owner's player entity; if that entity is not
						// found, the pass takes nothing.
						PersistentPlayerData ppdata = this.world.GetGameManager().GetPersistentPlayerList().GetPlayerData(this.GetOwner());
						EntityPlayer ep = (EntityPlayer)this.world.GetEntity(ppdata.EntityId);
						if(ep != null)
						{
							// Searches a box 160 wide and deep and 60 tall, centred on the
							// vehicle.
							int range = 80;
							World world2 = GameManager.Instance.World;
							List<Entity> entityList = world2.GetEntitiesInBounds(
								typeof(EntityLootContainer),
								BoundsUtils.BoundsForMinMax(
									(float)this.position.x - range,
									(float)this.position.y - 30,
									(float)this.position.z - range,
									(float)this.position.x + range,
									(float)this.position.y + 30,
									(float)this.position.z + range),
								new List<Entity>());

							if (entityList != null && entityList.Count > 0)
							{
								for (int i = 0; i < entityList.Count; i++)
								{
									if (entityList[i].lootContainer != null)
                                    {
                                    	// Backpack drops are skipped, and so are containers
                                    	// someone is already using.
                                    	if(entityList[i].EntityClass.entityClassName != "BackpackNPC")
                                    	{
                                    		bool usedAlready;
                                    		usedAlready = entityList[i].lootContainer.IsUserAccessing();
                                    		
                                    		if(usedAlready == false)
                                    		{
												// Marks the container as in use while it is emptied;
												// the mark is cleared after the item loop.
												entityList[i].lootContainer.SetUserAccessing(true);
												
										        float posX = 0.0f;
										        float posZ = 0.0f;
										        float highestLootStage = ep.GetHighestPartyLootStage(posX, posZ);
												// Lets the loot manager handle the opening for the
												// owner before the container's items are read.
												GameManager.Instance.lootManager.LootContainerOpened((ITileEntityLootable) entityList[i].lootContainer, ep.entityId, entityList[i].EntityTags);

												bool success = false;
												bool bagHasSpace = true;
												
												foreach (ItemStack itemStack in entityList[i].lootContainer.GetItems()) 
												{
													if (!itemStack.IsEmpty())
													{
														// Items the bag already holds are first stacked onto
														// existing stacks. If that fails, they are added as
														// a new stack, and only stacks added this way are
														// removed from the container.
														if(this.bag.HasItem(itemStack.itemValue))
														{
															if(this.bag.TryStackItem(0, itemStack).Item1)
															{
																success = true;
															}
															else
															{
																bool canCarryItem = this.bag.AddItem(itemStack);
																if(canCarryItem)
																{
																	success = true;
																	entityList[i].lootContainer.RemoveItem(itemStack.itemValue);
																}
																else
																	bagHasSpace = false;
															}
														}
														else
														{
															bool canCarryItem = this.bag.AddItem(itemStack);
															if(canCarryItem)
															{
																success = true;
																entityList[i].lootContainer.RemoveItem(itemStack.itemValue);
															}
															else
																bagHasSpace = false;
														}
													}
												}
												entityList[i].lootContainer.SetUserAccessing(false);
												
												// A container is destroyed only when something was
												// taken and nothing was refused for lack of space;
												// otherwise the next pass waits 15 seconds.
												if(success && bagHasSpace)
												{
													entityList[i].DamageEntity(new DamageSource(EnumDamageSource.Internal, (EnumDamageTypes)26), 99999, false, 1);
												}
												else
												{
													this.autoLootTick = 15;
												}
                                    		}
                                    	}
                                    }
								}
							}
						}
					}
				}
			}
		}
	}
}
