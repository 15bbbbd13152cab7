/*
 * Replaces SendToServer. The package is queued on the server connection for its channel and
 * flushed at once when _flush is set. With no connection on that channel the package is dropped,
 * and the two errors are logged only while connected. The original never runs.
 */
using HarmonyLib;

namespace Harmony.ConnectionManagerPatches
{
    [HarmonyPatch(typeof(ConnectionManager))]
    [HarmonyPatch("SendToServer")]
	public class SendToServerPatch
	{
		public static bool Prefix(ConnectionManager __instance, NetPackage _package, bool _flush, ref INetConnection[] ___connectionToServer)
		{
            int channel = _package.Channel;
            if (___connectionToServer[channel] == null)
            {
                if (__instance.IsConnected)
                {
                    Log.Error("Can not queue package for server: NetConnection null");
                    Log.Error("Can not queue package for server: Package ID: " + _package.PackageId.ToString());
                }
            }
            else
            {
                ___connectionToServer[channel].AddToSendQueue(_package);
                if (_flush)
                {
                    ___connectionToServer[channel].FlushSendQueue();
                }
            }
            return false;
        }
	}
}
