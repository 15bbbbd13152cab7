/*
 * Carries three integers (an entity ID, a spawn ID and a class ID) across the network and, when
 * processed, spawns a fixed group of entities tied to the entity that the first ID names. A sender
 * fills the fields through Setup. write serializes them after the base package data, and the
 * receiver's read restores them in the same order before ProcessPackage runs. ProcessPackage looks
 * the entity up in the given world and acts only when it is an EntityAlive and the class ID is 5.
 * It then picks a hard-coded list of RebirthUtilities.SpawnEntity calls by spawn ID. No state is
 * kept beyond the three fields.
 */
using UnityEngine;

public class NetPackageRebirthUtilitiesSpawnEntity : NetPackage
{
	/// <summary>
	/// Assigns all three fields and returns the same instance, so a caller can create, set up and
	/// send the package in one expression. No range checks are done; any int is stored as given.
	/// </summary>
	public NetPackageRebirthUtilitiesSpawnEntity Setup(int _entityID, int _spawnID, int _classID)
	{
		entityID = _entityID;
		spawnID = _spawnID;
		classID = _classID;
		return this;
	}

	public override void read(PooledBinaryReader _reader)
	{

		// Reads the three values as 32-bit integers in the order entityID, spawnID, classID, which
		// matches the order write emits them. Changing one order without the other would put each
		// value in the wrong field.
		entityID = _reader.ReadInt32();
		spawnID = _reader.ReadInt32();
		classID = _reader.ReadInt32();
	}

	public override void write(PooledBinaryWriter _writer)
	{
		// The base package data goes out first, ahead of the three integers.
		base.write(_writer);
		// Each Write(int) emits four bytes, so the three fields add the 12 bytes that GetLength
		// reports.
		_writer.Write(entityID);
		_writer.Write(spawnID);
		_writer.Write(classID);
	}

