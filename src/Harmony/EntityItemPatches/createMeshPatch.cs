/*
 * A Harmony prefix replaces EntityItem.createMesh and returns false so the original never runs. It
 * clones the dropped item's model under the entity's transform, applies an optional DropScale,
 * sets up colliders and renderers and marks the mesh as created. Arrows and crossbow bolts whose
 * owner is a player are instead given back to that player, and the dropped entity is killed before
 * any collider or renderer setup.
 */
using HarmonyLib;
using UnityEngine;

namespace Harmony.EntityItemPatches
{
    [
        HarmonyPatch( typeof( EntityItem ) ),
        HarmonyPatch( "createMesh" )
    ]
    public class createMeshPatch
    {
        public static bool Prefix(EntityItem __instance)
        {
            // An item of type 0, or one with no item class, cannot be shown, so the error is
            // logged and the entity is killed.
            if (__instance.itemStack.itemValue.type == 0 || __instance.itemClass == null)
            {
                Log.Error($"Could not create item with id {__instance.itemStack.itemValue.type}");
                __instance.SetDead();
                return false;
            }

            // An existing mesh is destroyed only when the last cached stack held a real item type.
            if (__instance.meshGameObject != null && __instance.lastCachedItemStack.itemValue.type != 0)
            {
                Object.Destroy(__instance.meshGameObject);
                __instance.meshGameObject = null;
            }
            
            __instance.itemTransform = null;
            float num = 0f;
            Vector3 position = Vector3.zero;
            // Blocks are cloned from their BlockValue and read DropScale from the block's
            // properties; other items read it from the item class.
            if (__instance.itemClass.IsBlock())
            {
                BlockValue blockValue = __instance.itemStack.itemValue.ToBlockValue();
                if (__instance.itemTransform == null)
                {
                    __instance.itemTransform = __instance.itemClass.CloneModel(__instance.meshGameObject, __instance.world, blockValue, null, Vector3.zero, __instance.transform, BlockShape.MeshPurpose.World, 0L);

                }
                Block block = blockValue.Block;
                if (block.Properties.Values.ContainsKey("DropScale"))
                {
                    num = StringParsers.ParseFloat(block.Properties.Values["DropScale"]);
                }
            }
            else
            {
                if (__instance.itemTransform == null)
                {
                    __instance.itemTransform = __instance.itemClass.CloneModel(__instance.world, __instance.itemStack.itemValue, Vector3.zero, __instance.transform, BlockShape.MeshPurpose.World, 0L);
                }

                // Matching is by substring of the lower-cased item name, so any name that contains
                // ammoarrow or ammocrossbowbolt counts.
                bool isAmmoArrowOrCrossbowBolt = __instance.itemStack.itemValue.ItemClass.GetItemName().ToLower().Contains("ammoarrow") || __instance.itemStack.itemValue.ItemClass.GetItemName().ToLower().Contains("ammocrossbowbolt");
                if (isAmmoArrowOrCrossbowBolt)
                {
                    if (__instance.OwnerId != -1)
                    {
                        EntityPlayer entityPlayer = (EntityPlayer)__instance.world.GetEntity(__instance.OwnerId);
                        if (entityPlayer != null)
                        {
                            // A multiplayer server sends the item to the owning player as a
                            // package, while single player or a client adds it to the bag
                            // directly. Either way the dropped entity dies here.
                            if (ConnectionManager.Instance.IsServer && !ConnectionManager.Instance.IsSinglePlayer)
                            {
                                ConnectionManager.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageAddPlayerItem>().Setup(__instance.itemStack.itemValue.ItemClass.GetItemName(), entityPlayer.entityId, __instance.itemStack.count, "item_pickup"), false, entityPlayer.entityId, -1, -1, null, 192);
                            }
                            else
                            {
                                RebirthUtilities.addToPlayerBag(__instance.itemStack.itemValue, entityPlayer, __instance.itemStack.count, "item_pickup", 1, false, -1);
                            }
                            __instance.SetDead();

                            return false;
                        }
                    }
                }

                if (__instance.itemClass.Properties.Values.ContainsKey("DropScale"))
                {
                    num = StringParsers.ParseFloat(__instance.itemClass.Properties.Values["DropScale"]);
                }
            }

            // DropScale defaults to 0, which keeps the model's own scale; a DropScale of 2, for
            // example, doubles it on every axis.
            if (num != 0.0)
            {
                __instance.itemTransform.localScale = new Vector3(num, num, num);
            }

            __instance.itemTransform.localEulerAngles = __instance.itemClass.GetDroppedCorrectionRotation();
            __instance.itemTransform.localPosition = position;
            bool flag = true;
            Collider[] componentsInChildren = __instance.itemTransform.GetComponentsInChildren<Collider>();
            for (int i = 0; componentsInChildren != null && i < componentsInChildren.Length; i++)
            {
                Collider collider = componentsInChildren[i];
                Rigidbody component = collider.gameObject.GetComponent<Rigidbody>();
                // Colliders on kinematic rigidbodies and non-convex mesh colliders are disabled.
                // Every other collider is moved to layer 13, enabled and given a
                // RootTransformRefEntity.
                if ((bool)(Object)component && component.isKinematic || collider is MeshCollider meshCollider && !meshCollider.convex)
                {
                    collider.enabled = false;
                }
                else
                {
                    collider.gameObject.layer = 13;
                    collider.enabled = true;
                    flag = false;
                    NGUITools.AddMissingComponent<RootTransformRefEntity>(collider.gameObject);
                }
            }

            // The entity's own collider is enabled only as a fallback, when none of the model's
            // colliders was left enabled.
            __instance.transform.GetComponent<Collider>().enabled = flag;
            __instance.meshGameObject = __instance.itemTransform.gameObject;
            __instance.meshGameObject.SetActive(true);
            if (__instance.itemWorldData != null)
            {
                __instance.itemClass.OnMeshCreated(__instance.itemWorldData);
            }

            __instance.bMeshCreated = true;
            // Renderers are cached, inactive ones included, before the first visibility check.
            __instance.meshRenderers = __instance.itemTransform.GetComponentsInChildren<Renderer>(true);
            __instance.VisiblityCheck(0f, false);

            return false;
        }
    }
}
