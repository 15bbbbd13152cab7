/// <summary>
/// Copies purge progress for a point of interest into static fields of RebirthVariables. The
/// package names a prefab and its position and carries sleeper entity and volume counts, a volume
/// percentage and the tier; write and read keep them in one fixed order. ProcessPackage takes the
/// numbers only when they belong to the prefab already tracked, or when no prefab is tracked yet.
/// Otherwise it drops them.
/// </summary>
public class NetPackageUpdatePurgeDisplay : NetPackage
{
    private string prefabName;
    private float posX;
    private float posY;
    private float posZ;
    private int currentSleeperEntityCount;
    private int currentSleeperVolumeCount;
    private int maxSleeperVolumeCount;
    private float currentSleeperVolumePerc;
    private int clearedSleeperVolumeCount;
    private int totalSleeperVolumeCount;
    private int currentPOITier;

    /// <summary>
    /// The position comes in as three separate floats, which ProcessPackage rebuilds into a Vector3
    /// for the comparison.
    /// </summary>
    public NetPackageUpdatePurgeDisplay Setup(
    string _prefabName,
    float _posX, float _posY, float _posZ,
    int _currentSleeperEntityCount,
    int _currentSleeperVolumeCount,
    int _maxSleeperVolumeCount,
    float _currentSleeperVolumePerc,
    int _clearedSleeperVolumeCount,
    int _totalSleeperVolumeCount,
    int _currentPOITier)
    {
        this.prefabName = _prefabName;
        this.posX = _posX;
        this.posY = _posY;
        this.posZ = _posZ;
        this.currentSleeperEntityCount = _currentSleeperEntityCount;
        this.currentSleeperVolumeCount = _currentSleeperVolumeCount;
        this.maxSleeperVolumeCount = _maxSleeperVolumeCount;
        this.currentSleeperVolumePerc = _currentSleeperVolumePerc;
        this.clearedSleeperVolumeCount = _clearedSleeperVolumeCount;
        this.totalSleeperVolumeCount = _totalSleeperVolumeCount;
        this.currentPOITier = _currentPOITier;

        return this;
    }

    /// <summary>
    /// Reading must follow write exactly: the string, three floats for the position, three ints,
    /// the percentage float, then three more ints.
    /// </summary>
    public override void read(PooledBinaryReader _br)
    {
        this.prefabName = _br.ReadString();
        this.posX = _br.ReadSingle();
        this.posY = _br.ReadSingle();
        this.posZ = _br.ReadSingle();
        this.currentSleeperEntityCount = _br.ReadInt32();
        this.currentSleeperVolumeCount = _br.ReadInt32();
        this.maxSleeperVolumeCount = _br.ReadInt32();
        this.currentSleeperVolumePerc = _br.ReadSingle();
        this.clearedSleeperVolumeCount = _br.ReadInt32();
        this.totalSleeperVolumeCount = _br.ReadInt32();
        this.currentPOITier = _br.ReadInt32();
    }

    public override void write(PooledBinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(this.prefabName);
        _bw.Write(posX);
        _bw.Write(posY);
        _bw.Write(posZ);
        _bw.Write(this.currentSleeperEntityCount);
        _bw.Write(this.currentSleeperVolumeCount);
        _bw.Write(this.maxSleeperVolumeCount);
        _bw.Write(this.currentSleeperVolumePerc);
        _bw.Write(this.clearedSleeperVolumeCount);
        _bw.Write(this.totalSleeperVolumeCount);
        _bw.Write(this.currentPOITier);
    }

    public override void ProcessPackage(World _world, GameManager _callbacks)
    {
        if (_world == null)
            return;

        // The update is applied only where a primary local player exists; otherwise the package is
        // ignored.
        EntityPlayerLocal primaryPlayer = GameManager.Instance.World.GetPrimaryPlayer();
        if ((UnityEngine.Object)primaryPlayer != (UnityEngine.Object)null)
        {
            // Both the prefab name and the position must match the tracked purge. The position
            // test uses Unity's Vector3 equality, which treats vectors within a very small
            // distance of each other as equal.
            if (RebirthVariables.purgePrefabName == this.prefabName && RebirthVariables.purgePrefabPosition == new UnityEngine.Vector3(posX, posY, posZ))
            {
                RebirthVariables.currentSleeperEntityCount = this.currentSleeperEntityCount;
                RebirthVariables.currentSleeperVolumeCount = this.currentSleeperVolumeCount;
                RebirthVariables.maxSleeperVolumeCount = this.maxSleeperVolumeCount;
                RebirthVariables.currentSleeperVolumePerc = this.currentSleeperVolumePerc;
                RebirthVariables.clearedSleeperVolumeCount = this.clearedSleeperVolumeCount;
                RebirthVariables.totalSleeperVolumeCount = this.totalSleeperVolumeCount;
                RebirthVariables.currentPOITier = this.currentPOITier;
            }
            else
            {
                // When no prefab name is tracked, the counts are taken without checking the
                // position, and purgeDisplay is set to false. A tracked but different prefab
                // leaves every field unchanged.
                if (RebirthVariables.purgePrefabName == "")
                {
                    RebirthVariables.currentSleeperEntityCount = this.currentSleeperEntityCount;
                    RebirthVariables.currentSleeperVolumeCount = this.currentSleeperVolumeCount;
                    RebirthVariables.maxSleeperVolumeCount = this.maxSleeperVolumeCount;
                    RebirthVariables.currentSleeperVolumePerc = this.currentSleeperVolumePerc;
                    RebirthVariables.clearedSleeperVolumeCount = this.clearedSleeperVolumeCount;
                    RebirthVariables.totalSleeperVolumeCount = this.totalSleeperVolumeCount;
                    RebirthVariables.purgeDisplay = false;
                    RebirthVariables.currentPOITier = this.currentPOITier;
                }
            }

        }
    }
    public override int GetLength() => 14;
}
