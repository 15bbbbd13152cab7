using System.Collections.Generic;
using UnityEngine;

namespace Rebirth.RemoteCrafting
{
    /// <summary>The storage a player can reach from afar: for crafting, and for a hire's repairs.</summary>
    public static class RemoteCraftingUtils
    {
        /// <summary>How far from the player, in blocks, a container counts as reachable.</summary>
        public static float Distance = 30f;

        /// <summary>
        /// The player-placed storage containers within Distance of the player. World loot
        /// containers don't count.
        /// </summary>
        public static List<TileEntity> GetTileEntities(EntityAlive player)
        {
            List<TileEntity> tileEntities = new List<TileEntity>();
            if (player == null)
            {
                return tileEntities;
            }
            foreach (TileEntity tileEntity in player.world.tileEntities.Values)
            {
                TileEntityLootContainer container = tileEntity as TileEntityLootContainer;
                if (container != null && container.bPlayerStorage && Vector3.Distance(player.position, tileEntity.ToWorldPos().ToVector3()) <= Distance)
                {
                    tileEntities.Add(tileEntity);
                }
            }
            return tileEntities;
        }
    }
}
