/// <summary>
/// Cop zombie with a detonator. Priming it on the server tells every client to prime it too.
/// </summary>
public class EntityZombieCopRebirth : EntityZombieSDX
{
    public bool isPrimed = false;

    public void PrimeDetonator()
    {
        if (isPrimed)
        {
            return;
        }
        isPrimed = true;
        if (ConnectionManager.Instance.IsServer)
        {
            ConnectionManager.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageEntityPrimeDetonatorRebirth>().Setup(this));
        }
    }
}
