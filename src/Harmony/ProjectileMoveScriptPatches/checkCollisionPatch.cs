/*
 * Harmony prefix that fully replaces ProjectileMoveScript.checkCollision, since every path returns
 * false. On each call it casts a voxel ray from the projectile's previous position to its current
 * one. On a block, terrain or entity hit, the owning client applies damage through
 * ItemActionAttack.Hit and fires the shooter's and projectile's events. It then sets the
 * projectile's state: explosive projectiles detonate, sticky ones stick or shatter based on rolled
 * chances, and others end in the hit state. previousPosition is advanced last, so each call tests
 * the segment moved since the last tested one.
 */
using HarmonyLib;
using UnityEngine;
using System;

namespace Harmony.ProjectileMoveScriptPatches
{
	[HarmonyPatch(typeof(ProjectileMoveScript))]
	[HarmonyPatch("checkCollision")]
	public class checkCollisionPatch
	{
		public static bool Prefix(ProjectileMoveScript __instance)
		{
			// Only projectiles in the flying state are tested, and the original method is skipped
			// on every path.
			if (__instance.state != ProjectileMoveScript.State.flying || ProjectileMoveScript.gameManager == null)
			{
				return false;
			}
			World world = ProjectileMoveScript.gameManager.World;
			if (world == null)
			{
				return false;
			}
			// When bOnIdealPos is set, the transform position shifted by Origin.position is used;
			// otherwise idealPosition is used.
			Vector3 vector = ((!__instance.bOnIdealPos) ? __instance.idealPosition : (__instance.transform.position + Origin.position));
			Vector3 vector2 = vector - __instance.previousPosition;
			// Moves shorter than 0.04 return before previousPosition is updated. The short segment
			// therefore grows across calls until it is long enough to test.
			if (vector2.magnitude < 0.04f)
			{
				return false;
			}

			var firingEntity = (EntityAlive)__instance.firingEntity;

			var ray = new Ray(__instance.previousPosition, vector2.normalized);

			// Water impact particles are checked along the same segment before the solid raycast.
			// When there is no shooter, -1 is passed as the entity id.
			__instance.waterCollisionParticles.CheckCollision(ray.origin, ray.direction, vector2.magnitude, firingEntity != null ? firingEntity.entityId : -1);
			int layer = -1;
			if (firingEntity != null && firingEntity.emodel != null)
			{
				layer = firingEntity.GetModelLayer();
				// The shooter's model goes onto Unity's Ignore Raycast layer (2) during the cast
				// so the projectile cannot hit its own shooter.
				firingEntity.SetModelLayer(2, change: false, _tags: null);
			}

			// An hmOverride of 0 means the default of 80 is used.
			var hmOverride = __instance.hmOverride == 0 ? 80 : __instance.hmOverride;
			bool flag = Voxel.Raycast(world, ray, vector2.magnitude, -538750997, hmOverride, __instance.radius);
			// The model layer is restored only if it was changed, which the layer >= 0 check
			// records.
			if (layer >= 0)
			{
				firingEntity.SetModelLayer(layer, change: false, _tags: null);
			}
			// A hit counts only when its tag is a block, terrain, or an entity tag starting with
			// "E_". Other hits fall through to the position update and the projectile keeps
			// flying.
			if (flag && (GameUtils.IsBlockOrTerrain(Voxel.voxelRayHitInfo.tag) || Voxel.voxelRayHitInfo.tag.StartsWith("E_")))
			{
				// Damage and state changes for remote shooters' projectiles are not computed here;
				// those copies just switch to hit below.
				if (__instance.firingEntity != null && !__instance.firingEntity.isEntityRemote)
				{
					firingEntity.MinEventContext.Other = ItemActionAttack.FindHitEntity(Voxel.voxelRayHitInfo) as EntityAlive;
					ItemActionAttack.AttackHitInfo attackHitInfo = new ItemActionAttack.AttackHitInfo();
					attackHitInfo.WeaponTypeTag = ItemActionAttack.RangedTag;
					var blockHit = ItemActionAttack.GetBlockHit(world, Voxel.voxelRayHitInfo);
					float dblock = ((ItemActionAttack)__instance.itemActionProjectile).GetDamageBlock(__instance.itemValueLauncher, blockHit, firingEntity);
					// Damage scales with strainPercent. For example, with a block damage of 50 and
					// strain 0.5, Lerp gives 1 + (50 - 1) * 0.5 = 25.5, and zero strain gives 1.
					float blockDmg = Mathf.Lerp(1f, dblock, __instance.actionData.strainPercent);
					float edamage = ((ItemActionAttack)__instance.itemActionProjectile).GetDamageEntity(__instance.itemValueLauncher, firingEntity);
					float entityDmg = Mathf.Lerp(1f, edamage, __instance.actionData.strainPercent);
					float value = EffectManager.GetValue(PassiveEffects.CriticalChance, __instance.itemValueLauncher, __instance.itemProjectile.CritChance.Value, firingEntity, null, __instance.itemProjectile.ItemTags);
					int dismemberChance = ItemAction.GetDismemberChance(__instance.actionData, Voxel.voxelRayHitInfo);
					int criticalHitChance = 1;
					ItemActionAttack.Hit(Voxel.voxelRayHitInfo, __instance.ProjectileOwnerID, EnumDamageTypes.Piercing, blockDmg, entityDmg, 1f, 1f, value, dismemberChance, __instance.itemProjectile.MadeOfMaterial.SurfaceCategory, ((ItemActionAttack)__instance.itemActionProjectile).GetDamageMultiplier(), __instance.getBuffActions(), attackHitInfo, criticalHitChance, ((ItemAction)__instance.itemActionProjectile).ActionExp, ((ItemAction)__instance.itemActionProjectile).ActionExpBonusMultiplier, null, null, default(ItemActionAttack.EnumAttackMode), null, -1, __instance.itemValueLauncher);
					if (firingEntity.MinEventContext.Other == null)
					{
						firingEntity.FireEvent(MinEventTypes.onSelfPrimaryActionHit);
					}
					firingEntity.FireEvent(MinEventTypes.onSelfPrimaryActionEnd, _bOnClient: false);
					// The shared static CachedEventParam is filled in just before the projectile's
					// own onSelfPrimaryActionEnd event so that event sees the hit position and
					// target.
					MinEventParams.CachedEventParam.Self = firingEntity;
					MinEventParams.CachedEventParam.Position = Voxel.voxelRayHitInfo.hit.pos;
					MinEventParams.CachedEventParam.ItemValue = __instance.itemValueProjectile;
					MinEventParams.CachedEventParam.Other = firingEntity.MinEventContext.Other;
					__instance.itemProjectile.FireEvent(MinEventTypes.onSelfPrimaryActionEnd, MinEventParams.CachedEventParam);
					// Explosive projectiles detonate and return early, so previousPosition is not
					// advanced for them.
					if (__instance.itemActionProjectile.Explosion.ParticleIndex > 0)
					{
						// The blast point is pulled 0.1 back along the flight direction. If that
						// block is still solid, the code steps one voxel further back so the
						// explosion starts in open space.
						Vector3 pos = Voxel.voxelRayHitInfo.hit.pos - vector2.normalized * 0.1f;
						Vector3i blockPos = World.worldToBlockPos(pos);
						if (!world.GetBlock(blockPos).isair)
						{
							blockPos = Voxel.OneVoxelStep(blockPos, pos, -vector2.normalized, out pos, out var _);
						}
						ProjectileMoveScript.gameManager.ExplosionServer(Voxel.voxelRayHitInfo.hit.clrIdx, pos, blockPos, Quaternion.identity, __instance.itemActionProjectile.Explosion, __instance.ProjectileOwnerID, 0f, false, __instance.itemValueLauncher);
						__instance.SetState(ProjectileMoveScript.State.hit);
						return false;
					}

					if (__instance.itemProjectile.IsSticky)
					{
						GameRandom gr = world.GetGameRandom();
						int enchantLevel = 1;

						// The bow perk level replaces the default enchantLevel of 1 unless
						// RebirthUtilities.ScenarioSkip returns true.
						var progressionValue = firingEntity.Progression.GetProgressionValue("ZalroDexPerkBows");

						if ((RebirthUtilities.ScenarioSkip() == false) && (progressionValue != null))
						{
							enchantLevel = progressionValue.Level;
						}
						float materialBonus = 0f;
						float levelBonus = 0f;
						float ignoreChance;
						bool isArrowID;

						// Arrows and crossbow bolts are recognized by name, and their stick chance
						// for entity hits comes from material plus perk level.
						isArrowID = __instance.itemProjectile.Name.ToLower().Contains("ammoarrow") || __instance.itemProjectile.Name.ToLower().Contains("ammocrossbowbolt");

						if (!isArrowID)
						{
							// Other sticky projectiles use the ProjectileSticks passive, with 0.5
							// as the base value.
							ignoreChance = EffectManager.GetValue(PassiveEffects.ProjectileSticks, __instance.itemValueLauncher, 0.5f, firingEntity, null, __instance.itemProjectile.ItemTags);
						}
						else
						{
							if (__instance.itemProjectile.Name.ToLower().Contains("stone"))
							{
								materialBonus = 0.3f;
								// The float cast keeps the division fractional. For example, an
								// iron arrow at perk level 5 gets 0.4 + 5 / 25 = 0.6.
								levelBonus = (float)enchantLevel / 25;
								ignoreChance = materialBonus + levelBonus;
							}
							else if (__instance.itemProjectile.Name.ToLower().Contains("iron"))
							{
								materialBonus = 0.4f;
								levelBonus = (float)enchantLevel / 25;
								ignoreChance = materialBonus + levelBonus;
							}
							else if (__instance.itemProjectile.Name.ToLower().Contains("steelap"))
							{
								materialBonus = 0.5f;
								levelBonus = (float)enchantLevel / 25;
								ignoreChance = materialBonus + levelBonus; ;
							}
							else
							{
								// With 0, a non-negative roll never passes the entity stick test,
								// so the projectile shatters.
								ignoreChance = 0f;
							}
						}

						// This roll is made before the branch, but it is only used for entity
						// hits.
						float chanceForShatter = gr.RandomFloat;

						// If it hits terrain or block: decide whether it shatters or sticks.
						if (GameUtils.IsBlockOrTerrain(Voxel.voxelRayHitInfo.tag))
						{
							// Stick if the roll is below the projectile's stick chance for this surface.
							double hitFastChance = (double)gr.RandomFloat;
							// For block and terrain hits, the stick chance is the ProjectileSticks
							// value with the hit block's surface category added to the item tags.
							// This branch ignores the arrow-based ignoreChance.
							bool shouldStick = hitFastChance < (double)EffectManager.GetValue(PassiveEffects.ProjectileSticks, __instance.itemValueLauncher, 0.5f, firingEntity, null, __instance.itemProjectile.ItemTags | FastTags<TagGroup.Global>.Parse(Voxel.voxelRayHitInfo.fmcHit.blockValue.Block.blockMaterial.SurfaceCategory));

							if (shouldStick) 
							{
								// Bullet sticks in target.
								__instance.ProjectileID = ProjectileManager.AddProjectileItem(__instance.transform, -1, Voxel.voxelRayHitInfo.hit.pos, vector2.normalized, __instance.itemValueProjectile.type);
								__instance.SetState(ProjectileMoveScript.State.stuck);
							}
							else
							{
								// Bullet shatters after a hit sound.
								// * Play sound from hit spot.
								ProjectileMoveScript.gameManager.SpawnParticleEffectServer(new ParticleEffect("impact_metal_on_wood", Voxel.voxelRayHitInfo.hit.pos, Utils.BlockFaceToRotation(Voxel.voxelRayHitInfo.fmcHit.blockFace), 1f, Color.white, Voxel.voxelRayHitInfo.fmcHit.blockValue.Block.blockMaterial.SurfaceCategory + "hit" + __instance.itemProjectile.MadeOfMaterial.SurfaceCategory, null), __instance.firingEntity.entityId);
								// * Clean up
								__instance.SetState(ProjectileMoveScript.State.hit);
							}
						}
						else if (chanceForShatter < ignoreChance)
						{
							// Bullet sticks in target.
							__instance.ProjectileID = ProjectileManager.AddProjectileItem(__instance.transform, -1, Voxel.voxelRayHitInfo.hit.pos, vector2.normalized, __instance.itemValueProjectile.type);
							// * Hide the projectile.
							Utils.SetLayerRecursively(ProjectileManager.GetProjectile(__instance.ProjectileID).gameObject, 14);
							// Entity hits that pass the roll leave a stuck projectile, moved to
							// layer 14.
							__instance.SetState(ProjectileMoveScript.State.stuck);
						}
						else
						{
							// Bullet shatters after a hit sound.
							// * Play sound from hit spot.
							ProjectileMoveScript.gameManager.SpawnParticleEffectServer(new ParticleEffect("impact_metal_on_wood", Voxel.voxelRayHitInfo.hit.pos, Utils.BlockFaceToRotation(Voxel.voxelRayHitInfo.fmcHit.blockFace), 1f, Color.white, "bullethitwood", null), __instance.firingEntity.entityId);
							// * Clean up
							__instance.SetState(ProjectileMoveScript.State.hit);
						}
					}
					else
					{
						// Non-sticky projectiles that do not explode simply end in the hit state.
						__instance.SetState(ProjectileMoveScript.State.hit);
					}
				}
				else
				{
					// On remote copies, the projectile only changes state; the hit and effects
					// come from the owning client.
					__instance.SetState(ProjectileMoveScript.State.hit);
				}
			}
			// This point is reached after hits and misses alike, except for explosions and the
			// early returns above.
			__instance.previousPosition = vector;
			return false;
		}
	}
}
