using UnityEngine;

/// <summary>
/// The base of the mod's NPCs (traders, hires, bandits): the dialogs find the NPC a player talks
/// to, or the one stored in the player's CurrentNPC cvar, as this class. A hired NPC keeps its
/// leader in the $Leader cvar (the leader's entity id); LeaderUtils links it to that player.
/// </summary>
public class EntityAliveV2 : EntityNPC
{
    public LeaderUtils LeaderUtils;

    /// <summary>The name the NPC shows: a localization key, or a literal name (see EntityNPCRebirth.EntityName).</summary>
    public string _strMyName = "";
    public bool isHirable = true;
    /// <summary>Where a staying or guarding NPC holds (zero while it follows), and where it looks from there.</summary>
    public Vector3 guardPosition;
    public Vector3 guardLookPosition;

    public EntityAliveV2()
    {
        LeaderUtils = new LeaderUtils(this);
    }

    public override void SetEntityName(string _name)
    {
        _strMyName = _name;
        base.SetEntityName(_name);
    }

    /// <summary>Out on a mining or repair job (the onMission cvar), hidden from the world.</summary>
    public bool IsOnMission()
    {
        return Buffs.GetCustomVar("onMission") == 1f;
    }

    /// <summary>Sizes the NPC's box collider (its class's Boundary settings).</summary>
    public void ConfigureBoundaryBox(Vector3 newSize, Vector3 center)
    {
        BoxCollider collider = gameObject?.GetComponent<BoxCollider>();
        if (collider == null)
        {
            return;
        }
        collider.size = newSize;
        collider.center = center;
    }

    /// <summary>The item that stands for the NPC once picked up: the one its class names in PickUpItem.</summary>
    public ItemValue GetItemValue()
    {
        return ItemClass.GetItem(EntityClass.Properties.GetString("PickUpItem"));
    }

    // The mod's NPC class, EntityNPCRebirth, overrides these; nothing calls them on the base.
    public virtual bool IsFriendlyPlayer(EntityPlayer player) => false;

    public virtual void TeleportToPlayer(EntityAlive target, bool randomPosition = false)
    {
    }

    public virtual void Collect(int _playerId)
    {
    }

    public virtual void SetItemValue(ItemValue itemValue)
    {
    }

    public override void OnUpdateLive()
    {
        LeaderUtils.LeaderUpdate();
        base.OnUpdateLive();
    }
}

/// <summary>A hired NPC's tie to its leader, the player whose entity id its $Leader cvar holds.</summary>
public class LeaderUtils
{
    public EntityAliveV2 entity;
    /// <summary>The leader, once found in the world; null for an NPC nobody hired.</summary>
    public EntityPlayer Owner;
    /// <summary>Set while the NPC is being moved to its leader; another teleport waits for it.</summary>
    public bool IsTeleporting;

    public LeaderUtils(EntityAliveV2 _entity)
    {
        entity = _entity;
    }

    /// <summary>
    /// Each update: follows the $Leader cvar. A new leader is looked up in the world, and the NPC
    /// joins its companions unless it holds a post (CurrentOrder 2: stay or guard); a cleared cvar
    /// drops the leader.
    /// </summary>
    public void LeaderUpdate()
    {
        int leader = (int)RebirthUtilities.GetLeader(entity);
        if (leader <= 0)
        {
            if (Owner != null)
            {
                Owner.Companions.Remove(entity);
                Owner = null;
            }
            return;
        }
        if (Owner != null && Owner.entityId == leader)
        {
            return;
        }
        Owner = entity.world?.GetEntity(leader) as EntityPlayer;
        if (Owner != null && entity.Buffs.GetCustomVar("CurrentOrder") != 2f)
        {
            AddCompanion();
        }
    }

    /// <summary>Puts the NPC in its leader's companion list (once).</summary>
    public void AddCompanion()
    {
        if (Owner != null && !Owner.Companions.MemberList.Contains(entity))
        {
            Owner.Companions.Add(entity);
        }
    }
}
