using UnityEngine.Scripting;

/// <summary>
/// A client asks the server for the purge progress of the biome its player stands in; the
/// server notes it (ChangePurgeBiome) and answers the client with the same package, which
/// then carries the cleared and total POI counts for the client's purge display and check.
/// </summary>
[Preserve]
public class NetPackageCheckPurgeProgress : NetPackage
{
    private int entityPlayerID;
    private bool answer;
    private int clearedPrefabs;
    private int totalPrefabs;

    public NetPackageCheckPurgeProgress Setup(int _entityPlayerID)
    {
        entityPlayerID = _entityPlayerID;
        return this;
    }

    public override void read(PooledBinaryReader _reader)
    {
        entityPlayerID = _reader.ReadInt32();
        answer = _reader.ReadBoolean();
        clearedPrefabs = _reader.ReadInt32();
        totalPrefabs = _reader.ReadInt32();
    }

    public override void write(PooledBinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(entityPlayerID);
        _writer.Write(answer);
        _writer.Write(clearedPrefabs);
        _writer.Write(totalPrefabs);
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        string biome = RebirthUtilities.GetBiomeName(_world.GetEntity(entityPlayerID) as EntityPlayer);
        if (answer)
        {
            // As the host shows it: the percentage is not capped, the label is. The client notes
            // the count for its own purge check (CheckPurgeProgress), as the host does.
            RebirthVariables.purgeDisplayPercentage = (float)clearedPrefabs / totalPrefabs * 100f;
            RebirthVariables.purgeLabel = System.Math.Min(clearedPrefabs, totalPrefabs) + "/" + totalPrefabs;
            RebirthUtilities.ChangePurgeBiome(biome, clearedPrefabs);
            return;
        }
        if (biome == "")
        {
            return;
        }
        var progress = NetPackageManager.GetPackage<NetPackageCheckPurgeProgress>().Setup(entityPlayerID);
        progress.answer = true;
        progress.clearedPrefabs = RebirthManager.GetTotalClearedPrefabCount(biome);
        progress.totalPrefabs = RebirthUtilities.GetTotalSpawnedPrefab(biome);
        RebirthUtilities.ChangePurgeBiome(biome, progress.clearedPrefabs);
        SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(progress, false, entityPlayerID);
    }

    public override int GetLength()
    {
        return 13;
    }
}
