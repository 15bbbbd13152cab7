/*
 * On a client, sends a request for server variables for the acting entity; the server itself sends
 * nothing.
 */
using UnityEngine.Scripting;

public class MinEventActionGetServerVariablesRebirth : MinEventActionRemoveBuff
{
    public override void Execute(MinEventParams _params)
    {
        // The server already holds these variables, so only non-server instances ask for them.
        if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer)
        {
            return;
        }
        SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageGetServerVariablesRebirth>().Setup(_params.Self.entityId, 0));
    }
}