	/// <summary>
	/// Reads the three fields and never changes them, so the outcome depends only on the world's
	/// current entities and the values set by read or Setup.
	/// </summary>
	public override void ProcessPackage(World _world, GameManager _callbacks)
	{
		// With no world there is nothing to look the entity up in, so the package is dropped.
		if (_world == null)
		{
			return;
		}
		// The as-cast yields null both when no entity has that ID and when the entity is not an
		// EntityAlive. Either case ends processing with nothing spawned.
		EntityAlive entityAlive = _world.GetEntity(entityID) as EntityAlive;
		if (entityAlive != null)
		{
			int num = classID;
			// Only class ID 5 leads to spawning; any other value, including the -1 default, falls
			// through and does nothing.
			if (num == 5)
			{
				// Each spawn ID selects a fixed list of calls, and IDs without a case (11,
				// anything below 2 or above 20) spawn nothing. Every call passes
				// entityAlive.entityId in both the first and fifteenth positions. Calls differ
				// only in the entity name string, the sixth argument and the eleventh integer
				// argument.
				switch (spawnID)
				{
					// Eight calls whose eleventh argument steps by 45 from 0 to 315, splitting 360
					// into eight equal parts (360 / 8 = 45). This list is identical to case 10.
					case 2:
						{
							// Calls within a case run one after another, so the count of spawns
							// per case is the number of lines in its block, here eight.
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 45, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 90, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 135, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 180, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 225, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 270, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 315, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// A single spawn with the eleventh argument at 0.
					case 3:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Two spawns at 35 and 325, which sit 35 either side of 0 (360 - 35 = 325).
					case 4:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 35, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 325, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Case 4's pair plus a third spawn at 180, opposite 0.
					case 5:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 35, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 325, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 180, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Case 4's pair plus 145 and 215, which sit 35 either side of 180 (180 - 35
					// and 180 + 35).
					case 6:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 35, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 325, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 145, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 215, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Five spawns at 0, 70, 290, 145 and 215. These are not exact fifths of 360
					// (72 apart): the gaps come out as 70 or 75 (0 to 70, 70 to 145, 145 to 215,
					// 215 to 290, 290 back to 360).
					case 7:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 70, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 290, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 145, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 215, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Six spawns stepping by 60 (360 / 6) from 0 to 300.
					case 8:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 60, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 120, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 180, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 240, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 300, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Seven spawns spread over 360. Each value is within one of a multiple of 360
					// / 7, which is about 51.4: for example 3 × 51.4 ≈ 154 and 6 × 51.4 ≈ 309.
					case 9:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 52, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 103, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 154, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 206, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 257, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 309, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// The same eight spawns as case 2, stepping by 45 from 0 to 315.
					case 10:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 45, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 90, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 135, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 180, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 225, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 270, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretSledgeGun", 1, "", "", "2", "dynamic", "1", "", 1f, 315, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// From this case on, the sixth argument is "0" instead of the "2" used by the
					// earlier cases. The entity name also varies from call to call within a case.
					case 12:
						{
							// One spawn named ZalroDexJunkTurretGunShock at 0.
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShock", 1, "", "", "0", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// One spawn named ZalroDexJunkTurretGunRegular at 0; cases 12 and 13 differ
					// only in that name.
					case 13:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunRegular", 1, "", "", "0", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Two spawns opposite each other at 0 and 180: a Regular one first, then a
					// Shell one.
					case 14:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunRegular", 1, "", "", "0", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShell", 1, "", "", "0", "dynamic", "1", "", 1f, 180, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Three spawns 120 apart (360 / 3): Regular at 0, Shell at 120 and Regular at
					// 240.
					case 15:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunRegular", 1, "", "", "0", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShell", 1, "", "", "0", "dynamic", "1", "", 1f, 120, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunRegular", 1, "", "", "0", "dynamic", "1", "", 1f, 240, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Four spawns 90 apart (360 / 4): Regular at 0, Shell at 90 and 270, and AP at
					// 180.
					case 16:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunRegular", 1, "", "", "0", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShell", 1, "", "", "0", "dynamic", "1", "", 1f, 90, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 180, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShell", 1, "", "", "0", "dynamic", "1", "", 1f, 270, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Five spawns 72 apart (360 / 5): AP at 0 and 144, Shell at 72 and 288, and
					// Shock at 216.
					case 17:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShell", 1, "", "", "0", "dynamic", "1", "", 1f, 72, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 144, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShock", 1, "", "", "0", "dynamic", "1", "", 1f, 216, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShell", 1, "", "", "0", "dynamic", "1", "", 1f, 288, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Six spawns 60 apart. AP sits at 0, 120 and 240, Shock at 60 and 300, and
					// Shell at 180, so AP alternates with the other names.
					case 18:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShock", 1, "", "", "0", "dynamic", "1", "", 1f, 60, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 120, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShell", 1, "", "", "0", "dynamic", "1", "", 1f, 180, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 240, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShock", 1, "", "", "0", "dynamic", "1", "", 1f, 300, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Seven spawns at the same spread as case 9. AP takes every other position (0,
					// 103, 206, 309), and Shock at 52 and 257 and Shell at 154 fill the gaps. That
					// gives four AP spawns and three others.
					case 19:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShock", 1, "", "", "0", "dynamic", "1", "", 1f, 52, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 103, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShell", 1, "", "", "0", "dynamic", "1", "", 1f, 154, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 206, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShock", 1, "", "", "0", "dynamic", "1", "", 1f, 257, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 309, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
					// Eight spawns 45 apart. AP is at 0, 90, 180 and 270, Shock at 45, 225 and
					// 315, and Shell at 135 alone.
					case 20:
						{
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 0, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShock", 1, "", "", "0", "dynamic", "1", "", 1f, 45, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 90, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShell", 1, "", "", "0", "dynamic", "1", "", 1f, 135, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 180, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShock", 1, "", "", "0", "dynamic", "1", "", 1f, 225, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunAP", 1, "", "", "0", "dynamic", "1", "", 1f, 270, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
							RebirthUtilities.SpawnEntity(entityAlive.entityId, "ZalroDexJunkTurretGunShock", 1, "", "", "0", "dynamic", "1", "", 1f, 315, false, true, false, entityAlive.entityId, 1, "", 20, 0, 40, 1, 1, -1, -1, "", "", 1, "", "", false, false);
						}
						break;
				}
			}
		}
	}

	/// <summary>
	/// A fixed 12, the byte count of the three 32-bit fields that write adds after the base data.
	/// </summary>
	public override int GetLength()
	{
		return 12;
	}

	/// <summary>
	/// All three fields start at -1. A package that never went through Setup or read therefore
	/// fails the class ID 5 check and spawns nothing.
	/// </summary>
	private int spawnID = -1;
	private int entityID = -1;
	private int classID = -1;
}
