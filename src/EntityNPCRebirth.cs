using Rebirth.RemoteCrafting;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;

/// <summary>
/// Most state shared between methods lives in Buffs custom variables rather than in fields. For
/// example, HideNPC writes $FR_NPC_Hidden and onMission, and ProcessDamageResponseLocal writes
/// $FR_NPC_Respawn and CurrentOrder. OnUpdateLive, GetActivationCommands and TeleportToPlayer read
/// them back. The fields below mostly hold timer bookmarks, one-shot flags and the repair
/// bookkeeping.
/// </summary>
public class EntityNPCRebirth : EntityAliveV2
{
    /// <summary>
    /// Carried only through save data here. Write emits it last and Read restores it last, falling
    /// back to an empty string when the stream ends before it.
    /// </summary>
    public string otherTags = "";
    public string rightHandTransformName;
    /// <summary>
    /// Like otherTags, this is round-tripped by Read and Write. Read resets it to an empty string
    /// if the stream has no more data.
    /// </summary>
    public string lootDropEntityClass = "";
    /// <summary>
    /// One-shot flag for OnUpdateLive. The first live update applies $StartScale when it is above 0
    /// and then sets this flag, so later changes to that variable are not picked up.
    /// </summary>
    public bool setSize = false;
    /// <summary>
    /// One-shot flag for OnUpdateLive. The map marker is rebuilt once from the support-minion and
    /// boss variables and then left to the position block.
    /// </summary>
    public bool setNavIcon = false;
    public EntityPlayer Owner = null;
    private float ownerCheck = 0f;
    private float ownerTick = 10f;
    public bool canShotgunTrigger = true;
    public bool hasSetOwner = false;
    public bool hasNotified = false;
    public bool bSoundCheck = false;
    public bool bSoundRandomCheck = false;
    /// <summary>
    /// Latch set when a ranged bandit target first triggers the sighting check. While it is true,
    /// no new sighting line is tried. It clears only at random, once 1800 ticks have passed since
    /// the sighting and there is no attack target.
    /// </summary>
    public bool hasAttackTarget = false;
    /// <summary>
    /// Edge latch for the burning line, so it plays only on the update where burning starts. The
    /// latch clears on the first sound check that finds no fire buff.
    /// </summary>
    public bool isOnFire = false;
    public int killingSpree = 0;

    /// <summary>
    /// Number of 20-tick steps a temp-tagged NPC lives before ZalroDexDespawnEntity is added. With
    /// the default 60 that is 60 × 20 = 1200 GameTimer ticks. A DespawnAfter property on the entity
    /// class overrides it.
    /// </summary>
    public ulong tempSpawn = 60;
    /// <summary>
    /// Step counter compared against tempSpawn. It only ever increases, by one per 20 ticks.
    /// </summary>
    public ulong tempSpawnTime = 0;
    /// <summary>
    /// Keeps the despawn buff from being added more than once once the count is reached.
    /// </summary>
    public bool despawning = false;
    /// <summary>
    /// Remaining hide time, reset to 0 and recomputed on each live update of a hidden NPC, clamped
    /// at 0. Write adds it to the current world time so the end of the hide survives a save.
    /// </summary>
    public float delta = 0.0f;
    /// <summary>
    /// Each *Check field holds the Time.time of the last run of one periodic block in OnUpdateLive,
    /// and the matching *Tick field holds that block's interval in seconds. A block runs when
    /// Time.time minus its check exceeds its tick; for example, positionTick 5 means at most one
    /// position pass every 5 seconds. updateCheck pairs with a fixed local 5-second interval
    /// instead of a tick field.
    /// </summary>
    public float updateCheck = 0f;
    public float positionCheck = 0f;
    public float bedrollCheck = 0f;

    public float positionTick = 5f;
    public float spawnCheck = 0f;
    public float ownerFastCheck = 0f;
    public float ownerMidCheck = 0f;
    public float ownerSlowCheck = 0f;
    public float spawnTick = 30f;
    public float hiredCheck = 0f;
    public float hiredTick = 60f;
    public float bedrollTick = 3f;
    /// <summary>
    /// Intervals for the three server-only owner blocks: crouch mirroring every half second, the
    /// rage buff every 2 seconds, and the hire-list check every 10 seconds.
    /// </summary>
    public float ownerFastTick = 0.5f;
    public float ownerMidTick = 2f;
    public float ownerSlowTick = 10f;

    /// <summary>
    /// Rows of repair shortfalls. Column 0 is a repair item name and column 1 is the count that
    /// could not be taken from the owner's containers. numCouldNotRepair is the number of rows in
    /// use, and the array holds at most 99999 rows.
    /// </summary>
    public string[,] strCouldNotRepair = new string[99999, 2];
    public int numCouldNotRepair = 0;
    /// <summary>
    /// Text form of the shortfall rows: entries joined by '&lt;', each written as name|count, for
    /// example resourceWood|3&lt;resourceNail|2. Write saves it, and a new repair request parses it
    /// back into rows.
    /// </summary>
    public string strSerialize = "";
    /// <summary>
    /// bRepair requests a repair pass. bRepairing marks that the pass has been set up, so the setup
    /// in OnUpdateLive runs once per request.
    /// </summary>
    public bool bRepair = false;
    public bool bRepairing = false;
    /// <summary>
    /// Blocks fixed during the current pass. The count is reported to the owner through
    /// $varZalroDexHelpRepairBuffDisplay when a full scan finishes.
    /// </summary>
    public int numRepairedBlocks = 0;

    public ItemValue handItem;

    /// <summary>
    /// Mining work flag restored by Read. While it is set, the NPC is unhidden as soon as its hide
    /// time runs out; HideNPC(false) clears it.
    /// </summary>
    public bool bMine = false;
    private int _defaultTraderID;
    /// <summary>
    /// End of the current hide, in units of world time divided by TimeOfDayIncPerSec. OnUpdateLive
    /// subtracts the current value to get delta, Read loads it from the value Write stored, and
    /// HideNPC(false) zeroes it.
    /// </summary>
    public float HideDuration = 0f;

    public float followDuration = 0f;
    public float followDurationTick = 1f;

    /// <summary>
    /// Cached by GetLookVector on the first aimed shot at a target. numMagazineSize 0 means not yet
    /// computed, so the cache is filled from whatever weapon is held at that moment and kept
    /// afterwards.
    /// </summary>
    public float roundsPerMinute = 0f;
    public int numMagazineSize = 0;

    public List<string> uniqueKeysUsed = new List<string>();
    /// <summary>
    /// Random entry from the class Titles list, chosen in CopyPropertiesFromEntityClass.
    /// </summary>
    private string _strTitle;
    private List<string> _startedThisFrame;
    private TileEntityTrader _tileEntityTrader;
    private float fallTime;
    private float fallThresholdTime;

    public int numReposition = 0;
    public Vector3i spawnBlockPosition;
    public Vector3 previousPosition;
    public bool bSpwanBlockSet = false;
    public int previousOrder = 0;
    public string _currentWeapon = "";
    /// <summary>
    /// Weapon class from the WeaponType property; the value "none" turns off weapon swapping in
    /// OnUpdateLive. A value such as PistolUser is used three ways: as a buff name, as an animator
    /// integer name, and, with "User" removed, as the name of the hand transform.
    /// </summary>
    public string strWeaponType = "none";
    /// <summary>
    /// Ammo item name recorded when a weapon is equipped.
    /// </summary>
    private string strAmmoType = "none";

    /// <summary>
    /// GameTimer tick at which the latest repair pass was set up or scanned.
    /// </summary>
    public ulong GameTimerTicks = 0;
    /// <summary>
    /// Each AccumulatedTicks* field is the GameTimer tick at which one periodic block in
    /// OnUpdateLive last ran. The block compares the current tick minus this value against its own
    /// threshold, for example 600 for the zombie-companion perk sync or 1200 for the ally-animal
    /// upkeep.
    /// </summary>
    public ulong AccumulatedTicks = 0;
    public ulong AccumulatedTicksUpdate = 0;
    public ulong AccumulatedTicksSurvivor = 0;
    public ulong AccumulatedTicksZombieCompanion = 0;
    public ulong AccumulatedTicksDespawn = 0;
    public ulong AccumulatedTicksSound = 0;
    public ulong AccumulatedTicksSoundRandom = 0;
    public ulong AccumulatedTicksSoundKillingSpree = 0;
    public ulong AccumulatedTicksSoundTarget = 0;
    public ulong AccumulatedTicksFoundAttackTarget = 0;
    public ulong TickRate = 100;
    /// <summary>
    /// Reset and started when a repair pass is set up, and stopped when the scan runs.
    /// </summary>
    public Stopwatch watch = new Stopwatch();

    /// <summary>
    /// Turns the NPC into an inventory item for the collecting player. Only an id that resolves to
    /// an EntityPlayerLocal is served; any other id returns without doing anything. The item comes
    /// from the parameterless GetItemValue. If AddItem reports no room, the server drops the
    /// one-item stack at the player's position instead.
    /// </summary>
    public override void Collect(int _playerId)
    {
        EntityPlayerLocal entity = GameManager.Instance.World.GetEntity(_playerId) as EntityPlayerLocal;
        if (entity == null) return;

        var uiforPlayer = LocalPlayerUI.GetUIForPlayer(entity);
        ItemStack itemStack = new ItemStack(this.GetItemValue(), 1);
        if (!uiforPlayer.xui.PlayerInventory.AddItem(itemStack))
        {
            GameManager.Instance.ItemDropServer(itemStack, entity.GetPosition(), Vector3.zero, _playerId, 60f, false);
        }
    }

