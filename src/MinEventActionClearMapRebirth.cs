/*
 * Wipes the stored map data of the first target player by clearing the three collections in its
 * chunk observer's map database.
 */
using System.Reflection;
using UnityEngine.Scripting;

public class MinEventActionClearMapRebirth : MinEventActionTargetedBase
{
    private const BindingFlags _NonPublicFlags = BindingFlags.Instance | BindingFlags.NonPublic;

    public override void Execute(MinEventParams _params)
    {
        // Only the first target is used, and a target that is not an EntityPlayer becomes null and
        // is ignored by ClearMap.
        ClearMap(targets[0] as EntityPlayer);
    }

    public static void ClearMap(EntityPlayer player)
    {
        // Each link in the chain is checked, so a player without a chunk observer or map database
        // is skipped.
        if (player != null && player.ChunkObserver != null && player.ChunkObserver.mapDatabase != null)
        {
            ClearMapChunkDatabase(player.ChunkObserver.mapDatabase as MapChunkDatabase);
        }
    }

    private static void ClearMapChunkDatabase(MapChunkDatabase mapDatabase)
    {
        mapDatabase.catalog.Clear();
        mapDatabase.database.Clear();
        mapDatabase.dirty.Clear();
    }
}
