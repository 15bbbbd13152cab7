/*
 * Pushes a zombie's extra tags, display name and death loot list to remote clients. Setup or read
 * fills four fields, and write sends them after the base header in the order read takes them.
 * ProcessPackage copies them onto the matching EntityZombieSDX.
 */
using UnityEngine.Scripting;

[Preserve]
public class NetPackageSynchZombieInfoRebirth : NetPackage
{
    private int m_targetId;
    private string otherTags;
    private string entityName;
    private string lootListOnDeath;

    /// <summary>
    /// The loot list is optional and defaults to an empty string when the caller leaves it out.
    /// </summary>
    public NetPackageSynchZombieInfoRebirth Setup(int targetId, string _otherTags, string _entityName, string _lootListOnDeath = "")
    {
        this.m_targetId = targetId;
        this.otherTags = _otherTags;
        this.entityName = _entityName;
        this.lootListOnDeath = _lootListOnDeath;
        return this;
    }

    public override void read(PooledBinaryReader _reader)
    {
        this.m_targetId = _reader.ReadInt32();
        this.otherTags = _reader.ReadString();
        this.entityName = _reader.ReadString();
        this.lootListOnDeath = _reader.ReadString();
    }

    public override void write(PooledBinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(this.m_targetId);
        _writer.Write(this.otherTags);
        _writer.Write(this.entityName);
        _writer.Write(this.lootListOnDeath);
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        // Only remote worlds apply the values; the side that owns the entity returns at once.
        if (_world == null || !_world.IsRemote())
            return;
        EntityZombieSDX entity = _world.GetEntity(this.m_targetId) as EntityZombieSDX;
        // The cast to UnityEngine.Object makes this use Unity's null test, so a destroyed entity
        // or a non-zombie id also stops here.
        if ((UnityEngine.Object)entity == (UnityEngine.Object)null)
            return;
        entity.otherTags = this.otherTags;
        entity.SetEntityName(this.entityName);
        entity.lootListOnDeath = this.lootListOnDeath;
    }

    public override int GetLength() => 8;
}