    /// <summary>
    /// Restores NPC state from item metadata, the reverse of GetItemValue(ItemValue). Each key is
    /// optional and is applied only when present. Health is not set directly but stored in
    /// $tempHealth. Every call ends by starting RebirthUtilities.adjustNPCStats as a coroutine, the
    /// same step Read takes after storing $tempHealth.
    /// </summary>
    public override void SetItemValue(ItemValue itemValue)
    {
        if (itemValue.HasMetadata("NPCName", TypedMetadataValue.TypeTag.None))
        {
            string text = (string)itemValue.GetMetadata("NPCName");
            SetEntityName(text);
            SetEntityName((string)itemValue.GetMetadata("NPCName"));
            // Only a server in a multiplayer game sends NetPackageChangeNPCName with this entity
            // id and the new name. Single player and clients skip the send.
            if (ConnectionManager.Instance.IsServer && !ConnectionManager.Instance.IsSinglePlayer)
            {
                ConnectionManager.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageChangeNPCName>().Setup(entityId, text), false, this.belongsPlayerId, -1, -1, null, 192);
            }
        }
        if (itemValue.HasMetadata("health", TypedMetadataValue.TypeTag.None))
        {
            Buffs.SetCustomVar("$tempHealth", (int)itemValue.GetMetadata("health"), true);
        }
        if (itemValue.HasMetadata("numKills", TypedMetadataValue.TypeTag.None))
        {
            Buffs.SetCustomVar("$varNumKills", (int)itemValue.GetMetadata("numKills"), true);
        }
        if (itemValue.HasMetadata("NPCLevel", TypedMetadataValue.TypeTag.None))
        {
            Buffs.SetCustomVar("$FR_NPC_Level", (int)itemValue.GetMetadata("NPCLevel"), true);
        }
        if (itemValue.HasMetadata("NPCMiningLevel", TypedMetadataValue.TypeTag.None))
        {
            Buffs.SetCustomVar("$FR_NPC_MiningLevel", (int)itemValue.GetMetadata("NPCMiningLevel"), true);
        }
        GameManager.Instance.StartCoroutine(RebirthUtilities.adjustNPCStats(this));
    }
    /// <summary>
    /// Writes the five metadata keys that SetItemValue reads back, so an NPC keeps its name,
    /// health, kills and levels through the trip into an item. Health is truncated to an int, and
    /// the custom variables are cast from float to int. The passed item is changed in place and
    /// also returned.
    /// </summary>
    public ItemValue GetItemValue(ItemValue itemValue)
    {
        itemValue.SetMetadata("NPCName", this.EntityName, TypedMetadataValue.TypeTag.String);
        itemValue.SetMetadata("health", (int)this.Stats.Health.Value, TypedMetadataValue.TypeTag.Integer);
        itemValue.SetMetadata("numKills", (int)Buffs.GetCustomVar("$varNumKills"), TypedMetadataValue.TypeTag.Integer);
        itemValue.SetMetadata("NPCLevel", (int)Buffs.GetCustomVar("$FR_NPC_Level"), TypedMetadataValue.TypeTag.Integer);
        itemValue.SetMetadata("NPCMiningLevel", (int)Buffs.GetCustomVar("$FR_NPC_MiningLevel"), TypedMetadataValue.TypeTag.Integer);
        return itemValue;
    }

    /// <summary>
    /// Offers either one command, talk, or none at all. The result depends on the dead state,
    /// NPCInfo, the respawn activation flag and $FR_NPC_NoHire.
    /// </summary>
    public override EntityActivationCommand[] GetActivationCommands(Vector3i _tePos, EntityAlive _entityFocusing)
    {


        // Set to 1 by ProcessDamageResponseLocal when the NPC goes down instead of dying. It stays
        // 1 until the ZalroDexRespawned check below clears it.
        float respawnCommandActivation = Buffs.GetCustomVar("$FR_NPC_RespawnCommandActivation");
        float hireable = Buffs.GetCustomVar("$FR_NPC_NoHire");

        // A completed respawn, marked by the ZalroDexRespawned buff, clears the activation flag so
        // talking works again.
        if (Buffs.HasBuff("ZalroDexRespawned"))
        {
            Buffs.SetCustomVar("$FR_NPC_RespawnCommandActivation", 0f, true);
            respawnCommandActivation = 0;
        }

        // Both comparisons are exact against 1, so any other value of either variable, including
        // the unset 0, leaves talking available.
        if ((IsDead() || NPCInfo == null || respawnCommandActivation == 1) || hireable == 1)
        {
            return new EntityActivationCommand[0];
        }
        if (IsDead() || NPCInfo == null)
        {
            return new EntityActivationCommand[0];
        }

        return new EntityActivationCommand[]
        {
            new EntityActivationCommand("talk", "talk", _isMainCommand: true)
        };
    }



    /// <summary>
    /// Filters damage before the base class applies it. Falling damage is ignored, and so is every
    /// hit while IsOnMission() reports true. Otherwise the base result is returned with the
    /// possibly replaced strength.
    /// </summary>
    public override int DamageEntity(DamageSource _damageSource, int _strength, bool _criticalHit, float _impulseScale)
    {
        if (_damageSource.damageType == EnumDamageTypes.Falling || IsOnMission())
        {
            return 0;
        }
        // Heat damage from the otherExplosion item is replaced by a fixed strength for a hired NPC
        // ($Leader above 0): 20 if it is melee-tagged, 50 otherwise, whatever strength arrived.
        // For example, a 300-strength blast on a melee follower becomes 20.
        bool isExplosion = _damageSource.GetDamageType() == EnumDamageTypes.Heat;
        if (isExplosion && _damageSource.AttackingItem != null && _damageSource.AttackingItem.ItemClass.GetItemName() == "otherExplosion")
        {
            if (Buffs.GetCustomVar("$Leader") > 0f)
            {
                if (HasAnyTags(FastTags<TagGroup.Global>.Parse("melee")))
                {
                    _strength = 20;
                }
                else
                {
                    _strength = 50;
                }
            }
        }
        EntityAlive sourceEntity = this.world.GetEntity(_damageSource.getEntityId()) as EntityAlive;

        // Nanospawner entities spawn reinforcements as health falls. The health fraction is taken
        // before this hit is applied, so a hit that crosses a threshold is seen on the next call.
        // Stages advance one per call: 0 to 1 below 0.85, 1 to 2 below 0.65, and 2 to 3 below
        // 0.45; stage 3 matches nothing. For example, with 1000 max and 600 left at stage 0, the
        // fraction 0.6 passes only the stage-0 test, so one spawn happens and stage 1 waits for a
        // later hit.
        if (this.EntityTags.Test_AnySet(FastTags<TagGroup.Global>.Parse("nanospawner")))
        {

            var nanoHealth = this.Health / (this.Stats.Health.ModifiedMax);
            var nanoStage = Buffs.GetCustomVar("$NanoStage");
            bool stage0 = nanoStage == 0 && nanoHealth < 0.85f;
            bool stage1 = nanoStage == 1 && nanoHealth < 0.65f;
            bool stage2 = nanoStage == 2 && nanoHealth < 0.45f;

            // Passed to SpawnEntity as the owner id: the attacking player's id, or -1 when the
            // source is not a player or cannot be found.
            int ownerID = -1;

            if (sourceEntity is EntityPlayer)
            {
                ownerID = ((Entity)sourceEntity).entityId;
            }

            if (stage0)
            {
                Buffs.SetCustomVar("$NanoStage", 1f, true);

                Audio.Manager.BroadcastPlay(this.position, "ZalroDexNanoSpawn");
                RebirthUtilities.SpawnEntity(entityId, "NanoCyborg002_FR", 2, "", "", "0", "static", "", "", 1, -1, true, false, true, ownerID, -1, "", 20);
            }
            else if (stage1)
            {
                Buffs.SetCustomVar("$NanoStage", 2f, true);

                Audio.Manager.BroadcastPlay(this.position, "ZalroDexNanoSpawn");
                RebirthUtilities.SpawnEntity(entityId, "NanoCyborg003_FR", 2, "", "", "0", "static", "", "", 1, -1, true, false, true, ownerID, -1, "", 20);
            }
            else if (stage2)
            {
                Buffs.SetCustomVar("$NanoStage", 3f, true);

                Audio.Manager.BroadcastPlay(this.position, "ZalroDexNanoSpawn");
                RebirthUtilities.SpawnEntity(entityId, "NanoCyborg004_FR", 2, "", "", "0", "static", "", "", 1, -1, true, false, true, ownerID, -1, "", 20);
            }
        }
        return base.DamageEntity(_damageSource, _strength, _criticalHit, _impulseScale);
    }

    /// <summary>
    /// Fixes the loot container size once per NPC; $FR_NPC_ContainerY 0 means this has not been
    /// done. An empty container becomes 10 by 1 for allyanimal-tagged entities, or 8 wide with a
    /// height from rand.RandomRange(3, 5) otherwise. A non-empty container keeps its size. Either
    /// way the height is stored, so later loads skip this, and OnUpdateLive grows survivors from
    /// that stored height.
    /// </summary>
    public override void OnAddedToWorld()
    {
        base.OnAddedToWorld();
        if (Buffs.GetCustomVar("$FR_NPC_ContainerY", 0f) == 0)
        {
            bool containerEmpty = lootContainer.IsEmpty();
            if (containerEmpty)
            {
                if (EntityTags.Test_AllSet(FastTags<TagGroup.Global>.Parse("allyanimal")))
                {
                    lootContainer.SetContainerSize(new Vector2i(10, 1), true);
                }
                else
                {
                    int containerHeight = rand.RandomRange(3, 5);
                    lootContainer.SetContainerSize(new Vector2i(8, containerHeight), true);
                }
            }
            Buffs.SetCustomVar("$FR_NPC_ContainerY", lootContainer.GetContainerSize().y, true);
        }

    }

    /// <summary>
    /// Reads optional settings from this entity's class after the base copy. Every key is checked
    /// first, so a missing property leaves the field's current value untouched.
    /// </summary>
    public override void CopyPropertiesFromEntityClass()
    {
        base.CopyPropertiesFromEntityClass();
        EntityClass _ec = EntityClass.list[this.entityClass];

        if (_ec.Properties.Values.ContainsKey("DespawnAfter"))
        {
            // Convert.ToUInt64 throws on a non-numeric value, so DespawnAfter must be a whole
            // number of 20-tick steps.
            tempSpawn = Convert.ToUInt64(_ec.Properties.Values["DespawnAfter"]);
        }
        if (_ec.Properties.Values.ContainsKey("WeaponType"))
            this.strWeaponType = _ec.Properties.Values["WeaponType"];
        if (_ec.Properties.Values.ContainsKey("Hirable"))
            this.isHirable = StringParsers.ParseBool(_ec.Properties.Values["Hirable"], 0, -1, true);

        // Read from the class itself: Init runs before the host places the entity in the world.
        _ec.Properties.ParseFloat("EyeHeight", ref this.flEyeHeight);

        // A non-empty name from RebirthUtilities.GetRandomName wins. Otherwise a random entry of
        // the comma-separated Names list is used. UnityEngine.Random.Range with int bounds
        // excludes the upper bound, so the index stays inside the array; for three names it is 0
        // to 2.
        if (_ec.Properties.Values.ContainsKey("Names"))
        {
            string names = _ec.Properties.Values["Names"];
            string[] splitNames = names.Split(',');
            string myName = RebirthUtilities.GetRandomName(this);
            if (myName != "")
            {
                this._strMyName = myName;
            }
            else
            {
                int randomIndex = UnityEngine.Random.Range(0, splitNames.Length);
                this._strMyName = splitNames[randomIndex];
            }
        }

        // Reset to false on every call. IsAlwaysAwake is read after SleeperInstantAwake, so it
        // decides when both are present.
        this.isAlwaysAwake = false;
        if (_ec.Properties.Values.ContainsKey("SleeperInstantAwake"))
            this.isAlwaysAwake = StringParsers.ParseBool(_ec.Properties.Values["SleeperInstantAwake"], 0, -1, true);
        if (_ec.Properties.Values.ContainsKey("IsAlwaysAwake"))
            this.isAlwaysAwake = StringParsers.ParseBool(_ec.Properties.Values["IsAlwaysAwake"], 0, -1, true);

        // Same random pick as for Names, without a generator override.
        if (_ec.Properties.Values.ContainsKey("Titles"))
        {
            string titles = _ec.Properties.Values["Titles"];
            string[] splitTitles = titles.Split(',');
            int randomIndex = UnityEngine.Random.Range(0, splitTitles.Length);
            this._strTitle = splitTitles[randomIndex];
        }

        // A Boundary subclass sets the collision box. Keys other than BoundaryBox and Center are
        // ignored, and either missing key falls back to 0,0,0. For example, only BoundaryBox 1,2,1
        // gives that box centred at 0,0,0.
        if (_ec.Properties.Classes.ContainsKey("Boundary"))
        {
            string box = "0,0,0";
            string center = "0,0,0";
            DynamicProperties dynamicProperties = _ec.Properties.Classes["Boundary"];
            foreach (KeyValuePair<string, string> dictValue in dynamicProperties.Values.Dict)
            {
                switch (dictValue.Key)
                {
                    case "BoundaryBox":
                        box = dynamicProperties.Values[dictValue.Key];
                        break;
                    case "Center":
                        center = dynamicProperties.Values[dictValue.Key];
                        break;
                }
            }
            Vector3 boundaryBox = StringParsers.ParseVector3(box);
            Vector3 boundaryCenter = StringParsers.ParseVector3(center);
            ConfigureBoundaryBox(boundaryBox, boundaryCenter);
        }

    }


    /// <summary>
    /// An NPC with an owner, or with a leader id from RebirthUtilities.GetLeader above 0, is not
    /// treated as dead outside the world; any other NPC is.
    /// </summary>
    public override bool IsDeadIfOutOfWorld()
    {
        if (this.LeaderUtils.Owner != null)
        {
            return false;
        }

        float leader = RebirthUtilities.GetLeader(this);
        if (leader > 0)
        {
            return false;
        }


        return true;
    }
    /// <summary>
    /// Defers to EntityTargetingUtilities.CanTakeDamage with the source looked up by id. The cast
    /// is a hard cast: a failed lookup passes null, but an entity that is not an EntityAlive throws
    /// InvalidCastException.
    /// </summary>
    public override bool CanDamageEntity(int _sourceEntityId)
    {
        return EntityTargetingUtilities.CanTakeDamage(this, (EntityAlive)this.world.GetEntity(_sourceEntityId));
    }

    /// <summary>
    /// Unloading is skipped while bWillRespawn is true. The lifespan expiry in OnUpdateLive and the
    /// permanent-death path in ProcessDamageResponseLocal clear it before the entity is meant to
    /// go.
    /// </summary>
    public override void MarkToUnload()
    {
        if (!this.bWillRespawn)
        {
            base.MarkToUnload();
        }
    }

    /// <summary>
    /// Hides the NPC for off-screen work when send is true and restores it when send is false.
    /// Hiding is guarded by $FR_NPC_Hidden, so a second hide does nothing; restoring has no guard
    /// and always runs the full reset. OnUpdateLive calls HideNPC(false) when hide time runs out,
    /// or when order 10 is replaced by order 1.
    /// </summary>
    public void HideNPC(bool send)
    {

        
        if (send)
        {
            if (Buffs.GetCustomVar("$FR_NPC_Hidden") == 1) {
                return;
            }
            // The entity fighting back at this NPC loses both its attack and revenge targets and
            // is ragdolled, and this NPC drops its own targets, so no fight continues while it is
            // hidden.
            EntityAlive revengeTarget = GetRevengeTarget();
            if (revengeTarget != null)
            {
                revengeTarget.attackTarget = null;
                revengeTarget.SetRevengeTarget(null);
                revengeTarget.DoRagdoll(default(DamageResponse));
            }

            attackTarget = null;
            SetRevengeTarget(null);

            // The current height scale is kept in $Scale so the restore branch can put it back;
            // that branch treats a stored 0 as 1.
            Buffs.SetCustomVar("$Scale", transform.localScale.y, true);

            // Collisions off and onMission set to 1; the restore branch reverses both.
            RebirthUtilities.toggleCollisions(false, this);

            Buffs.SetCustomVar("onMission", 1f, true);

            // ZalroDexRespawned also makes GetActivationCommands clear
            // $FR_NPC_RespawnCommandActivation.
            Buffs.AddBuff("ZalroDexRespawned");
            Buffs.AddBuff("ZalroDexResistFireShockSmoke");

            if (NavObject != null)
            {
                // The map marker stays active for a downed NPC awaiting respawn.
                if (Buffs.GetCustomVar("$FR_NPC_Respawn") == 0)
                {
                    this.NavObject.IsActive = false;
                }

            }
            DebugNameInfo = "";
            SetupDebugNameHUD(false);
            Buffs.SetCustomVar("$FR_NPC_Hidden", 1, true);


        }
        else
        {

            Buffs.SetCustomVar("$FR_NPC_Hidden", 0, true);

            float scale = Buffs.GetCustomVar("$Scale");
            if (scale == 0)
            {
                scale = 1.0f;
            }

            emodel.SetVisible(true, true);
            SetScale(scale);

            RebirthUtilities.toggleCollisions(true, this);
            HideDuration = 0;
            // The owner's repair buff and all of this NPC's mining buffs are removed, and bMine
            // and bRepair are cleared. As a result, the end-of-hide check in OnUpdateLive does not
            // unhide again, and no repair pass continues.
            if (this.LeaderUtils.Owner != null)
            {
                this.LeaderUtils.Owner.Buffs.RemoveBuff("ZalroDexHelpRepairBuff");
            }
            Buffs.RemoveBuff("ZalroDexHelpRepair");

            Buffs.RemoveBuff("ZalroDexGoMiningLogs");
            Buffs.RemoveBuff("ZalroDexGoMiningNailandScrews");
            Buffs.RemoveBuff("ZalroDexGoMiningClay");
            Buffs.RemoveBuff("ZalroDexGoMiningScrapIron");
            Buffs.RemoveBuff("ZalroDexGoMiningCoal");
            Buffs.RemoveBuff("ZalroDexGoMiningNitrate");
            Buffs.RemoveBuff("ZalroDexGoMiningLead");
            Buffs.RemoveBuff("ZalroDexGoMiningSand");
            Buffs.RemoveBuff("ZalroDexGoMiningShale");

            Buffs.RemoveBuff("ZalroDexGoMiningSandPremium");
            Buffs.RemoveBuff("ZalroDexGoMiningShalePremium");
            bMine = false;
            bRepair = false;
            // The variable is removed outright after being set to 0, so later reads see it as
            // missing and fall back to their default.
            Buffs.CVars.Remove("$FR_NPC_Hidden");

            Buffs.SetCustomVar("onMission", 0f, true);
            if (NavObject != null)
            {
                this.NavObject.IsActive = true;
            }
            attackTarget = null;
            SetRevengeTarget(null);
            // While $FR_NPC_Respawn is set, the two respawn buffs stay, because
            // ProcessDamageResponseLocal adds the same pair when the NPC goes down.
            float cVarRespawn = Buffs.GetCustomVar("$FR_NPC_Respawn");
            if (cVarRespawn == 0)
            {
                Buffs.RemoveBuff("ZalroDexRespawned");
                Buffs.RemoveBuff("ZalroDexResistFireShockSmoke");
            }
        }


    }

    /// <summary>
    /// Aims a ranged NPC at a body part and decides whether the shot is aimed at all. Only live,
    /// ranged-tagged NPCs with an attack target take this path. Everyone else, and aimed shots
    /// whose tagged collider cannot be found, use the base look vector.
    /// </summary>
    public override Vector3 GetLookVector()
    {
        if (!IsDead() && this.attackTarget != null && HasAnyTags(FastTags<TagGroup.Global>.Parse("ranged")))
        {
            // Body-part choice: the head is kept unless a roll from RandomRange(1, 11) exceeds
            // level minus 1, in which case RebirthVariables.bodyTags[roll] is aimed at. For
            // example, level 4 gives 3: a roll of 7 aims at bodyTags[7], and a roll of 2 keeps the
            // head. Higher levels keep the head more often.
            int level =  (int)Buffs.GetCustomVar("$FR_NPC_Level", 0);
            int zombieAccuracy = level - 1;
            int rngTags = GameManager.Instance.World.GetGameRandom().RandomRange(1, 11);
            string targetTag = "E_BP_Head";
            if (zombieAccuracy < rngTags)
            {
                targetTag = RebirthVariables.bodyTags[rngTags];
            }

            // The modifier is a percentage string, so 100 gives a factor of 1 and a base
            // missChance of 70. float.Parse throws if the setting is not a number.
            float zombieFactor = float.Parse(RebirthVariables.customRangedNPCAccuracyModifier) / 100f;
            float missChance = 70f * zombieFactor;
            // First aimed shot only: reads the held item's rate of fire and magazine size through
            // EffectManager, with the item's own values as defaults. rateOfFire is seconds per
            // shot and roundsPerMinute converts it back, so a level2 of 600 gives 0.1 s and 600
            // rounds per minute. The held item must have a ranged action at index 1.
            if (this.numMagazineSize == 0)
            {
                var itemActionRanged = inventory.holdingItem.Actions[1] as ItemActionRanged;
                var actionData = inventory.holdingItemData.actionData[1] as ItemActionRanged.ItemActionDataRanged;
                float level2 = EffectManager.GetValue(PassiveEffects.RoundsPerMinute, actionData.invData.itemValue, 60.0f / actionData.OriginalDelay, this, null, default(FastTags<TagGroup.Global>), true, true, true, true, true);
                float rateOfFire = 60 / level2;
                this.roundsPerMinute = 60f / rateOfFire;
                this.numMagazineSize = (int)EffectManager.GetValue(PassiveEffects.MagazineSize, actionData.invData.itemValue, itemActionRanged.BulletsPerMagazine, this, null, default(FastTags<TagGroup.Global>), true, true, true, true, true);
            }

            // Magazine weapons start from 60 and lose more the faster they fire above 60 rounds
            // per minute, using the multiplier 1 − (rpm / 60) / 15. For example, with factor 1 and
            // 600 rpm the multiplier is 1 − 10/15 ≈ 0.33, so missChance ≈ 20. At 900 rpm the
            // multiplier reaches 0.
            if (this.numMagazineSize > 1)
            {
                missChance = 60 * zombieFactor;
                int targetROF = 60;
                if (this.roundsPerMinute > targetROF)
                {
                    float tempMultiplier = 1 - (this.roundsPerMinute / targetROF) / 15;
                    missChance *= tempMultiplier;
                }
            }
            var randomTemp = level;
            // Each level adds 3 × factor points, from level × 0.3 × factor × 10. Continuing the
            // example at level 4: 20 + 12 = 32.
            missChance = missChance + (randomTemp * 0.3f * zombieFactor * 10);

            // A roll from RandomRange(1, 101) above missChance returns a vector pointing straight
            // up, so the shot is not aimed at the target. A higher missChance therefore gives more
            // aimed shots; with 32, a roll of 50 sends the shot upward.
            rngTags = GameManager.Instance.World.GetGameRandom().RandomRange(1, 101);
            if (missChance < rngTags)
            {
                return new Vector3(0f, 100f, 0f);
            }
            // The aim vector runs from the eye point (position plus eye height) to the first child
            // collider of the target carrying the chosen tag.
            var collider = ((Component)attackTarget).GetComponentsInChildren<Collider>().Where((Collider x) => (((Component)x).CompareTag(targetTag))).FirstOrDefault();
            if (collider != null)
            {
                return ((Component)collider).transform.position - (base.transform.position + new Vector3(0f, ((Entity)this).GetEyeHeight(), 0f));
            }
        }

        return base.GetLookVector();
    }

    /// <summary>
    /// A player counts as friendly exactly when RebirthUtilities.VerifyFactionStanding(this,
    /// player, false) returns false.
    /// </summary>
    public override bool IsFriendlyPlayer(EntityPlayer player)
    {
        if (!RebirthUtilities.VerifyFactionStanding(this, player, false)) return true;

        return false;
    }

    /// <summary>
    /// Per-frame update split into blocks, each on its own timer, that read and write the shared
    /// custom variables. Several early returns skip everything after them, including
    /// base.OnUpdateLive: a sleeping NPC while .TempPause is 0, lifespan removal, and the unhide
    /// after mining or repair. NPCs tagged ignoreFactionChange, disabled ones and downed ones run
    /// only the server blocks and the base update. All other NPCs also run the companion, speech,
    /// leveling, repair, healing and weapon blocks.
    /// </summary>
    public override void OnUpdateLive()
    {

        // Read once at the top. The blocks below use these copies, so a change to either variable
        // later in the same update is seen only on the next one.
        float respawn = Buffs.GetCustomVar("$FR_NPC_Respawn", 0f);
        float leader = RebirthUtilities.GetLeader(this);
        // Half-second server block: an owned NPC that is not an ally animal copies the owner's
        // crouch state.
        if (ConnectionManager.Instance.IsServer && Time.time - ownerFastCheck > ownerFastTick)
        {
            ownerFastCheck = Time.time;
            if (this.LeaderUtils.Owner != null)
            {
                if (!HasAnyTags(FastTags<TagGroup.Global>.Parse("allyanimal")))
                {
                    this.Crouching = this.LeaderUtils.Owner.Crouching;
                }
            }
        }

        if (ConnectionManager.Instance.IsServer && Time.time - ownerMidCheck > ownerMidTick)
        {
            ownerMidCheck = Time.time;
            // The temporary rage buff goes only to melee NPCs and ally animals. It is given while
            // the owner has primary class 10 and a buff that HasBuffLike matches with ZalroDexRage,
            // and removed otherwise.
            if (this.LeaderUtils.Owner != null && (RebirthUtilities.IsPrimaryClass(LeaderUtils.Owner, 10) && RebirthUtilities.HasBuffLike(this.LeaderUtils.Owner, "ZalroDexRage")))
            {
                if (HasAnyTags(FastTags<TagGroup.Global>.Parse("allyanimal,melee")) && !Buffs.HasBuff("ZalroDexTempRageBuff"))
                {
                    Buffs.AddBuff("ZalroDexTempRageBuff", -1, true, false, -1);
                }
            }

            else if (Buffs.HasBuff("ZalroDexTempRageBuff"))
            {
                Buffs.RemoveBuff("ZalroDexTempRageBuff");
            }
        }

        // Ten-second server block: an owned NPC missing from RebirthManager's hire list for that
        // owner is despawned, unless its class is tagged temp.
        if (ConnectionManager.Instance.IsServer && Time.time - ownerSlowCheck > ownerSlowTick)
        {
            ownerSlowCheck = Time.time;
            if (this.LeaderUtils.Owner != null)
            {
                if (!RebirthManager.hasHire(this.LeaderUtils.Owner.entityId, this.entityId) && !EntityClass.Tags.Test_AnySet(FastTags<TagGroup.Global>.Parse("temp")))
                {
                    RebirthUtilities.DespawnEntity(this);
                }
            }
        }



        // Three-second server block: a downed NPC ($FR_NPC_Respawn 1) within 3 m of its owner's
        // spawn point gets buffBedrollAOEEffect. An undefined spawn point skips the check.
        if (ConnectionManager.Instance.IsServer && Time.time - bedrollCheck > bedrollTick)
        {
            bedrollCheck = Time.time;
            if (LeaderUtils.Owner != null)
            {
                SpawnPosition position2 = RebirthUtilities.GetSpawnPoint(LeaderUtils.Owner as EntityPlayer);
                if (!position2.IsUndef())
                {
                    float dist = Vector3.Distance(position, position2.position);
                    if (dist < 3 && respawn == 1)
                    {
                        Buffs.AddBuff("buffBedrollAOEEffect");
                    }

                }
            }

        }



        // Skipped entirely while .TempPause is nonzero. A sleeping NPC stops the update here, and
        // it is woken first unless it is downed. A downed NPC whose activation flag has been
        // cleared is held in sleeper pose 0 on each update.
        if (Buffs.GetCustomVar(".TempPause", 0f) == 0)
        {
            if (base.IsSleeping)
            {
                if (respawn == 0)
                {
                    ConditionalTriggerSleeperWakeUp();
                }
                return;
            }
            if (respawn == 1 && Buffs.GetCustomVar("$FR_NPC_RespawnCommandActivation") == 0)
            {
                TriggerSleeperPose(0);
            }
        }

        // A $StartScale of 0 or less leaves the scale as it is, but the flag is still set.
        if (!setSize)
        {
            float startScale = Buffs.GetCustomVar("$StartScale");
            if (startScale > 0f)
            {
                scale = new Vector3(startScale, startScale, startScale);
                SetScale(startScale);
                OverrideSize = startScale;
            }
            setSize = true;
        }

        // Any existing map marker is unregistered first. A new one is added only for support
        // minions or bosses with event notifications on, using the health-bar icon variant when
        // target bar visibility is "always". Other NPCs are left without a marker here; the
        // position block registers one again for hired NPCs that are not downed.
        if (!setNavIcon)
        {
            string navIcon = "";
            if (this.NavObject != null)
            {
                NavObjectManager.Instance.UnRegisterNavObject(NavObject);
                this.NavObject = null;
            }


            if (RebirthVariables.customEventsNotification && Buffs.GetCustomVar("$varZalroDexSupportMinion") == 1f)
            {
                navIcon = RebirthVariables.navIconSupportEventNoHealth;

                if (RebirthVariables.customTargetBarVisibility == "always")
                {
                    navIcon = RebirthVariables.navIconSupportEvent;
                }
                AddNavObject(navIcon, "", "");
            }
            else if (RebirthVariables.customEventsNotification && Buffs.GetCustomVar("$varZalroDexBoss") == 1f)
            {
                navIcon = RebirthVariables.navIconBossEventNoHealthNPC;
                if (RebirthVariables.customTargetBarVisibility == "always")
                {
                    navIcon = RebirthVariables.navIconBossEventNPC;
                }
                AddNavObject(navIcon, "", "");
            }
            setNavIcon = true;
        }
        

        bool isAnimal = HasAnyTags(FastTags<TagGroup.Global>.Parse("allyanimal"));

        // Five-second server block. Leaderless NPCs age by in-game days and are removed once their
        // age reaches $MaxDaysAlive, default 2. Hired NPCs that are not downed refresh their
        // order, map marker and stored position.
        if (ConnectionManager.Instance.IsServer && Time.time - positionCheck > positionTick)
        {
            positionCheck = Time.time;
            if (leader == 0)
            {
                ulong blockWorldTime = GameManager.Instance.World.worldTime;
                (int, int, int) tuple = GameUtils.WorldTimeToElements(blockWorldTime);
                // Day number from world time; only the day element of the tuple is used.
                int days = tuple.Item1;

                // The first pass stores the day before the current one, so the next day already
                // counts as an age of 2. For example, an NPC first seen on day 5 stores 4. Later
                // on day 5 its age is 1 and is recorded; on day 6 its age is 2, which meets the
                // default limit, so it is removed.
                float originalDayAlive = Buffs.GetCustomVar("$OriginalDayAlive");
                if (originalDayAlive == 0)
                {
                    Buffs.SetCustomVar("$OriginalDayAlive", days - 1, true);
                }
                else
                {
                    if (originalDayAlive < days)
                    {
                        float numDaysAlive = days - originalDayAlive;

                        float maxDaysAlive = Buffs.GetCustomVar("$MaxDaysAlive");
                        if (maxDaysAlive == 0)
                        {
                            maxDaysAlive = 2;
                        }
                        if (numDaysAlive >= maxDaysAlive)
                        {
                            // bWillRespawn is cleared so MarkToUnload is not blocked for this
                            // entity, and the return skips the rest of the update.
                            bWillRespawn = false;
                            GameManager.Instance.World.RemoveEntity(entityId, EnumRemoveEntityReason.Unloaded);
                            return;
                        }
                        Buffs.SetCustomVar("$CurrentDayAlive", days, true);
                        Buffs.SetCustomVar("$NumDaysAlive", numDaysAlive, true);
                    }
                }
            }


            if (leader > 0)
            {
                if (respawn == 0)
                {
                    if (LeaderUtils.Owner != null)
                    {
                        // Order 10 is turned back into order 1 and the NPC is unhidden.
                        if (Buffs.GetCustomVar("CurrentOrder") == 10)
                        {
                            Buffs.SetCustomVar("CurrentOrder", 1, true);
                            HideNPC(false);
                        }
                        // $traveling is cleared whenever the owner is not attached to an entity.
                        // The zero-scale unhide in the five-second block only runs while
                        // $traveling is 0.
                        if (!LeaderUtils.Owner.AttachedToEntity)
                        {
                            Buffs.SetCustomVar("$traveling", 0f, true);
                        }
                        
                    }
                    // Re-registers the class nav object, named after EntityName, if the one-shot
                    // marker setup removed it.
                    if (this.NavObject == null)
                    {
                        this.NavObject = NavObjectManager.Instance.RegisterNavObject(EntityClass.list[base.entityClass].NavObject, this, "", false);
                        NavObject.name = EntityName;
                    }
                    // With order 1, the hire record's spawnPosition is overwritten every five
                    // seconds with the current position and yaw.
                    if (Buffs.GetCustomVar("CurrentOrder") == 1)
                    {
                        RebirthManager.UpdateHireInfo(entityId, "spawnPosition", "", position.ToString(), new Vector3(0f, rotation.y, 0f).ToString());
                    }

                }
            }

        }




        // Entities tagged ignoreFactionChange, disabled ones and downed ones skip all the custom
        // logic below and run only the base update.
        if (this.HasAllTags(FastTags<TagGroup.Global>.Parse("ignoreFactionChange")) || !enabled || respawn == 1)
        {
            base.OnUpdateLive();
        }
        else
        {
            if (this.LeaderUtils.Owner != null)
            {
                // Sixty-second check while CurrentOrder is 1. If the owner and entity pair is not
                // in RebirthManager.playerHires, it is added (not for temp classes) with zero
                // vectors and zero numbers. If it is found with a stored order above 0, the order
                // is set to follow.
                if ((Time.time - hiredCheck) > hiredTick)
                {
                    hiredCheck = Time.time;
                    bool found = false;
                    int order = -1;
                    if (Buffs.GetCustomVar("CurrentOrder") == 1)
                    {
                        foreach (RebirthManager.hireInfo playerHire in RebirthManager.playerHires)
                        {
                            if (playerHire.playerID == this.LeaderUtils.Owner.entityId && playerHire.hireID == entityId)
                            {
                                found = true;
                                order = playerHire.order;
                                break;
                            }
                        }
                        if (!found)
                        {
                            if (!EntityClass.Tags.Test_AnySet(FastTags<TagGroup.Global>.Parse("temp")))
                            {
                                RebirthManager.AddHire(this.LeaderUtils.Owner.entityId, entityId, EntityName, EntityClass.entityClassName, position, rotation,
                                    new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0, 0, 0, true);
                            }
                        }
                        else
                        {
                            if (order > 0)
                            {
                                RebirthManager.UpdateHireInfo(entityId, "order", "follow");
                            }
                        }
                    }
                }
            }


            // A stun flag left at 1 after the stun animation has stopped is cleared.
            if (GetCVar("_stunned") == 1f && !emodel.avatarController.IsAnimationStunRunning())
            {
                ClearStun();
            }

            FastTags<TagGroup.Global> tags = FastTags<TagGroup.Global>.Parse("survivor");
            bool isSurvivor = HasAllTags(tags);
            bool isNPC = HasAllTags(FastTags<TagGroup.Global>.Parse("npc"));



            // Every 1200 ticks for ally animals, an empty container is reset to 10 by 1, and the
            // owner's spawn point is cached in $SpawnPoint_X/Y/Z. ProcessDamageResponseLocal reads
            // that cache when the owner is offline.
            if (isAnimal)
            {
                ulong diff = GameTimer.Instance.ticks - AccumulatedTicksUpdate;
                if (diff >= 1200)
                {
                    AccumulatedTicksUpdate = GameTimer.Instance.ticks;
                    if (lootContainer != null)
                    {
                        if (lootContainer.IsEmpty() && lootContainer.containerSize != new Vector2i(10, 1))
                        {
                            lootContainer.SetContainerSize(new Vector2i(10, 1), true);
                        }

                        if (LeaderUtils.Owner)
                        {
                            EntityPlayer player = GameManager.Instance.World.GetEntity((LeaderUtils.Owner).entityId) as EntityPlayer;
                            if (player != null)
                            {
                                SpawnPosition pos = RebirthUtilities.GetSpawnPoint(player);
                                Buffs.SetCustomVar("$SpawnPoint_X", (float)pos.position.x);
                                Buffs.SetCustomVar("$SpawnPoint_Y", (float)pos.position.y);
                                Buffs.SetCustomVar("$SpawnPoint_Z", (float)pos.position.z);
                            }
                        }
                    }
                }
            }

            // Temp-tagged entities count one step per 20 ticks and get ZalroDexDespawnEntity once
            // the count reaches tempSpawn; with tempSpawn 60 that happens after about 1200 ticks.
            if (HasAnyTags(FastTags<TagGroup.Global>.Parse("temp")))
            {
                ulong diff = GameTimer.Instance.ticks - AccumulatedTicksDespawn;
                if (diff >= 20)
                {
                    AccumulatedTicksDespawn = GameTimer.Instance.ticks;
                    tempSpawnTime = tempSpawnTime + 1;
                }

                if (tempSpawnTime >= tempSpawn && !despawning)
                {
                    despawning = true;
                    Buffs.AddBuff("ZalroDexDespawnEntity");
                }
            }

            // Every 600 ticks, zombie companions follow the owner's ZalroDexPerkBlackMagic level.
            // On a change, the buff for the new level is added and the one for the stored old
            // level is removed. On the first pass the current level's buff is simply added.
            if (HasAnyTags(FastTags<TagGroup.Global>.Parse("zombieCompanion")))
            {
                ulong diff = GameTimer.Instance.ticks - AccumulatedTicksZombieCompanion;
                if (diff >= 600)
                {
                    AccumulatedTicksZombieCompanion = GameTimer.Instance.ticks;
                    if (LeaderUtils.Owner)
                    {
                        ProgressionValue perk = this.LeaderUtils.Owner.Progression.GetProgressionValue("ZalroDexPerkBlackMagic");
                        if (perk != null)
                        {
                            // The old level is read before the new one is stored, so the
                            // comparison below sees the value from the previous pass; 0 means no
                            // buff has been given yet.
                            float zombieLevel = Buffs.GetCustomVar("$FR_NPC_ZombieLvl");
                            Buffs.SetCustomVar("$FR_NPC_ZombieLvl", perk.Level, true);
                            if (zombieLevel > 0)
                            {
                                if (zombieLevel != perk.Level)
                                {
                                    Buffs.AddBuff("ZalroDexWitchDoctorZombies" + perk.Level);
                                    for (int i = 1; i < 11; i++)
                                    {
                                        if (i != perk.Level)
                                        {
                                            Buffs.RemoveBuff("ZalroDexWitchDoctorZombies" + zombieLevel);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Buffs.AddBuff("ZalroDexWitchDoctorZombies" + perk.Level);

                            }
                        }
                    }
                }
            }




            // A dead NPC whose loot container has been opened and emptied is unloaded and its
            // container removed. Until then the body stays.
            if (bDead)
            {
                if (lootContainer != null)
                {
                    if (lootContainer.bTouched && lootContainer.IsEmpty())
                    {
                        this.MarkToUnload();
                        KillLootContainer();
                    }
                }
            }
            else
            {




                // Ticks since AccumulatedTicks, which is reset only after more than 100 ticks. The
                // sound check below uses the same value.
                ulong diff = GameTimer.Instance.ticks - AccumulatedTicks;


                // While following (order 1) and the owner is attached to another entity, the NPC
                // is parked 100 units above the owner in fly and no-collision mode. Both modes are
                // switched off once the owner is detached.
                if (LeaderUtils.Owner && Buffs.GetCustomVar("CurrentOrder") == 1)
                {
                    if (LeaderUtils.Owner.AttachedToEntity)
                    {
                        position.x = LeaderUtils.Owner.position.x;
                        position.z = LeaderUtils.Owner.position.z;
                        position.y = LeaderUtils.Owner.position.y + 100;
                        IsFlyMode.Value = true;
                        IsNoCollisionMode.Value = true;
                    }
                    else
                    {
                        IsNoCollisionMode.Value = false;
                        IsFlyMode.Value = false;
                    }
                }

                // $FR_ENTITY_NotifiedEvent keeps the notified state in a custom variable, so the
                // event trigger below is sent only once per entity.
                float notifiedEvent = Buffs.GetCustomVar("$FR_ENTITY_NotifiedEvent");
                if (notifiedEvent == 1f)
                {
                    this.hasNotified = true;
                }

                // Boss event spawns give their first attack target the ZalroDexEventTrigger buff.
                if (attackTarget && this.hasNotified == false && this.HasAllTags(FastTags<TagGroup.Global>.Parse("boss,eventspawn")))
                {
                    this.hasNotified = true;
                    Buffs.SetCustomVar("$FR_ENTITY_NotifiedEvent", 1);
                    attackTarget.Buffs.AddBuff("ZalroDexEventTrigger");
                }

                if (diff > 100)
                {
                    AccumulatedTicks = GameTimer.Instance.ticks;
                }

                int randomChance = 0;


                // bSoundCheck is armed on every update where more than 30 ticks have passed since
                // AccumulatedTicks. Because that bookmark resets only above 100, the flag is
                // re-armed on each update in between. The fire-speech block consumes it.
                if (diff > 30)
                {
                    bSoundCheck = true;
                    AccumulatedTicksSound = GameTimer.Instance.ticks;
                }

                bool randomTarget = false;

                // Every 20 ticks the sighting check is armed and randomChance is drawn from 0 to
                // 19; on other updates randomChance stays 0.
                ulong diffRandomTarget = GameTimer.Instance.ticks - AccumulatedTicksSoundTarget;
                if (diffRandomTarget > 20)
                {
                    randomTarget = true;
                    AccumulatedTicksSoundTarget = GameTimer.Instance.ticks;
                    randomChance = UnityEngine.Random.Range(0, 20);
                }

                ulong diffSound = GameTimer.Instance.ticks - AccumulatedTicksSoundRandom;
                // Random chatter needs more than 5000 ticks since the last chatter and the draw
                // above to be exactly 5, a 1-in-20 chance on armed updates only.
                if (diffSound > 5000 && randomChance == 5) //Makes this so NPCs don't act crazy
                {
                    bSoundRandomCheck = true;
                    AccumulatedTicksSoundRandom = GameTimer.Instance.ticks;
                }

                ulong diffSoundKillingSpree = GameTimer.Instance.ticks - AccumulatedTicksSoundKillingSpree;
                if (diffSoundKillingSpree > 600)
                { //Makes this so my guy's don't act so crazy about killing 1 zombie
                    killingSpree = 0;
                    AccumulatedTicksSoundKillingSpree = GameTimer.Instance.ticks;
                }

                // Starts the sighting clock on the first update so the 1800-tick release below has
                // a base.
                if (AccumulatedTicksFoundAttackTarget == 0)
                {
                    AccumulatedTicksFoundAttackTarget = GameTimer.Instance.ticks;
                }

                bool okToCheck = true;

                if (!this.enabled || respawn == 1)
                {
                    okToCheck = false;
                }

                // A speech line is blocked while any of the four speech buffs is active; each
                // speech block adds one of them when it plays.
                bool recentlyTalked = (Buffs.HasBuff("ZalroDexNPCOtherAttackedSelf") || Buffs.HasBuff("ZalroDexNPCOtherDamagedSelf") || Buffs.HasBuff("ZalroDexNPCOnFire")) || Buffs.HasBuff("ZalroDexNPCRandom");
                // Sighting speech runs only for non-animals on an armed update with no latched
                // target, when the attack target is an EntityNPCRebirth tagged both bandit and
                // ranged. The latch and timestamp are set even if no sound follows. Outside horde
                // night, tags containing -CST- are collected as sound names,
                // ZalroDexNPCCanSeeTarget is added, and one of them is broadcast at this position.
                if (!isAnimal && randomTarget == true && hasAttackTarget == false && okToCheck == true && recentlyTalked == false)
                {

                    if (GetAttackTarget() != null)
                    {
                        if (GetAttackTarget() is EntityNPCRebirth)
                        {
                            EntityNPCRebirth targetType = (EntityNPCRebirth)GetAttackTarget();
                            if (targetType.HasAllTags(FastTags<TagGroup.Global>.Parse("bandit,ranged")))
                            {
                                hasAttackTarget = true;
                                AccumulatedTicksFoundAttackTarget = GameTimer.Instance.ticks;
                                List<String> myTags = EntityTags.GetTagNames();
                                List<string> randomTags = new List<string>();
                                if (!RebirthUtilities.IsHordeNight())
                                {
                                    foreach (string tagName in myTags)
                                    {
                                        if (tagName.Contains("-CST-"))
                                        {
                                            randomTags.Add(tagName);
                                        }
                                    }
                                    if (randomTags.Count > 0)
                                    {
                                        Buffs.AddBuff("ZalroDexNPCCanSeeTarget");
                                        int randomTag = UnityEngine.Random.Range(0, randomTags.Count - 1);
                                        if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsSinglePlayer)
                                        {
                                            if (this.LeaderUtils.Owner != null)
                                            {
                                                Audio.Manager.BroadcastPlay(position, randomTags[randomTag]);
                                            }
                                            else
                                            {
                                                Audio.Manager.BroadcastPlay(position, randomTags[randomTag]);
                                            }

                                        }
                                        else
                                        {
                                            if (this.LeaderUtils.Owner != null)
                                            {
                                                Audio.Manager.BroadcastPlay(position, randomTags[randomTag]);
                                            }
                                            else
                                            {
                                                Audio.Manager.BroadcastPlay(position, randomTags[randomTag]);
                                            }

                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                else
                {
                    // When the sighting path is not taken, the latch is released on a 1-in-10
                    // draw, once more than 1800 ticks have passed since the sighting and there is
                    // no attack target.
                    randomChance = UnityEngine.Random.Range(0, 10);
                    if ((AccumulatedTicksFoundAttackTarget + 1800 < GameTimer.Instance.ticks) && GetAttackTarget() == null && randomChance == 5)
                    {
                        hasAttackTarget = false;
                    }
                }

                recentlyTalked = (Buffs.HasBuff("ZalroDexNPCOtherAttackedSelf") || Buffs.HasBuff("ZalroDexNPCOtherDamagedSelf") || Buffs.HasBuff("ZalroDexNPCOnFire")) || Buffs.HasBuff("ZalroDexNPCRandom");
                // Random chatter for owned non-animals that are not burning and have no latched
                // target, outside horde night: a tag containing -R- is broadcast and
                // ZalroDexNPCRandom is added. bSoundRandomCheck is cleared even when no such tag
                // exists, so the 5000-tick wait starts over.
                if (!isAnimal && !isOnFire && !hasAttackTarget && bSoundRandomCheck && LeaderUtils.Owner && !RebirthUtilities.IsHordeNight() && okToCheck == true && recentlyTalked == false)
                {
                    List<String> myTags = EntityTags.GetTagNames();
                    List<string> randomTags = new List<string>();
                    foreach (string tagName in myTags)
                    {
                        if (tagName.Contains("-R-"))
                        {
                            randomTags.Add(tagName);
                        }
                    }
                    if (randomTags.Count > 0)
                    {
                        Buffs.AddBuff("ZalroDexNPCRandom");
                        int randomTag = UnityEngine.Random.Range(0, randomTags.Count - 1);
                        if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsSinglePlayer)
                        {
                            if (this.LeaderUtils.Owner != null)
                            {
                                Audio.Manager.BroadcastPlay(position, randomTags[randomTag]);
                            }
                            else
                            {
                                Audio.Manager.BroadcastPlay(position, randomTags[randomTag]);
                            }

                        }
                        else
                        {
                            if (this.LeaderUtils.Owner != null)
                            {
                                Audio.Manager.BroadcastPlay(position, randomTags[randomTag]);
                            }
                            else
                            {
                                Audio.Manager.BroadcastPlay(position, randomTags[randomTag]);
                            }

                        }
                    }
                    bSoundRandomCheck = false;
                }




                // Fire speech runs on each armed sound check for owned non-animals; burning means
                // any of the listed fire buffs is present. Only the first tag containing -OF- is
                // used. isOnFire is set afterwards, so the line plays only when burning starts,
                // and it clears as soon as a check finds no fire buff.
                if (!isAnimal && bSoundCheck == true && LeaderUtils.Owner && okToCheck == true)
                {
                    bSoundCheck = false;
                    bool isOnFireNoBuff = (Buffs.HasBuff("buffBurningFlamingArrow") || Buffs.HasBuff("buffBurningMolotov") || Buffs.HasBuff("buffBurningEnvironmentHack") || Buffs.HasBuff("buffBurningEnvironment") || Buffs.HasBuff("buffBurningElement") || Buffs.HasBuff("buffIsOnFire") || Buffs.HasBuff("ZalroDexFireZombieAoEDamage") || Buffs.HasBuff("ZalroDexFireZombieAoEDamageDisplay") || Buffs.HasBuff("ZalroDexAddBurningEnemyBoss")) || Buffs.HasBuff("ZalroDexBurningTrapDamage");
                    if (isOnFireNoBuff)
                    {
                        List<String> myTags = EntityTags.GetTagNames();
                        List<string> randomTags = new List<string>();
                        recentlyTalked = (Buffs.HasBuff("ZalroDexNPCOtherAttackedSelf") || Buffs.HasBuff("ZalroDexNPCOtherDamagedSelf") || Buffs.HasBuff("ZalroDexNPCOnFire")) || Buffs.HasBuff("ZalroDexNPCRandom");
                        if (isOnFire == false && myTags.Count > 0 && recentlyTalked == false)
                        {
                            foreach (string tagName in myTags)
                            {
                                if (tagName.Contains("-OF-"))
                                {
                                    randomTags.Add(tagName);
                                    break;
                                }
                            }
                            if (randomTags.Count > 0)
                            {
                                Buffs.AddBuff("ZalroDexNPCOnFire");
                                int randomTag = UnityEngine.Random.Range(0, randomTags.Count - 1);
                                if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsSinglePlayer)
                                {
                                    if (this.LeaderUtils.Owner != null)
                                    {
                                        Audio.Manager.BroadcastPlay(position, randomTags[randomTag]);
                                    }
                                    else
                                    {
                                        Audio.Manager.BroadcastPlay(position, randomTags[randomTag]);
                                    }

                                }
                                else
                                {
                                    if (this.LeaderUtils.Owner != null)
                                    {
                                        Audio.Manager.BroadcastPlay(position, randomTags[randomTag]);
                                    }
                                    else
                                    {
                                        Audio.Manager.BroadcastPlay(position, randomTags[randomTag]);
                                    }

                                }
                            }
                        }
                        isOnFire = true;
                    }
                    else
                    {
                        isOnFire = false;
                    }
                }
                float myRandomTimeInterval = 5;  //Default 5 seconds

                //HIDE ALLY NPC FOR REPAIR or MINING FUNCTION

                delta = 0;
                // Remaining hide time is HideDuration minus world time divided by the
                // TimeOfDayIncPerSec stat, clamped at 0. For example, HideDuration 5000, world
                // time 96000 and a stat of 20 give 4800, so delta is 200. NPCs that are not hidden
                // keep delta 0.
                if (Buffs.GetCustomVar("$FR_NPC_Hidden") == 1f)
                {

                    delta = HideDuration - (((int)GameManager.Instance.World.worldTime) / GameStats.GetInt(EnumGameStats.TimeOfDayIncPerSec));

                    if (delta < 0)
                    {
                        delta = 0f;
                    }
                }

                // Five-second block for magazine setup, leveling and the end of a hide.
                if ((Time.time - updateCheck) > myRandomTimeInterval)
                {
                    updateCheck = Time.time;


                    float magSize = Buffs.GetCustomVar("$Magsize");
                    float level = Buffs.GetCustomVar("$FR_NPC_Level");

                    // $Magsize 0 means not initialised, so all four magazine variables are filled
                    // from RebirthUtilities.GetNPCMagazineSize.
                    if (!isAnimal && magSize == 0)
                    {
                        int newMagSize = RebirthUtilities.GetNPCMagazineSize(this);
                        Buffs.SetCustomVar("$Magsize", (float)newMagSize, true);
                        Buffs.SetCustomVar("$roundsinmag", (float)newMagSize, true);
                        Buffs.SetCustomVar("$Burstsize", (float)newMagSize, true);
                        Buffs.SetCustomVar("$burstrate", (float)newMagSize, true);
                    }


                    float varNumKills = Buffs.GetCustomVar("$varNumKills");
                    bool updateStats = false;
                    int currentLevel = 0;

                    // Kill-count bands set the NPC level, with each bound multiplied by
                    // adjustPower: 1.5 for most entities, 1 for ally animals not tagged panther.
                    // With 1.5, 200 kills falls in 75 < k ≤ 225 and gives level 2. An animal with
                    // 200 kills falls in 150 < k ≤ 300 and gives level 3. A negative count matches
                    // no band and leaves currentLevel at 0.
                    float adjustPower = 1.5f;
                    if (isAnimal && !HasAnyTags(FastTags<TagGroup.Global>.Parse("panther")))
                    {
                        adjustPower = 1f; 
                    }
                    if (varNumKills >= 0 && varNumKills <= (50 * adjustPower))
                    {
                        currentLevel = 1;
                    }
                    else if (varNumKills > (50 * adjustPower) && varNumKills <= (150 * adjustPower))
                    {
                        currentLevel = 2;
                        
                    }
                    else if (varNumKills > (150 * adjustPower) && varNumKills <= (300 * adjustPower))
                    {
                        currentLevel = 3;
                        
                    }
                    else if (varNumKills > (300 * adjustPower) && varNumKills <= (500 * adjustPower))
                    {
                        currentLevel = 4;
                        
                    }
                    else if (varNumKills > (500 * adjustPower) && varNumKills <= (750 * adjustPower))
                    {
                        currentLevel = 5;
                    }
                    else if (varNumKills > (750 * adjustPower) && varNumKills <= (1050 * adjustPower))
                    {
                        currentLevel = 6;
                        
                    }
                    else if (varNumKills > (1050 * adjustPower) && varNumKills <= (1400 * adjustPower))
                    {
                        currentLevel = 7;
                        
                    }
                    else if (varNumKills > (1400 * adjustPower) && varNumKills <= (1800 * adjustPower))
                    {
                        currentLevel = 8;
                        
                    }
                    else if (varNumKills > (1800 * adjustPower) && varNumKills <= (2250 * adjustPower))
                    {
                        currentLevel = 9;
                        
                    }
                    else if (varNumKills > (2250 * adjustPower))
                    {
                        currentLevel = 10;
                    }
                    
                    // The stored level only ever rises. A higher band raises it and recomputes
                    // three magazine variables, leaving $roundsinmag as it is.
                    if (currentLevel > level)
                    {
                        Buffs.SetCustomVar("$FR_NPC_Level", (float)currentLevel, true);
                        updateStats = true;
                    }

                    if (updateStats)
                    {
                        int newMagSize = RebirthUtilities.GetNPCMagazineSize(this);
                        Buffs.SetCustomVar("$Magsize", (float)newMagSize, true);
                        Buffs.SetCustomVar("$Burstsize", (float)newMagSize, true);
                        Buffs.SetCustomVar("$burstrate", (float)newMagSize, true);
                    }



                    // When hide time is over, a mining or repairing NPC is unhidden and the update
                    // stops here, before base.OnUpdateLive. Otherwise an NPC at zero scale that is
                    // not traveling is also unhidden.
                    if (delta == 0)
                    {
                        if (bMine || bRepair)
                        {
                            HideNPC(false);
                            return;
                        }
                        else
                        {
                            if (transform.localScale == new Vector3(0, 0, 0) && Buffs.GetCustomVar("$traveling") == 0)
                            {
                                HideNPC(false);
                            }
                        }
                    }

                }

                // Repair work runs on every update while bRepair is set. The first update of a
                // request records the start tick, zeroes the block count, restarts the stopwatch,
                // and parses strSerialize back into shortfall rows before clearing it.
                if (bRepair == true)
                {

                    if (bRepairing == false)
                    {
                        GameTimerTicks = GameTimer.Instance.ticks;
                        bRepairing = true;
                        numRepairedBlocks = 0;

                        watch.Reset();
                        watch.Start();


                        if (strSerialize != null)
                        {
                            if (strSerialize.Length > 0)
                            {
                                // Each '<' entry becomes one row and each '|' part a column, so
                                // resourceNail|4 gives the row [resourceNail, 4].
                                string[] splitEntries = strSerialize.Split('<');
                                if (splitEntries.Length > 0)
                                {
                                    for (int i = 0; i < splitEntries.Length; i++)
                                    {
                                        string[] splitReason = splitEntries[i].Split('|');
                                        for (int j = 0; j < splitReason.Length; j++)
                                        {
                                            this.strCouldNotRepair[this.numCouldNotRepair, j] = splitReason[j];
                                        }
                                        this.numCouldNotRepair++;
                                    }
                                }
                            }
                        }
                        strSerialize = "";

                    }

                    float repairBox_Width = RebirthVariables.repairWidth;
                    float repairBox_Height = RebirthVariables.repairHeight;

                    int repairCount = 0;
                    numCouldNotRepair = 0;

                    // The scan runs only while hide time remains and an owner exists. Repair items
                    // come from the owner's containers found by
                    // RemoteCraftingUtils.GetTileEntities.
                    if (delta > 0)
                    {
                        if (this.LeaderUtils.Owner != null)
                        {


                            List<TileEntity> containerList = RemoteCraftingUtils.GetTileEntities(this.LeaderUtils.Owner);

                            GameTimerTicks = GameTimer.Instance.ticks;
                            watch.Stop();

                            // Scans a box around the NPC: x and z from −repairWidth to
                            // +repairWidth, and y from repairHeight below to repairHeight above
                            // its height. With width 5 and height 3, that is 11 × 11 × 7 = 847
                            // blocks.
                            for (int incx = -(int)repairBox_Width; incx <= repairBox_Width; incx++)
                            {
                                for (int incz = -(int)repairBox_Width; incz <= repairBox_Width; incz++)
                                {
                                    for (int incy = (int)this.position.y - (int)repairBox_Height; incy <= (int)this.position.y + (int)repairBox_Height; incy++)
                                    {

                                        Vector3i blockPos = new Vector3i(this.position.x + incx, incy, this.position.z + incz);
                                        BlockValue blockValue = world.GetBlock(blockPos);

                                        if (!blockValue.isair)
                                        {


                                            if (blockValue.damage > 0)
                                            {
                                                // Only damaged blocks that are not one of the listed
                                                // terrain types are repaired.
                                                if (blockValue.Block.GetBlockName() != "terrAsphalt" && blockValue.Block.GetBlockName() != "terrGravel" && blockValue.Block.GetBlockName() != "terrForestGround" && blockValue.Block.GetBlockName() != "terrDestroyedStone" && blockValue.Block.GetBlockName() != "terrSnow" && blockValue.Block.GetBlockName() != "terrDesertGround" && blockValue.Block.GetBlockName() != "terrBurntForestGround" && blockValue.Block.GetBlockName() != "terrDirt" && blockValue.Block.GetBlockName() != "terrSand" && blockValue.Block.GetBlockName() != "terrSandStone" && blockValue.Block.GetBlockName() != "terrTopSoil" && blockValue.Block.GetBlockName() != "terrDestroyedWoodDebris")
                                                {
                                                    // Each repair item's count is scaled by the damage
                                                    // fraction and rounded up. For example, damage 250
                                                    // of MaxDamage 1000 is 0.25, so a repair cost of 10
                                                    // needs ceil(2.5) = 3 items.
                                                    float damagePercentage = (float)blockValue.damage / (float)Block.list[blockValue.type].MaxDamage;

                                                    if (blockValue.Block.RepairItems != null)
                                                    {
                                                        for (int i = 0; i < blockValue.Block.RepairItems.Count; i++)
                                                        {
                                                            int damage = blockValue.Block.RepairItems[i].Count;

                                                            damage = (int)Mathf.Ceil(damagePercentage * damage);

                                                            ItemValue goodValue = new ItemValue(ItemClass.GetItem(blockValue.Block.RepairItems[i].ItemName).type, true);

                                                            // If the containers hold enough, the items are
                                                            // removed, damage is set to 0, and the block is
                                                            // written locally and sent with SetBlockRPC.
                                                            // Otherwise the item name and needed count are
                                                            // recorded as a shortfall row.
                                                            bool hasRepairItem = RebirthUtilities.ContainersHaveItem(containerList, damage, goodValue);

                                                            if (!hasRepairItem)
                                                            {
                                                                strCouldNotRepair[numCouldNotRepair, 0] = blockValue.Block.RepairItems[i].ItemName;
                                                                strCouldNotRepair[numCouldNotRepair, 1] = damage.ToString();
                                                                numCouldNotRepair++;

                                                            }
                                                            else
                                                            {
                                                                RebirthUtilities.RemoveContainerItems(containerList, damage, goodValue);
                                                                blockValue.damage = 0;
                                                                Chunk chunk = world.GetChunkFromWorldPos(blockPos) as Chunk;
                                                                world.SetBlock(chunk.ClrIdx, blockPos, blockValue, false, false);
                                                                world.SetBlockRPC(chunk.ClrIdx, blockPos, blockValue, blockValue.Block.Density);

                                                                numRepairedBlocks++;

                                                            }


                                                        }
                                                    }

                                                    // repairCount counts the damaged non-terrain blocks
                                                    // visited. Reaching 100000 breaks out of all three
                                                    // loops and leaves the request open for a later
                                                    // update.
                                                    repairCount++;
                                                    if (repairCount >= 100000)
                                                    {
                                                        break;
                                                    }
                                                }

                                            }
                                        }

                                        if (repairCount >= 100000)
                                        {
                                            break;
                                        }


                                    }
                                    if (repairCount >= 100000)
                                    {
                                        break;
                                    }

                                }
                            }

                            // A full scan ends the request by clearing both flags. The owner then
                            // gets the repaired count in $varZalroDexHelpRepairBuffDisplay, this
                            // entity id in $FR_NPC_Repair, and the ZalroDexHelpRepairBuff.
                            if (repairCount < 100000)
                            {



                                bRepairing = false;
                                bRepair = false;

                                if (this.LeaderUtils.Owner)
                                {
                                    int numRepairBlocks = numRepairedBlocks;

                                    this.LeaderUtils.Owner.Buffs.SetCustomVar("$varZalroDexHelpRepairBuffDisplay", numRepairBlocks, true);
                                    this.LeaderUtils.Owner.Buffs.SetCustomVar("$FR_NPC_Repair", this.entityId, true);
                                    this.LeaderUtils.Owner.Buffs.AddBuff("ZalroDexHelpRepairBuff");
                                }


                                // Shortfall rows are joined, split again, and merged by item name
                                // with their counts summed. For example, resourceNail|3,
                                // resourceWood|2 and resourceNail|4 become
                                // resourceNail|7<resourceWood|2, in first-seen order, which is
                                // saved in strSerialize.
                                if (numCouldNotRepair > 0)
                                {
                                    String strCouldNotRepairString = "";
                                    for (int j = 0; j < numCouldNotRepair; j++)
                                    {
                                        if (strCouldNotRepairString.Length > 0)
                                        {
                                            strCouldNotRepairString += "<";
                                        }
                                        strCouldNotRepairString = strCouldNotRepairString + strCouldNotRepair[j, 0] + "|" + strCouldNotRepair[j, 1];
                                    }

                                    strSerialize = strCouldNotRepairString;

                                    string[,] uniqueStrCouldNotRepair = new string[(numCouldNotRepair * 2), 2];

                                    int numUniqueStrCouldNotRepair = 0;

                                    string[] splitEntries = strSerialize.Split('<');


                                    if (splitEntries.Length > 0)
                                    {
                                        for (int i = 0; i < splitEntries.Length; i++)
                                        {

                                            string[] splitReason = splitEntries[i].Split('|');

                                            for (int j = 0; j < splitReason.Length; j++)
                                            {
                                                uniqueStrCouldNotRepair[numUniqueStrCouldNotRepair, j] = splitReason[j];
                                            }

                                            numUniqueStrCouldNotRepair++;
                                        }

                                    }

                                    string[,] finalStrCouldNotRepair = new string[(numUniqueStrCouldNotRepair * 2), 2];
                                    int numfinalStrCouldNotRepair = 0;


                                    for (int i = 0; i < numUniqueStrCouldNotRepair; i++)
                                    {

                                        if (numfinalStrCouldNotRepair > 0)
                                        {
                                            bool hasResource = false;
                                            for (int j = 0; j < numfinalStrCouldNotRepair; j++)
                                            {
                                                if (finalStrCouldNotRepair[j, 0] == uniqueStrCouldNotRepair[i, 0])
                                                {

                                                    hasResource = true;
                                                    int added = 0;
                                                    // Counts are parsed back with int.Parse, so they
                                                    // must stay plain integers as written by
                                                    // damage.ToString().
                                                    int one = int.Parse(finalStrCouldNotRepair[j, 1]);
                                                    int two = int.Parse(uniqueStrCouldNotRepair[i, 1]);

                                                    added = (one + two);

                                                    finalStrCouldNotRepair[j, 1] = added.ToString();
                                                }

                                            }

                                            if (hasResource == false)
                                            {
                                                finalStrCouldNotRepair[numfinalStrCouldNotRepair, 0] = uniqueStrCouldNotRepair[i, 0];
                                                finalStrCouldNotRepair[numfinalStrCouldNotRepair, 1] = uniqueStrCouldNotRepair[i, 1];

                                                numfinalStrCouldNotRepair++;
                                            }

                                        }
                                        else
                                        {
                                            finalStrCouldNotRepair[numfinalStrCouldNotRepair, 0] = uniqueStrCouldNotRepair[i, 0];
                                            finalStrCouldNotRepair[numfinalStrCouldNotRepair, 1] = uniqueStrCouldNotRepair[i, 1];

                                            numfinalStrCouldNotRepair++;

                                        }
                                    }
                                    String finalCouldNotRepair = "";
                                    for (int i = 0; i < numfinalStrCouldNotRepair; i++)
                                    {
                                        if (finalCouldNotRepair.Length > 0)
                                        {
                                            finalCouldNotRepair += "<";
                                        }
                                        finalCouldNotRepair = finalCouldNotRepair + finalStrCouldNotRepair[i, 0] + "|" + finalStrCouldNotRepair[i, 1];
                                    }

                                    strSerialize = finalCouldNotRepair;
                                }
                            }
                            else
                            {
                                // A capped scan keeps its shortfalls unmerged in strSerialize.
                                if (numCouldNotRepair > 0)
                                {
                                    String strCouldNotRepairString = "";
                                    for (int j = 0; j < numCouldNotRepair; j++)
                                    {
                                        if (strCouldNotRepairString.Length > 0)
                                        {
                                            strCouldNotRepairString += "<";
                                        }
                                        strCouldNotRepairString = strCouldNotRepairString + strCouldNotRepair[j, 0] + "|" + strCouldNotRepair[j, 1];
                                    }

                                    strSerialize = strCouldNotRepairString;
                                }
                            }
                        }

                    }

                }

                // npc-tagged entities run container-driven upkeep every 60 ticks while owned and
                // not downed, then update hireability on every update.
                if (isNPC)
                {
                    ulong diffSurvivor = GameTimer.Instance.ticks - AccumulatedTicksSurvivor;
                    float npcRespawn = Buffs.GetCustomVar("$FR_NPC_Respawn", 0f);
                    if (diffSurvivor >= 60 && LeaderUtils.Owner != null && npcRespawn == 0.0f)
                    {
                        AccumulatedTicksSurvivor = GameTimer.Instance.ticks;

                        if (lootContainer != null)
                        {


                            // This burning test also counts ZalroDexFireZombieDamage, which the
                            // fire-speech test above does not include.
                            bool isOnFireNoBuff = (Buffs.HasBuff("ZalroDexFireZombieDamage") || Buffs.HasBuff("buffBurningFlamingArrow") || Buffs.HasBuff("buffBurningMolotov") || Buffs.HasBuff("buffBurningEnvironmentHack") || Buffs.HasBuff("buffBurningEnvironment") || Buffs.HasBuff("buffBurningElement") || Buffs.HasBuff("buffIsOnFire") || Buffs.HasBuff("ZalroDexFireZombieAoEDamage") || Buffs.HasBuff("ZalroDexFireZombieAoEDamageDisplay") || Buffs.HasBuff("ZalroDexAddBurningEnemyBoss")) || Buffs.HasBuff("ZalroDexBurningTrapDamage");
                            bool containerEmpty = lootContainer.IsEmpty();

                            // Each resist mod in the container keeps its pair of resist and effect
                            // buffs active. Once the mod is gone, the pair is removed, checked
                            // through the resist buff.
                            ItemValue noFire = ItemClass.GetItem("ZalroDexModFireResist", false);
                            bool hasNoFire = lootContainer.HasItem(noFire);
                            if (hasNoFire)
                            {
                                Buffs.AddBuff("ZalroDexResistFire");
                                Buffs.AddBuff("ZalroDexAddFireBuffEffect");
                            }
                            else
                            {
                                if (Buffs.HasBuff("ZalroDexResistFire"))
                                {
                                    Buffs.RemoveBuff("ZalroDexResistFire");
                                    Buffs.RemoveBuff("ZalroDexAddFireBuffEffect");
                                }
                            }

                            ItemValue noShock = ItemClass.GetItem("ZalroDexModShockResist", false);
                            bool hasNoShock = lootContainer.HasItem(noShock);
                            if (hasNoShock)
                            {
                                Buffs.AddBuff("ZalroDexResistShock");
                                Buffs.AddBuff("ZalroDexAddShockBuffEffect");
                            }
                            else
                            {
                                if (Buffs.HasBuff("ZalroDexResistShock"))
                                {
                                    Buffs.RemoveBuff("ZalroDexResistShock");
                                    Buffs.RemoveBuff("ZalroDexAddShockBuffEffect");
                                }
                            }

                            ItemValue noSmoke = ItemClass.GetItem("ZalroDexModSmokeResist", false);
                            bool hasNoSmoke = lootContainer.HasItem(noSmoke);
                            if (hasNoSmoke)
                            {
                                Buffs.AddBuff("ZalroDexResistSmoke");
                                Buffs.AddBuff("ZalroDexAddSmokeBuffEffect");
                            }
                            else
                            {
                                if (Buffs.HasBuff("ZalroDexResistSmoke"))
                                {
                                    Buffs.RemoveBuff("ZalroDexResistSmoke");
                                    Buffs.RemoveBuff("ZalroDexAddSmokeBuffEffect");
                                }
                            }


                            ItemValue noFireShock = ItemClass.GetItem("ZalroDexModFireShockResist", false);
                            bool hasNoFireShock = lootContainer.HasItem(noFireShock);
                            if (hasNoFireShock)
                            {
                                Buffs.AddBuff("ZalroDexResistFireShock");
                                Buffs.AddBuff("ZalroDexAddFireShockBuffEffect");
                            }
                            else
                            {
                                if (Buffs.HasBuff("ZalroDexResistFireShock"))
                                {
                                    Buffs.RemoveBuff("ZalroDexResistFireShock");
                                    Buffs.RemoveBuff("ZalroDexAddFireShockBuffEffect");
                                }
                            }

                            ItemValue noFireShockSmoke = ItemClass.GetItem("ZalroDexModFireShockSmokeResist", false);
                            bool hasNoFireShockSmoke = lootContainer.HasItem(noFireShockSmoke);
                            if (hasNoFireShockSmoke)
                            {
                                Buffs.AddBuff("ZalroDexResistFireShockSmoke");
                                Buffs.AddBuff("ZalroDexAddFireShockSmokeBuffEffect");
                            }
                            else
                            {
                                if (Buffs.HasBuff("ZalroDexResistFireShockSmoke"))
                                {
                                    Buffs.RemoveBuff("ZalroDexResistFireShockSmoke");
                                    Buffs.RemoveBuff("ZalroDexAddFireShockSmokeBuffEffect");
                                }
                            }

                            // Survivors with an empty container grow it toward the stored base
                            // height plus the NPC level, capped at 10 rows and never shrunk. For
                            // example, base 4 and level 3 give 7 rows; base 8 and level 5 give 10.
                            if (isSurvivor && containerEmpty)
                            {
                                float oldContainerSize = Buffs.GetCustomVar("$FR_NPC_ContainerY");
                                if (oldContainerSize == 0)
                                {
                                    Buffs.SetCustomVar("$FR_NPC_ContainerY", lootContainer.GetContainerSize().y, true);
                                    oldContainerSize = lootContainer.GetContainerSize().y;
                                }

                                int currentContainerSize = lootContainer.GetContainerSize().y;
                                float follower = Buffs.GetCustomVar("$FR_NPC_Level");
                                int followerLevel = (int)(oldContainerSize) + (int)(follower);

                                if (followerLevel > 10)
                                {
                                    followerLevel = 10;
                                }

                                if (followerLevel > currentContainerSize)
                                {
                                    lootContainer.SetContainerSize(new Vector2i(8, followerLevel), true);
                                }
                            }

                            // A burning survivor drinks the first water jar found, checked in the
                            // order river, boiled, pure mineral. It then loses every listed fire
                            // buff and gains buffExtinguishFire and ZalroDexTempResistFire.
                            if (isSurvivor && !containerEmpty)
                            {
                                if (isOnFireNoBuff)
                                {
                                    ItemValue checkDrinkJarRiverWater = ItemClass.GetItem("drinkJarRiverWater", false);
                                    bool hasdrinkJarRiverWater = lootContainer.HasItem(checkDrinkJarRiverWater);
                                    ItemValue checkDrinkJarBoiledWater = ItemClass.GetItem("drinkJarBoiledWater", false);
                                    bool hasdrinkJarBoiledWater = lootContainer.HasItem(checkDrinkJarBoiledWater);
                                    ItemValue checkDrinkJarPureMineralWater = ItemClass.GetItem("drinkJarPureMineralWater", false);
                                    bool hasdrinkJarPureMineralWater = lootContainer.HasItem(checkDrinkJarPureMineralWater);
                                    bool removedItem = false;
                                    if (hasdrinkJarRiverWater)
                                    {
                                        RebirthUtilities.takeFromEntityContainer(this, "drinkJarRiverWater");
                                        removedItem = true;
                                    }
                                    else if (hasdrinkJarBoiledWater)
                                    {
                                        RebirthUtilities.takeFromEntityContainer(this, "drinkJarBoiledWater");
                                        removedItem = true;
                                    }
                                    else if (hasdrinkJarPureMineralWater)
                                    {
                                        RebirthUtilities.takeFromEntityContainer(this, "drinkJarPureMineralWater");
                                        removedItem = true;
                                    }
                                    if (removedItem)
                                    {
                                        Buffs.AddBuff("buffExtinguishFire");
                                        Buffs.RemoveBuff("ZalroDexFireZombieDamage");
                                        Buffs.RemoveBuff("buffBurningFlamingArrow");
                                        Buffs.RemoveBuff("buffBurningMolotov");
                                        Buffs.RemoveBuff("buffBurningEnvironmentHack");
                                        Buffs.RemoveBuff("buffBurningEnvironment");
                                        Buffs.RemoveBuff("buffBurningElement");
                                        Buffs.RemoveBuff("buffIsOnFire");
                                        Buffs.RemoveBuff("ZalroDexFireZombieAoEDamage");
                                        Buffs.RemoveBuff("ZalroDexFireZombieAoEDamageDisplay");
                                        Buffs.RemoveBuff("ZalroDexAddBurningEnemyBoss");
                                        Buffs.RemoveBuff("ZalroDexBurningTrapDamage");
                                        Buffs.AddBuff("ZalroDexTempResistFire");

                                    }
                                }
                            }

                            // Healing from container items. remainingHP is the missing health: max
                            // minus current plus the floored max modifier. newHealth subtracts
                            // healing already pending in medicalRegHealthAmount. Nothing is used
                            // while buffHealHealth is active, or when either value is 0 or less.
                            if (!containerEmpty)
                            {
                                int medicalRegHealthAmount = 0;
                                int maxHP = GetMaxHealth();

                                int existingHealth = this.Health;
                                int maxModHealth = (int)Math.Floor(Stats.Health.MaxModifier);
                                int remainingHP = maxHP - existingHealth - medicalRegHealthAmount + maxModHealth;

                                bool hasRegenBuff = Buffs.HasBuff("buffHealHealth");
                                float medicalRegHealthAmountInf1 = Buffs.GetCustomVar("medicalRegHealthAmount");
                                bool hasMedPainKillerAmount = Buffs.HasBuff("buffDrugPainkillers");

                                bool hasSkeletonBuff = HasAnyTags(FastTags<TagGroup.Global>.Parse("skeletonCompanion"));
                                bool hasZombieBuff = HasAnyTags(FastTags<TagGroup.Global>.Parse("zombieCompanion"));


                                float newHealth = (remainingHP - medicalRegHealthAmountInf1);
                                if (newHealth > 0 && remainingHP > 0 && !hasRegenBuff)
                                {
                                    ItemValue checkRottenFlesh = ItemClass.GetItem("foodRawMeat", false);
                                    bool hasRottenMeat = lootContainer.HasItem(checkRottenFlesh);
                                    ItemValue checkBones = ItemClass.GetItem("resourceBone", false);
                                    bool hasBones = lootContainer.HasItem(checkBones);
                                    ItemValue checkRawFlesh = ItemClass.GetItem("foodRottingFlesh", false);
                                    bool hasFlesh = lootContainer.HasItem(checkRawFlesh);

                                    ItemValue checkMedicalBandage = ItemClass.GetItem("medicalBandage", false);
                                    bool hasBandage = lootContainer.HasItem(checkMedicalBandage);
                                    ItemValue checkMedicalFirstAidBandage = ItemClass.GetItem("medicalFirstAidBandage", false);
                                    bool hasFABandage = lootContainer.HasItem(checkMedicalFirstAidBandage);
                                    ItemValue checkMedicalFirstAidKit = ItemClass.GetItem("medicalFirstAidKit", false);
                                    bool hasFAKit = lootContainer.HasItem(checkMedicalFirstAidKit);
                                    ItemValue checkDrugPainkillers = ItemClass.GetItem("drugPainkillers", false);
                                    bool hasPainkillers = lootContainer.HasItem(checkDrugPainkillers);

                                    // Companion kinds heal from their own item once enough health
                                    // is missing: zombie companions use rotting flesh at 90 or
                                    // more, skeleton companions use bones at 70, and ally animals
                                    // use raw meat at 140.
                                    if (hasZombieBuff)
                                    {
                                        if (newHealth >= 90 && hasFlesh)
                                        {
                                            Buffs.SetCustomVar("$medicRegHealthIncreaseSpeed", 4f);
                                            Buffs.AddBuff("ZalroDexRawMeatTrigger");
                                            RebirthUtilities.takeFromEntityContainer(this, "foodRottingFlesh");

                                            Buffs.AddBuff("ZalroDexBrainHealTrigger");
                                            Buffs.AddBuff("ZalroDexHealParticle");
                                        }
                                    }
                                    else if (hasSkeletonBuff)
                                    {
                                        if (newHealth >= 70 && hasBones)
                                        {
                                            Buffs.SetCustomVar("$medicRegHealthIncreaseSpeed", 4f);
                                            Buffs.AddBuff("ZalroDexRawMeatTrigger");
                                            RebirthUtilities.takeFromEntityContainer(this, "resourceBone");

                                            Buffs.AddBuff("ZalroDexBoneHealTrigger");
                                            Buffs.AddBuff("ZalroDexHealParticle");
                                        }
                                    }
                                    else if (isAnimal)
                                    {
                                        if (newHealth >= 140 && hasRottenMeat)
                                        {
                                            Buffs.SetCustomVar("$medicRegHealthIncreaseSpeed", 4f);
                                            Buffs.AddBuff("ZalroDexRawMeatHealTrigger");
                                            RebirthUtilities.takeFromEntityContainer(this, "foodRawMeat");

                                            Buffs.AddBuff("ZalroDexTriggerHealingAnim");

                                            Buffs.AddBuff("ZalroDexHealParticle");
                                        }
                                    }
                                    else
                                    {
                                        // Other NPCs try items in order and use at most one. The
                                        // order is: painkillers at 100 or more missing, under 50
                                        // health and no painkiller buff; a first aid kit at 100; a
                                        // first aid bandage for 20 to 99; a bandage for 6 to 19;
                                        // then fallbacks. For example, with max 300, current 40,
                                        // nothing pending, and no painkillers or kit, the 260
                                        // missing fails both ranged bandage tests and is served by
                                        // the first aid bandage fallback at 20 or more.
                                        if ((newHealth >= 100 && !hasMedPainKillerAmount && existingHealth < 50) && hasPainkillers)
                                        {
                                            Buffs.SetCustomVar("$buffDrugPainkillersDuration", 583f);
                                            Buffs.AddBuff("ZalroDexDrugPainkillersTrigger");
                                            RebirthUtilities.takeFromEntityContainer(this, "drugPainkillers");

                                            Buffs.AddBuff("ZalroDexTriggerHealingAnim");

                                            Buffs.AddBuff("ZalroDexHealParticle");
                                        }
                                        else if (newHealth >= 100 && hasFAKit)
                                        {
                                            Buffs.SetCustomVar("$medicRegHealthIncreaseSpeed", 4f);
                                            Buffs.AddBuff("ZalroDexMedicalFirstAidKitTrigger");
                                            RebirthUtilities.takeFromEntityContainer(this, "medicalFirstAidKit");

                                            Buffs.AddBuff("ZalroDexTriggerHealingAnim");

                                            Buffs.AddBuff("ZalroDexHealParticle");
                                        }
                                        else if ((newHealth >= 20 && newHealth < 100) && hasFABandage)
                                        {
                                            Buffs.SetCustomVar("$medicRegHealthIncreaseSpeed", 4f);
                                            Buffs.AddBuff("ZalroDexMedicalFirstAidBandageTrigger");
                                            RebirthUtilities.takeFromEntityContainer(this, "medicalFirstAidBandage");

                                            Buffs.AddBuff("ZalroDexTriggerHealingAnim");

                                            Buffs.AddBuff("ZalroDexHealParticle");
                                        }
                                        else if ((newHealth >= 6 && newHealth < 20) && hasBandage)
                                        {
                                            Buffs.SetCustomVar("$medicRegHealthIncreaseSpeed", 4f);
                                            Buffs.AddBuff("ZalroDexMedicalBandageTrigger");
                                            RebirthUtilities.takeFromEntityContainer(this, "medicalBandage");

                                            Buffs.AddBuff("ZalroDexTriggerHealingAnim");

                                            Buffs.AddBuff("ZalroDexHealParticle");
                                        }
                                        else if (newHealth >= 20 && hasFABandage)
                                        {
                                            Buffs.SetCustomVar("$medicRegHealthIncreaseSpeed", 4f);
                                            Buffs.AddBuff("ZalroDexMedicalFirstAidBandageTrigger");
                                            RebirthUtilities.takeFromEntityContainer(this, "medicalFirstAidBandage");

                                            Buffs.AddBuff("ZalroDexTriggerHealingAnim");

                                            Buffs.AddBuff("ZalroDexHealParticle");
                                        }
                                        else if (newHealth >= 6 && hasBandage)
                                        {
                                            Buffs.SetCustomVar("$medicRegHealthIncreaseSpeed", 4f);
                                            Buffs.AddBuff("ZalroDexMedicalBandageTrigger");
                                            RebirthUtilities.takeFromEntityContainer(this, "medicalBandage");

                                            Buffs.AddBuff("ZalroDexTriggerHealingAnim");

                                            Buffs.AddBuff("ZalroDexHealParticle");
                                        }
                                        else if ((newHealth >= 30 && !hasMedPainKillerAmount) && hasPainkillers)
                                        {
                                            Buffs.SetCustomVar("$buffDrugPainkillersDuration", 583f);
                                            Buffs.AddBuff("ZalroDexDrugPainkillersTrigger");
                                            RebirthUtilities.takeFromEntityContainer(this, "drugPainkillers");

                                            Buffs.AddBuff("ZalroDexTriggerHealingAnim");

                                            Buffs.AddBuff("ZalroDexHealParticle");
                                        }
                                        else if (newHealth >= 50 && hasFAKit)
                                        {
                                            Buffs.SetCustomVar("$medicRegHealthIncreaseSpeed", 4f);
                                            Buffs.AddBuff("ZalroDexMedicalFirstAidKitTrigger");
                                            RebirthUtilities.takeFromEntityContainer(this, "medicalFirstAidKit");

                                            Buffs.AddBuff("ZalroDexTriggerHealingAnim");

                                            Buffs.AddBuff("ZalroDexHealParticle");
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A downed NPC is not hireable. Otherwise it is made hireable, moved to the
                    // whiteriver faction unless tagged ignoreFactionChange, and has numReposition
                    // reset. This runs on every update, not on the 60-tick timer.
                    if (npcRespawn > 0f)
                        isHirable = false;
                    else
                    {
                        if (!this.HasAnyTags(FastTags<TagGroup.Global>.Parse("ignoreFactionChange")))
                            factionId = FactionManager.Instance.GetFactionByName("whiteriver").ID;
                        isHirable = true;
                        numReposition = 0;
                    }


                }




            }


            // Weapon swapping for living survivors runs after the base update.
            base.OnUpdateLive();
            if (!isAnimal && !bDead)
            {
                if (isSurvivor)
                {
                    // Any exception thrown while swapping is caught and discarded, so it ends the
                    // swap for this update without leaving OnUpdateLive.
                    try
                    {



                        // A value of 1 means a gun needs its ammo in the loot container; the
                        // unequip branches below act only when it is exactly 1.
                        float supplyAmmo = Buffs.GetCustomVar("$varZalroDexSupplyAmmo", 0f);

                        // Swapping starts only after the NPCInteractedFlag variable exists and the
                        // class names a weapon type.
                        if (Buffs.HasCustomVar("NPCInteractedFlag") && strWeaponType != "none")
                        {

                            ItemValue ammo762mmBulletBall = ItemClass.GetItem("ammo762mmBulletBall", false);
                            ItemValue ammo9mmBulletBall = ItemClass.GetItem("ammo9mmBulletBall", false);
                            ItemValue ammo44MagnumBulletBall = ItemClass.GetItem("ammo44MagnumBulletBall", false);
                            ItemValue ammoShotgunShell = ItemClass.GetItem("ammoShotgunShell", false);

                            if (inventory.holdingItem.GetItemName() == "meleeNPCEmptyHand")
                            {
                                // From empty hand, the class weapon is equipped when its ammo is
                                // in the container. When $varZalroDexSupplyAmmo is 0, it is
                                // equipped regardless.
                                if (strWeaponType == "PistolUser" && (lootContainer.HasItem(ammo9mmBulletBall) || supplyAmmo == 0))
                                {
                                    // Equip steps shared by each weapon branch: remove
                                    // EmptyHandUser; add the reload, burst and weapon-type buffs;
                                    // move the hand to the transform named by the type without
                                    // "User" (PistolUser gives Pistol); switch the animator
                                    // integers; put the gun in slot 0 and its ammo in slot 1; then
                                    // force the held item to update.
                                    string currentWeaponOld = strWeaponType;
                                    string currentWeapon = "gunNPCPistol";
                                    string currentWeaponAmmoType = "ammo9mmBulletBall";
                                    strAmmoType = currentWeaponAmmoType;

                                    Buffs.RemoveBuff("EmptyHandUser");
                                    Buffs.AddBuff("buffReload");
                                    Buffs.AddBuff("buffBurst");
                                    Buffs.AddBuff(currentWeaponOld);
                                    Transform equalTransform2 = RootTransform.FindInChilds(currentWeaponOld.Replace("User", ""), true);
                                    rightHandTransformName = currentWeaponOld.Replace("User", "");
                                    emodel.SetInRightHand(equalTransform2);
                                    emodel.avatarController.UpdateInt("EmptyHandUser", 0, true);
                                    emodel.avatarController.UpdateInt(currentWeaponOld, 1, true);
                                    ItemStack _itemStack1 = ItemStack.FromString(currentWeapon);
                                    inventory.SetItem(0, _itemStack1);
                                    _itemStack1 = ItemStack.FromString(currentWeaponAmmoType);
                                    inventory.SetItem(1, _itemStack1);
                                    inventory.ForceHoldingItemUpdate();
                                }
                                else if (strWeaponType == "DPistolUser" && (lootContainer.HasItem(ammo44MagnumBulletBall) || supplyAmmo == 0))
                                {
                                    string currentWeaponOld = strWeaponType;
                                    string currentWeapon = "gunNPCDPistol";
                                    string currentWeaponAmmoType = "ammo44MagnumBulletBall";
                                    strAmmoType = currentWeaponAmmoType;

                                    Buffs.RemoveBuff("EmptyHandUser");
                                    Buffs.AddBuff("buffReload");
                                    Buffs.AddBuff("buffBurst");
                                    Buffs.AddBuff(currentWeaponOld);
                                    Transform equalTransform3 = RootTransform.FindInChilds(currentWeaponOld.Replace("User", ""), true);
                                    rightHandTransformName = currentWeaponOld.Replace("User", "");
                                    emodel.SetInRightHand(equalTransform3);
                                    emodel.avatarController.UpdateInt("EmptyHandUser", 0, true);
                                    emodel.avatarController.UpdateInt(currentWeaponOld, 1, true);
                                    ItemStack _itemStack1 = ItemStack.FromString(currentWeapon);
                                    inventory.SetItem(0, _itemStack1);
                                    _itemStack1 = ItemStack.FromString(currentWeaponAmmoType);
                                    inventory.SetItem(1, _itemStack1);
                                    inventory.ForceHoldingItemUpdate();
                                }
                                else if (strWeaponType == "PShotgunUser" && (lootContainer.HasItem(ammoShotgunShell) || supplyAmmo == 0))
                                {
                                    string currentWeaponOld = strWeaponType;
                                    string currentWeapon = "gunNPCPShotgun";
                                    string currentWeaponAmmoType = "ammoShotgunShell";
                                    strAmmoType = currentWeaponAmmoType;

                                    Buffs.RemoveBuff("EmptyHandUser");
                                    Buffs.AddBuff("buffReload");
                                    Buffs.AddBuff("buffBurst");
                                    Buffs.AddBuff(currentWeaponOld);
                                    Transform equalTransform4 = RootTransform.FindInChilds(currentWeaponOld.Replace("User", ""), true);
                                    rightHandTransformName = currentWeaponOld.Replace("User", "");
                                    emodel.SetInRightHand(equalTransform4);
                                    emodel.avatarController.UpdateInt("EmptyHandUser", 0, true);
                                    emodel.avatarController.UpdateInt(currentWeaponOld, 1, true);
                                    ItemStack _itemStack1 = ItemStack.FromString(currentWeapon);
                                    inventory.SetItem(0, _itemStack1);
                                    _itemStack1 = ItemStack.FromString(currentWeaponAmmoType);
                                    inventory.SetItem(1, _itemStack1);
                                    inventory.ForceHoldingItemUpdate();
                                }
                                else if (strWeaponType == "SMGUser" && (lootContainer.HasItem(ammo9mmBulletBall) || supplyAmmo == 0))
                                {
                                    string currentWeaponOld = strWeaponType;
                                    string currentWeapon = "gunNPCSMG5";
                                    string currentWeaponAmmoType = "ammo9mmBulletBall";
                                    strAmmoType = currentWeaponAmmoType;

                                    Buffs.RemoveBuff("EmptyHandUser");
                                    Buffs.AddBuff("buffReload");
                                    Buffs.AddBuff("buffBurst");
                                    Buffs.AddBuff(currentWeaponOld);
                                    Transform equalTransform6 = RootTransform.FindInChilds(currentWeaponOld.Replace("User", ""), true);
                                    rightHandTransformName = currentWeaponOld.Replace("User", "");
                                    emodel.SetInRightHand(equalTransform6);
                                    emodel.avatarController.UpdateInt("EmptyHandUser", 0, true);
                                    emodel.avatarController.UpdateInt(currentWeaponOld, 1, true);

                                    ItemStack _itemStack1 = ItemStack.FromString(currentWeapon);

                                    inventory.SetItem(0, _itemStack1);
                                    _itemStack1 = ItemStack.FromString(currentWeaponAmmoType);
                                    inventory.SetItem(1, _itemStack1);
                                    inventory.ForceHoldingItemUpdate();
                                }
                                else if (strWeaponType == "SRifleUser" && (lootContainer.HasItem(ammo762mmBulletBall) || supplyAmmo == 0))
                                {
                                    string currentWeaponOld = strWeaponType;
                                    string currentWeapon = "gunNPCSRifle";
                                    string currentWeaponAmmoType = "ammo762mmBulletBall";
                                    strAmmoType = currentWeaponAmmoType;

                                    Buffs.RemoveBuff("EmptyHandUser");
                                    Buffs.AddBuff("buffReload");
                                    Buffs.AddBuff("buffBurst");
                                    Buffs.AddBuff(currentWeaponOld);
                                    Transform equalTransform5 = RootTransform.FindInChilds(currentWeaponOld.Replace("User", ""), true);
                                    rightHandTransformName = currentWeaponOld.Replace("User", "");
                                    emodel.SetInRightHand(equalTransform5);

                                    emodel.avatarController.UpdateInt("EmptyHandUser", 0, true);
                                    emodel.avatarController.UpdateInt(currentWeaponOld, 1, true);

                                    ItemStack _itemStack1 = ItemStack.FromString(currentWeapon);
                                    inventory.SetItem(0, _itemStack1);
                                    _itemStack1 = ItemStack.FromString(currentWeaponAmmoType);
                                    inventory.SetItem(1, _itemStack1);
                                    inventory.ForceHoldingItemUpdate();
                                }
                                else if (strWeaponType == "TRifleUser" && (lootContainer.HasItem(ammo762mmBulletBall) || supplyAmmo == 0))
                                {
                                    string currentWeaponOld = strWeaponType;
                                    string currentWeapon = "gunNPCTRifle";
                                    string currentWeaponAmmoType = "ammo762mmBulletBall";
                                    strAmmoType = currentWeaponAmmoType;

                                    Buffs.RemoveBuff("EmptyHandUser");
                                    Buffs.AddBuff("buffReload");
                                    Buffs.AddBuff("buffBurst");
                                    Buffs.AddBuff(currentWeaponOld);
                                    Transform equalTransform7 = RootTransform.FindInChilds(currentWeaponOld.Replace("User", ""), true);
                                    rightHandTransformName = currentWeaponOld.Replace("User", "");
                                    emodel.SetInRightHand(equalTransform7);
                                    emodel.avatarController.UpdateInt("EmptyHandUser", 0, true);
                                    // The TRifleUser branch sets the ARUser animator integer
                                    // rather than one named after the type; its unequip branch
                                    // clears ARUser to match.
                                    emodel.avatarController.UpdateInt("ARUser", 1, true);
                                    ItemStack _itemStack1 = ItemStack.FromString(currentWeapon);
                                    inventory.SetItem(0, _itemStack1);
                                    _itemStack1 = ItemStack.FromString(currentWeaponAmmoType);
                                    inventory.SetItem(1, _itemStack1);
                                    inventory.ForceHoldingItemUpdate();
                                }
                                else if (strWeaponType == "M60User" && (lootContainer.HasItem(ammo762mmBulletBall) || supplyAmmo == 0))
                                {
                                    string currentWeaponOld = strWeaponType;
                                    string currentWeapon = "gunNPCM60";
                                    string currentWeaponAmmoType = "ammo762mmBulletBall";
                                    strAmmoType = currentWeaponAmmoType;

                                    Buffs.RemoveBuff("EmptyHandUser");
                                    Buffs.AddBuff("buffReload");
                                    Buffs.AddBuff("buffBurst");
                                    Buffs.AddBuff(currentWeaponOld);
                                    Transform equalTransform8 = RootTransform.FindInChilds(currentWeaponOld.Replace("User", ""), true);
                                    rightHandTransformName = currentWeaponOld.Replace("User", "");
                                    emodel.SetInRightHand(equalTransform8);
                                    emodel.avatarController.UpdateInt("EmptyHandUser", 0, true);
                                    emodel.avatarController.UpdateInt(currentWeaponOld, 1, true);
                                    ItemStack _itemStack1 = ItemStack.FromString(currentWeapon);
                                    inventory.SetItem(0, _itemStack1);
                                    _itemStack1 = ItemStack.FromString(currentWeaponAmmoType);
                                    inventory.SetItem(1, _itemStack1);
                                    inventory.ForceHoldingItemUpdate();
                                }
                                else if (strWeaponType == "AK47User" && (lootContainer.HasItem(ammo762mmBulletBall) || supplyAmmo == 0))
                                {
                                    string currentWeaponOld = strWeaponType;
                                    string currentWeapon = "gunNPCAk47";
                                    string currentWeaponAmmoType = "ammo762mmBulletBall";
                                    strAmmoType = currentWeaponAmmoType;

                                    Buffs.RemoveBuff("EmptyHandUser");
                                    Buffs.AddBuff("buffReload");
                                    Buffs.AddBuff("buffBurst");
                                    Buffs.AddBuff(currentWeaponOld);
                                    Transform equalTransform9 = RootTransform.FindInChilds(currentWeaponOld.Replace("User", ""), true);
                                    rightHandTransformName = currentWeaponOld.Replace("User", "");
                                    emodel.SetInRightHand(equalTransform9);
                                    emodel.avatarController.UpdateInt("EmptyHandUser", 0, true);
                                    emodel.avatarController.UpdateInt(currentWeaponOld, 1, true);
                                    ItemStack _itemStack1 = ItemStack.FromString(currentWeapon);
                                    inventory.SetItem(0, _itemStack1);
                                    _itemStack1 = ItemStack.FromString(currentWeaponAmmoType);
                                    inventory.SetItem(1, _itemStack1);
                                    inventory.ForceHoldingItemUpdate();
                                }


                            }
                            else if (inventory.holdingItem.GetItemName() == "gunNPCPistol" && !lootContainer.HasItem(ammo9mmBulletBall) && supplyAmmo == 1)
                            {
                                if (Buffs.HasBuff(strWeaponType))
                                {
                                    Buffs.RemoveBuff(strWeaponType);
                                    Buffs.RemoveBuff("buffReload");
                                    Buffs.RemoveBuff("buffBurst");
                                    Buffs.AddBuff("EmptyHandUser");
                                }
                                Transform equalTransform1 = RootTransform.FindInChilds("RightWeapon", true);
                                rightHandTransformName = "RightWeapon";
                                emodel.SetInRightHand(equalTransform1);
                                emodel.avatarController.UpdateInt(strWeaponType, 0, true);
                                emodel.avatarController.UpdateInt("EmptyHandUser", 1, true);
                                ItemStack _itemStack2 = ItemStack.FromString("meleeNPCEmptyHand");
                                inventory.SetItem(0, _itemStack2);
                                _itemStack2 = ItemStack.FromString("ammo9mmBulletBall");
                                inventory.SetItem(1, _itemStack2);
                                inventory.ForceHoldingItemUpdate();

                            }
                            else if (inventory.holdingItem.GetItemName() == "gunNPCDPistol" && !lootContainer.HasItem(ammo44MagnumBulletBall) && supplyAmmo == 1)
                            {
                                if (Buffs.HasBuff(strWeaponType))
                                {
                                    Buffs.RemoveBuff(strWeaponType);
                                    Buffs.RemoveBuff("buffReload");
                                    Buffs.RemoveBuff("buffBurst");
                                    Buffs.AddBuff("EmptyHandUser");
                                }
                                Transform equalTransform3 = RootTransform.FindInChilds("RightWeapon", true);
                                rightHandTransformName = "RightWeapon";
                                emodel.SetInRightHand(equalTransform3);
                                emodel.avatarController.UpdateInt(strWeaponType, 0, true);
                                emodel.avatarController.UpdateInt("EmptyHandUser", 1, true);
                                ItemStack _itemStack3 = ItemStack.FromString("meleeNPCEmptyHand");
                                inventory.SetItem(0, _itemStack3);
                                _itemStack3 = ItemStack.FromString("ammo44MagnumBulletBall");
                                inventory.SetItem(1, _itemStack3);
                                inventory.ForceHoldingItemUpdate();

                            }
                            else if (inventory.holdingItem.GetItemName() == "gunNPCPShotgun" && !lootContainer.HasItem(ammoShotgunShell) && supplyAmmo == 1)
                            {
                                if (Buffs.HasBuff(strWeaponType))
                                {
                                    Buffs.RemoveBuff(strWeaponType);
                                    Buffs.RemoveBuff("buffReload");
                                    Buffs.RemoveBuff("buffBurst");
                                    Buffs.AddBuff("EmptyHandUser");
                                }
                                Transform equalTransform4 = RootTransform.FindInChilds("RightWeapon", true);
                                rightHandTransformName = "RightWeapon";
                                emodel.SetInRightHand(equalTransform4);
                                emodel.avatarController.UpdateInt(strWeaponType, 0, true);
                                emodel.avatarController.UpdateInt("EmptyHandUser", 1, true);
                                ItemStack _itemStack2 = ItemStack.FromString("meleeNPCEmptyHand");
                                inventory.SetItem(0, _itemStack2);
                                _itemStack2 = ItemStack.FromString("ammoShotgunShell");
                                inventory.SetItem(1, _itemStack2);
                                inventory.ForceHoldingItemUpdate();

                            }
                            else if (inventory.holdingItem.GetItemName() == "gunNPCSMG5" && !lootContainer.HasItem(ammo9mmBulletBall) && supplyAmmo == 1)
                            {
                                if (Buffs.HasBuff(strWeaponType))
                                {
                                    Buffs.RemoveBuff(strWeaponType);
                                    Buffs.RemoveBuff("buffReload");
                                    Buffs.RemoveBuff("buffBurst");
                                    Buffs.AddBuff("EmptyHandUser");
                                }
                                Transform equalTransform5 = RootTransform.FindInChilds("RightWeapon", true);
                                rightHandTransformName = "RightWeapon";
                                emodel.SetInRightHand(equalTransform5);
                                emodel.avatarController.UpdateInt(strWeaponType, 0, true);
                                emodel.avatarController.UpdateInt("EmptyHandUser", 1, true);
                                ItemStack _itemStack3 = ItemStack.FromString("meleeNPCEmptyHand");
                                inventory.SetItem(0, _itemStack3);
                                _itemStack3 = ItemStack.FromString("ammo9mmBulletBall");
                                inventory.SetItem(1, _itemStack3);
                                inventory.ForceHoldingItemUpdate();

                            }
                            else if (inventory.holdingItem.GetItemName() == "gunNPCSRifle" && !lootContainer.HasItem(ammo762mmBulletBall) && supplyAmmo == 1)
                            {
                                if (Buffs.HasBuff(strWeaponType))
                                {
                                    Buffs.RemoveBuff(strWeaponType);
                                    Buffs.RemoveBuff("buffReload");
                                    Buffs.RemoveBuff("buffBurst");
                                    Buffs.AddBuff("EmptyHandUser");
                                }
                                Transform equalTransform5 = RootTransform.FindInChilds("RightWeapon", true);
                                rightHandTransformName = "RightWeapon";
                                emodel.SetInRightHand(equalTransform5);
                                emodel.avatarController.UpdateInt(strWeaponType, 0, true);
                                emodel.avatarController.UpdateInt("EmptyHandUser", 1, true);
                                ItemStack _itemStack3 = ItemStack.FromString("meleeNPCEmptyHand");
                                inventory.SetItem(0, _itemStack3);
                                _itemStack3 = ItemStack.FromString("ammo762mmBulletBall");
                                inventory.SetItem(1, _itemStack3);
                                inventory.ForceHoldingItemUpdate();

                            }
                            else if (inventory.holdingItem.GetItemName() == "gunNPCTRifle" && !lootContainer.HasItem(ammo762mmBulletBall) && supplyAmmo == 1)
                            {
                                if (Buffs.HasBuff(strWeaponType))
                                {
                                    Buffs.RemoveBuff(strWeaponType);
                                    Buffs.RemoveBuff("buffReload");
                                    Buffs.RemoveBuff("buffBurst");
                                    Buffs.AddBuff("EmptyHandUser");
                                }
                                Transform equalTransform6 = RootTransform.FindInChilds("RightWeapon", true);
                                rightHandTransformName = "RightWeapon";
                                emodel.SetInRightHand(equalTransform6);
                                emodel.avatarController.UpdateInt("ARUser", 0, true);
                                emodel.avatarController.UpdateInt("EmptyHandUser", 1, true);
                                ItemStack _itemStack2 = ItemStack.FromString("meleeNPCEmptyHand");
                                inventory.SetItem(0, _itemStack2);
                                _itemStack2 = ItemStack.FromString("ammo762mmBulletBall");
                                inventory.SetItem(1, _itemStack2);
                                inventory.ForceHoldingItemUpdate();
                            }
                            else if (inventory.holdingItem.GetItemName() == "gunNPCM60" && !lootContainer.HasItem(ammo762mmBulletBall) && supplyAmmo == 1)
                            {
                                if (Buffs.HasBuff(strWeaponType))
                                {
                                    Buffs.RemoveBuff(strWeaponType);
                                    Buffs.RemoveBuff("buffReload");
                                    Buffs.RemoveBuff("buffBurst");
                                    Buffs.AddBuff("EmptyHandUser");
                                }
                                Transform equalTransform6 = RootTransform.FindInChilds("RightWeapon", true);
                                rightHandTransformName = "RightWeapon";
                                emodel.SetInRightHand(equalTransform6);
                                emodel.avatarController.UpdateInt(strWeaponType, 0, true);
                                emodel.avatarController.UpdateInt("EmptyHandUser", 1, true);
                                ItemStack _itemStack2 = ItemStack.FromString("meleeNPCEmptyHand");
                                inventory.SetItem(0, _itemStack2);
                                _itemStack2 = ItemStack.FromString("ammo762mmBulletBall");
                                inventory.SetItem(1, _itemStack2);
                                inventory.ForceHoldingItemUpdate();

                            }
                            else if (inventory.holdingItem.GetItemName() == "gunNPCAk47" && !lootContainer.HasItem(ammo762mmBulletBall) && supplyAmmo == 1)
                            {
                                if (Buffs.HasBuff(strWeaponType))
                                {
                                    Buffs.RemoveBuff(strWeaponType);
                                    Buffs.RemoveBuff("buffReload");
                                    Buffs.RemoveBuff("buffBurst");
                                    Buffs.AddBuff("EmptyHandUser");
                                }
                                Transform equalTransform6 = RootTransform.FindInChilds("RightWeapon", true);
                                rightHandTransformName = "RightWeapon";
                                emodel.SetInRightHand(equalTransform6);
                                emodel.avatarController.UpdateInt(strWeaponType, 0, true);
                                emodel.avatarController.UpdateInt("EmptyHandUser", 1, true);
                                ItemStack _itemStack2 = ItemStack.FromString("meleeNPCEmptyHand");
                                inventory.SetItem(0, _itemStack2);
                                _itemStack2 = ItemStack.FromString("ammo762mmBulletBall");
                                inventory.SetItem(1, _itemStack2);
                                inventory.ForceHoldingItemUpdate();

                            }





                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

        }
    }

    /// <summary>
    /// Reads fields in the exact order Write emits them: base data, health, hide end time, bMine,
    /// bRepair, strSerialize, lootDropEntityClass, otherTags. Each field after health is read
    /// inside its own try, so a stream that ends early leaves the remaining fields at their
    /// defaults instead of failing the load.
    /// </summary>
    public override void Read(byte _version, BinaryReader _br)
    {
        base.Read(_version, _br);
        int _tempHealth = _br.ReadInt32();
        this.Health = _tempHealth;
        Buffs.AddBuff("delayPickup", -1, true, false, -1f);
        // The stats coroutine runs only when $updateStats is already 1 at this point. The flag is
        // set to 1 right after, so a read that finds it unset only sets it. Health is copied into
        // $tempHealth first, as SetItemValue does.
        if (Buffs.GetCustomVar("$updateStats", 0f) == 1f)
        {


            Buffs.SetCustomVar("$tempHealth", _tempHealth, true);
            GameManager.Instance.StartCoroutine(RebirthUtilities.adjustNPCStats(this));

        }
        Buffs.SetCustomVar("$updateStats", 1f, true);
        try
        {
            // Holds the value Write produced from world time / 20 + delta, the absolute end of the
            // hide.
            HideDuration = _br.ReadInt32();
        }
        catch
        {
            HideDuration = 0;
        }
        try
        {
            bMine = _br.ReadBoolean();
        }
        catch
        {
            bMine = false;
        }
        try
        {
            bRepair = _br.ReadBoolean();
        }
        catch
        {
            bRepair = false;
        }
        try
        {
            strSerialize = _br.ReadString();
        }
        catch
        {
            strSerialize = "";
        }
        try
        {
            lootDropEntityClass = _br.ReadString();
        }
        catch
        {
            lootDropEntityClass = "";
        }
        try
        {
            otherTags = _br.ReadString();
        }
        catch
        {
            otherTags = "";
        }
    }

    /// <summary>
    /// Any new field must be written here and read in Read at the same position, after the ones
    /// already present.
    /// </summary>
    public override void Write(BinaryWriter _bw, bool _bNetworkWrite)
    {
        base.Write(_bw, _bNetworkWrite);

        _bw.Write(this.Health);
        // Stored as an absolute time, the current world time / 20 plus the remaining delta,
        // truncated to int. For example, world time 96000 and delta 200 give 5000.
        _bw.Write((int)(((GameManager.Instance.World.worldTime / 20) + delta)));
        _bw.Write(bMine);
        _bw.Write(bRepair);
        _bw.Write(strSerialize);
        _bw.Write(lootDropEntityClass);
        _bw.Write(otherTags);

    }

    /// <summary>
    /// Names carrying the REBIRTHREBIRTH marker are literal text with the marker removed, so
    /// REBIRTHREBIRTHScout shows as Scout. Any other name is treated as a localization key.
    /// </summary>
    public override string EntityName
    {
        get
        {
            if (this._strMyName.Contains("REBIRTHREBIRTH"))
            {

                return this._strMyName.Replace("REBIRTHREBIRTH", "");
            }
            string text = Localization.Get(this._strMyName, false);
            return text;
        }
    }

    /// <summary>
    /// Moves the NPC next to a target. It returns without moving when the target is null or in an
    /// elevator, when CurrentOrder is 2 or 10, when the NPC has neither the survivor nor the ally
    /// tag, or when a teleport is already in progress.
    /// </summary>
    public override void TeleportToPlayer(EntityAlive target, bool randomPosition = false)
    {

        if (target == null)
        {
            return;
        }
        if (target.IsInElevator())
        {
            return;
        }

        if (Buffs.GetCustomVar("CurrentOrder") == 2f || Buffs.GetCustomVar("CurrentOrder") == 10f)
        {
            return; //set to stay at post or reposition
        }

        if (!HasAnyTags(FastTags<TagGroup.Global>.Parse("survivor")) && !HasAnyTags(FastTags<TagGroup.Global>.Parse("ally")))
        {
            return;
        }

        if (this.LeaderUtils.IsTeleporting)
        {
            return;
        }


        // The default spot is one forward vector behind the target.
        Vector3 newPos = target.position - target.GetForwardVector();
        var ep = target as EntityPlayer;
        if (ep != null)
        {
            float distanceFromPlayer = Vector3.Distance(newPos, ep.position);
            // More than 40 m away, or when a random position is requested, the spot comes from
            // RandomPositionGenerator.CalcPositionInDirection along the direction from this NPC to
            // the target.
            if (distanceFromPlayer > 40f)
            {
                randomPosition = true;
            }

            if (randomPosition)
            {
                Vector3 directionToTarget = target.position - position;
                newPos = RandomPositionGenerator.CalcPositionInDirection(target, target.position, directionToTarget, 5f, 80f);
            }

            // Height is one unit above the player by default. When the player is not above the NPC
            // and the ground at the new spot is higher than the player, it is one unit above that
            // ground instead. For example, a player at 50, an NPC at 60 and ground at 55 give 56.
            float num = ep.position.y + 1f;

            
                if (ep.position.y > position.y)
                {
                    newPos.y = num;
                }
                else if (GameManager.Instance.World.GetHeightAt(newPos.x, newPos.z) > ep.position.y)
                {
                    num = GameManager.Instance.World.GetHeightAt(newPos.x, newPos.z) + 1f;
                }
            
            newPos.y = num;

            // $FR_NPC_ForceTeleport 1 puts the NPC one unit above the player's exact position, and
            // the flag is consumed.
            if (Buffs.GetCustomVar("$FR_NPC_ForceTeleport") == 1)
            {
                newPos = ep.position;
                newPos.y = newPos.y + 1;
                Buffs.SetCustomVar("$FR_NPC_ForceTeleport", 0);
            }
        }

        // Motion, path, move helper and speeds are cleared, and collisions switched off, before
        // the position is set, so no leftover movement carries past the jump.
        motion = Vector3.zero;
        navigator?.clearPath();
        moveHelper?.Stop();
        speedForward = 0.0f;
        speedStrafe = 0.0f;
        RebirthUtilities.toggleCollisions(false, this);
        this.SetPosition(newPos, true);
    }




    /// <summary>
    /// Decides what a damage response does: retaliation for event spawns, no effect when
    /// invincible, a downed state awaiting respawn for hired non-temp NPCs, or ordinary damage and
    /// death with hire bookkeeping. While the NPC is already downed ($FR_NPC_Respawn not 0),
    /// nothing after the leader lookup happens, so the base response is not applied either.
    /// </summary>
    public override void ProcessDamageResponseLocal(DamageResponse _dmResponse)
    {
        // Event spawns turn on any entity that hits them, as attack target with a time of 60 and
        // as revenge target. This runs even when the NPC is invincible.
        if (Buffs.GetCustomVar("$eventSpawn", 0) == 1 && _dmResponse.Source.getEntityId() != -1)
        {
            Entity entity8 = this.world.GetEntity(_dmResponse.Source.getEntityId());
            if (entity8 != null)
            {
                SetAttackTarget(entity8 as EntityAlive, 60);
                SetRevengeTarget(entity8 as EntityAlive);
            }
        }
        bool flag = false;

        float cVarInvincible = Buffs.GetCustomVar("$FR_NPC_Invincible", 0f);
        // An invincible NPC returns here, so the base response, including any death, is not
        // applied.
        if (cVarInvincible == 1f)
        {
            return;
        }
        else
        {

            if (!isEntityRemote)
            {
                emodel.avatarController.UpdateBool("IsBusy", false);
            }


            float leader = Buffs.GetCustomVar("$Leader", 0f);

            // A missing owner is restored from the player id stored in $Leader.
            if (LeaderUtils.Owner == null && leader > 0)
            {
                EntityPlayer entityPlayer = (EntityPlayer)world.GetEntity((int)leader);
                if (entityPlayer != null)
                {
                    LeaderUtils.Owner = entityPlayer;
                }
            }

            // flag marks a hired npc that is not tagged temp. The ZalroDexTemp buff overrides both
            // values and makes it temp.
            bool isTemp = true;
            // The flag marks a hired entity that is npc-tagged and not tagged temp.
            if (leader > 0)
            {
                if (EntityTags.Test_AllSet(FastTags<TagGroup.Global>.Parse("npc")) && !(EntityTags.Test_AllSet(FastTags<TagGroup.Global>.Parse("temp"))))
                {
                    flag = true;
                    isTemp = false;
                }
            }
            if (Buffs.HasBuff("ZalroDexTemp"))
            {
                isTemp = true;
                flag = false;
            }

            bool bedrollSpawn = false;
            if (EntityTags.Test_AllSet(FastTags<TagGroup.Global>.Parse("bedrollSpawn")))
            {
                bedrollSpawn = true;
            }


            float respawn = Buffs.GetCustomVar("$FR_NPC_Respawn", 0f);

            Vector3 spawnPosition = new Vector3(0f, 0f, 0f);
            Vector3 spawnRotation = new Vector3(0f, 0f, 0f);

            // Everything below runs only for an NPC that is not already downed.
            if(respawn == 0)
            {

                bool flag2 = false;
                // flag2 starts true for temp NPCs and becomes true below when no owner is known; a
                // lethal hit with flag2 set ends in a normal death.
                if (isTemp)
                {
                    flag2 = true;
                }

                if (flag || bedrollSpawn)
                {
                    // The respawn spot is chosen in order: the hire record's reSpawnPosition (not
                    // for ally animals or zombie or skeleton companions), then the owner's spawn
                    // point, then the current position. The zero vector means unset throughout.
                    if (!EntityTags.Test_AnySet(FastTags<TagGroup.Global>.Parse("allyanimal,zombieCompanion,skeletonCompanion")))
                    {
                        foreach (RebirthManager.hireInfo playerHire in RebirthManager.playerHires)
                        {

                            if (playerHire.hireID == entityId && playerHire.reSpawnPosition != new Vector3(0, 0, 0))
                            {
                                spawnPosition = playerHire.reSpawnPosition;
                                spawnRotation = playerHire.reSpawnRotation;
                                break;
                            }
                        }
                    }
                    if (spawnPosition == new Vector3(0f, 0f, 0f))
                    {
                        // With an owner that is not spawned, no position is chosen and the spot
                        // stays at zero.
                        if (LeaderUtils.Owner)
                        {
                            if (LeaderUtils.Owner.IsSpawned())
                            {
                                EntityPlayer player = GameManager.Instance.World.GetEntity((LeaderUtils.Owner).entityId) as EntityPlayer;
                                if (player != null)
                                {
                                    SpawnPosition position = RebirthUtilities.GetSpawnPoint(player);
                                    if (position.IsUndef())
                                    {
                                        spawnPosition = this.GetPosition();
                                        spawnRotation.y = rotation.y;
                                    }
                                    else
                                    {
                                        spawnPosition = position.position;
                                        spawnRotation.y = rotation.y;
                                    }

                                }
                            }
                        }
                        else
                        {
                            spawnPosition = this.GetPosition();
                            spawnRotation.y = rotation.y;
                            flag2 = true;
                        }

                    }
                }


                // Lethal hit on a hired, npc-tagged, non-temp NPC. If flag2 was set because there
                // is no owner, the hire is removed (except for bedrollSpawn) and the NPC dies
                // normally. Otherwise it is downed, and the base response is skipped so it does
                // not die.
                if (this.Health - _dmResponse.Strength <= 0f && flag && !isTemp)
                {
                    if (flag2)
                    {
                        //entity is temp

                        if (!HasAnyTags(FastTags<TagGroup.Global>.Parse("bedrollSpawn")))
                        {
                            RebirthManager.RemoveHire(entityId, false);
                        }
                        
                        base.ProcessDamageResponseLocal(_dmResponse);
                    }

                    else
                    {
                        // Downed state: the respawn and activation flags are set, the faction
                        // becomes trader, the guard position is cleared, and the order becomes 2,
                        // which TeleportToPlayer refuses. The NPC also gets the same respawn buff
                        // pair HideNPC uses, health 1, and cleared dead and unload marks.
                        Buffs.SetCustomVar("$FR_NPC_Respawn", 1f, true);
                        Buffs.SetCustomVar("$FR_NPC_RespawnCommandActivation", 1f, true);

                        this.factionId = FactionManager.Instance.GetFactionByName("trader").ID;

                        guardPosition = Vector3.zero;
                        Buffs.SetCustomVar("CurrentOrder", 2, true);
                        Buffs.AddBuff("ZalroDexRespawned");
                        Buffs.AddBuff("ZalroDexResistFireShockSmoke");

                        this.Health = 1;
                        markedForUnload = false;
                        bDead = false;


                        // The body still falls: a ragdoll if available, otherwise the death
                        // animation trigger, plus the death sound.
                        if (emodel.HasRagdoll())
                        {
                            emodel.DoRagdoll(_dmResponse, 999999f);
                        }
                        else
                        {
                            emodel.avatarController.TriggerEvent("DeathTrigger");
                        }
                        PlayOneShot(soundDeath);


                        attackTarget = null;
                        attackTargetTime = 0;


                        // The hire order is set to guard and then to stay at the chosen spot, and
                        // RebirthUtilities.delayRespawn is started as a coroutine with the same
                        // spot.
                        RebirthManager.UpdateHireInfo(entityId, "order", "guard", Vector3.zero.ToString(), Vector3.zero.ToString());
                        GameManager.Instance.StartCoroutine(RebirthUtilities.delayRespawn(this, spawnPosition, spawnRotation));

                        RebirthManager.UpdateHireInfo(entityId, "order", "stay", spawnPosition.ToString(), rotation.ToString());

                        // At most one chunk observer exists per entity id. One is added at the
                        // spawn spot only if RebirthManager.observers has none for this entity,
                        // and the permanent-death path below removes it.
                        bool exists = false;
                        foreach (RebirthManager.chunkObservers pair in RebirthManager.observers)
                        {
                            if (pair.entityID == entityId)
                            {
                                exists = true;
                                break;
                            }
                        }

                        if (!exists)
                        {
                            ChunkManager.ChunkObserver cObserver = GameManager.Instance.AddChunkObserver(spawnPosition, false, 3, -1);
                            RebirthManager.observers.Add(new RebirthManager.chunkObservers(entityId, cObserver));
                        }
                    }

                }
                else
                {
                    // Any other lethal hit. Entities from a Dynamic spawner are treated as bounty.
                    if (this.Health - _dmResponse.Strength <= 0)
                    {
                        //entity failed check
                        bool bounty = false;
                        if (this.spawnerSource == EnumSpawnerSource.Dynamic)
                        {
                            bounty = true;
                        }

                        //Update Position to actual position of death
                        if (LeaderUtils.Owner && !bounty)
                        {
                            // With the owner spawned, an undefined spawn point clears the stored
                            // reSpawnPosition and counts as bounty. A defined one sends a temp
                            // bedroll NPC to stay there and drops it from the owner's companions.
                            if (LeaderUtils.Owner.IsSpawned())
                            {

                                EntityPlayer player = GameManager.Instance.World.GetEntity((LeaderUtils.Owner).entityId) as EntityPlayer;
                                if (player != null)
                                {
                                    SpawnPosition position = RebirthUtilities.GetSpawnPoint(player);
                                    if (position.IsUndef())
                                    {
                                        RebirthManager.UpdateHireInfo(entityId, "reSpawnPosition", "", Vector3.zero.ToString(), new Vector3(0f, rotation.y, 0f).ToString());
                                        bounty = true;
                                    }
                                    else
                                    {
                                        if (isTemp && bedrollSpawn && !bounty)
                                        {
                                            if (LeaderUtils.Owner)
                                            {
                                                LeaderUtils.Owner.Companions.Remove(this);
                                            }

                                            RebirthManager.UpdateHireInfo(entityId, "order", "stay", position.position.ToString(), rotation.ToString());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //player is offline

                                if (Buffs.HasCustomVar("$SpawnPoint_X"))
                                {
                                    // With the owner offline, the spawn point cached in
                                    // $SpawnPoint_X/Y/Z by the ally-animal block is used for the
                                    // same stay order and reSpawnPosition update.
                                    float spawnPosition_x = Buffs.GetCustomVar("$SpawnPoint_X");
                                    float spawnPosition_y = Buffs.GetCustomVar("$SpawnPoint_Y");
                                    float spawnPosition_z = Buffs.GetCustomVar("$SpawnPoint_Z");
                                    Vector3 vector = new Vector3(spawnPosition_x, spawnPosition_y, spawnPosition_z);
                                    if (isTemp && bedrollSpawn && !bounty)
                                    {

                                        RebirthManager.UpdateHireInfo(entityId, "order", "stay", vector.ToString(), rotation.ToString());
                                        RebirthManager.UpdateHireInfo(entityId, "reSpawnPosition", "", vector.ToString(), new Vector3(0f, rotation.y, 0f).ToString());
                                    }
                                }
                            }
                        }
                        // Temp NPCs that are not bedroll spawns, or that count as bounty, end for
                        // good: bWillRespawn is cleared and this entity's chunk observer is
                        // removed. An owned NPC that is not a bedroll spawn is also removed from
                        // the hire list.
                        if (isTemp && (!bedrollSpawn || bounty))
                        {
                            bWillRespawn = false;
                            for (int i = 0; i < RebirthManager.observers.Count; i++)
                            {
                                if (RebirthManager.observers[i].entityID == entityId)
                                {
                                    GameManager.Instance.RemoveChunkObserver(RebirthManager.observers[i].observerRef);
                                    RebirthManager.observers.RemoveAt(i);
                                    break;
                                }
                            }
                            if (LeaderUtils.Owner && !bedrollSpawn)
                            {
                                RebirthManager.RemoveHire(entityId, false);
                            }
                        }
                    }
                    // Every path through this branch, lethal or not, applies the base response and
                    // adds ZalroDexHit.
                    base.ProcessDamageResponseLocal(_dmResponse);
                    Buffs.AddBuff("ZalroDexHit");
                }
            }
        }
    }
}
