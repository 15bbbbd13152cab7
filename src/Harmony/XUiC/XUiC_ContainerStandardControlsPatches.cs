/*
 * Hooks six container-window buttons to handlers that move items between the local player and
 * nearby storage: quick stack, its Mine variant, vehicle down and up, and follower down and up.
 * The Init postfix finds each button by id and subscribes a delegate that calls the matching
 * static handler. The quick stack handlers send a NetPackageQuickStack to the server when this
 * machine is a client, and otherwise run RebirthUtilities.QuickStackOnClick locally. The dump
 * handlers run RebirthUtilities locally and never send a package. They pass false in single player
 * and true for a client or a non-dedicated server.
 */
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.Scripting;
using HarmonyLib;
using Platform;

namespace Harmony.XUiC
{
    /// <summary>
    /// The outer class groups the Harmony patch with the public static click handlers that its
    /// delegates call.
    /// </summary>
    public class XUiC_ContainerStandardControlsPatches
    {
        [HarmonyPatch(typeof(XUiC_ContainerStandardControls))]
        [HarmonyPatch("Init")]
        public class InitPatch
        {
            /// <summary>
            /// Runs after the original Init, when the window's child controllers exist. Each id is
            /// looked up and null-checked separately, so a window whose layout lacks a button
            /// simply gets no handler for it. Each Init call adds one more subscription per button
            /// found, and the delegates ignore the sender and mouse-button arguments.
            /// </summary>
            public static void Postfix(XUiC_ContainerStandardControls __instance)
            {
                // The same variable is reused for every lookup; each delegate calls a static
                // handler and does not capture the button.
                XUiController button = __instance.GetChildById("btnMoveQuickStack");
                if (button != null)
                {
                    button.OnPress += delegate (XUiController _sender, int _args)
                    {
                        QuickStackOnClick();
                    };
                }

                button = __instance.GetChildById("btnMoveQuickStackMine");
                if (button != null)
                {
                    button.OnPress += delegate (XUiController _sender, int _args)
                    {
                        QuickStackMineOnClick();
                    };
                }

                button = __instance.GetChildById("btnMoveVehicleDown");
                if (button != null)
                {
                    button.OnPress += delegate (XUiController _sender, int _args)
                    {
                        DumpVehicleDownOnClick();
                    };
                }

                button = __instance.GetChildById("btnMoveVehicleUp");
                if (button != null)
                {
                    button.OnPress += delegate (XUiController _sender, int _args)
                    {
                        DumpVehicleUpOnClick();
                    };
                }

                button = __instance.GetChildById("btnMoveFollowerDown");
                if (button != null)
                {
                    button.OnPress += delegate (XUiController _sender, int _args)
                    {
                        DumpFollowerDownOnClick();
                    };
                }

                button = __instance.GetChildById("btnMoveFollowerUp");
                if (button != null)
                {
                    button.OnPress += delegate (XUiController _sender, int _args)
                    {
                        DumpFollowerUpOnClick();
                    };
                }
            }
        }

        /// <summary>
        /// Quick stack with false as the second argument; QuickStackMineOnClick is identical except
        /// that it passes true, both to the package Setup and to the local call.
        /// </summary>
        public static void QuickStackOnClick()
        {
            // IsClient chooses the route: a client hands the request to the server as a
            // NetPackageQuickStack carrying the player's entityId and the flag, and anything else
            // runs it here.
            bool isMultiplayer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsClient;
            EntityPlayerLocal entityPlayerLocal = GameManager.Instance.World.GetPrimaryPlayer();
            // Without a primary player nothing is sent or run.
            if (entityPlayerLocal != null)
            {
                if (isMultiplayer)
                {
                    SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageQuickStack>().Setup(entityPlayerLocal.entityId, false), false);
                }
                else
                {
                    RebirthUtilities.QuickStackOnClick(entityPlayerLocal, false);
                }
            }
        }

        public static void QuickStackMineOnClick()
        {
            bool isMultiplayer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsClient;
            EntityPlayerLocal entityPlayerLocal = GameManager.Instance.World.GetPrimaryPlayer();
            if (entityPlayerLocal != null)
            {
                if (isMultiplayer)
                {
                    SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageQuickStack>().Setup(entityPlayerLocal.entityId, true), false);
                }
                else
                {
                    RebirthUtilities.QuickStackOnClick(entityPlayerLocal, true);
                }
            }
        }

        /// <summary>
        /// Calls DumpFollowerDown and then DumpDroneDown with the same flag.
        /// </summary>
        public static void DumpFollowerDownOnClick()
        {
            // All four mode flags are read up front, even though only the matching branch uses
            // them.
            bool isDedicated = GameManager.IsDedicatedServer;
            bool isMultiplayer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsClient;
            bool isSinglePlayer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsSinglePlayer;
            bool isServer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer;
            EntityPlayerLocal entityPlayerLocal = GameManager.Instance.World.GetPrimaryPlayer();
            if (entityPlayerLocal != null)
            {
                // Branch order matters: single player is tested first and gets false, a client
                // gets true, and a server that is not dedicated gets true. Trace for a listen
                // host: IsSinglePlayer false, IsClient false, IsServer true, IsDedicatedServer
                // false, so the third branch runs with true. A dedicated server matches no branch
                // and does nothing.
                if (isSinglePlayer)
                {
                    RebirthUtilities.DumpFollowerDown(entityPlayerLocal, false);
                    RebirthUtilities.DumpDroneDown(entityPlayerLocal, false);
                }
                else if (isMultiplayer)
                {
                    RebirthUtilities.DumpFollowerDown(entityPlayerLocal, true);
                    RebirthUtilities.DumpDroneDown(entityPlayerLocal, true);
                }
                else if (isServer && !isDedicated)
                {
                    RebirthUtilities.DumpFollowerDown(entityPlayerLocal, true);
                    RebirthUtilities.DumpDroneDown(entityPlayerLocal, true);
                }
            }
        }

        /// <summary>
        /// Same connection-mode branching as DumpFollowerDownOnClick, calling DumpFollowerUp and
        /// then DumpDroneUp.
        /// </summary>
        public static void DumpFollowerUpOnClick()
        {
            bool isDedicated = GameManager.IsDedicatedServer;
            bool isMultiplayer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsClient;
            bool isSinglePlayer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsSinglePlayer;
            bool isServer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer;
            EntityPlayerLocal entityPlayerLocal = GameManager.Instance.World.GetPrimaryPlayer();
            if (entityPlayerLocal != null)
            {
                if (isSinglePlayer)
                {
                    RebirthUtilities.DumpFollowerUp(entityPlayerLocal, false);
                    RebirthUtilities.DumpDroneUp(entityPlayerLocal, false);
                }
                else if (isMultiplayer)
                {
                    RebirthUtilities.DumpFollowerUp(entityPlayerLocal, true);
                    RebirthUtilities.DumpDroneUp(entityPlayerLocal, true);
                }
                else if (isServer && !isDedicated)
                {
                    RebirthUtilities.DumpFollowerUp(entityPlayerLocal, true);
                    RebirthUtilities.DumpDroneUp(entityPlayerLocal, true);
                }
            }
        }

        /// <summary>
        /// Same branching as the follower handlers, but with only the DumpVehicleDown call and no
        /// drone call.
        /// </summary>
        public static void DumpVehicleDownOnClick()
        {
            bool isDedicated = GameManager.IsDedicatedServer;
            bool isMultiplayer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsClient;
            bool isSinglePlayer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsSinglePlayer;
            bool isServer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer;
            EntityPlayerLocal entityPlayerLocal = GameManager.Instance.World.GetPrimaryPlayer();
            if (entityPlayerLocal != null)
            {
                if (isSinglePlayer)
                {
                    RebirthUtilities.DumpVehicleDown(entityPlayerLocal, false);
                }
                else if (isMultiplayer)
                {
                    RebirthUtilities.DumpVehicleDown(entityPlayerLocal, true);
                }
                else if (isServer && !isDedicated)
                {
                    RebirthUtilities.DumpVehicleDown(entityPlayerLocal, true);
                }
            }
        }

        /// <summary>
        /// Mirror of DumpVehicleDownOnClick that calls DumpVehicleUp with the same flag choice.
        /// </summary>
        public static void DumpVehicleUpOnClick()
        {
            bool isDedicated = GameManager.IsDedicatedServer;
            bool isMultiplayer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsClient;
            bool isSinglePlayer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsSinglePlayer;
            bool isServer = SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer;
            EntityPlayerLocal entityPlayerLocal = GameManager.Instance.World.GetPrimaryPlayer();
            if (entityPlayerLocal != null)
            {
                if (isSinglePlayer)
                {
                    RebirthUtilities.DumpVehicleUp(entityPlayerLocal, false);
                }
                else if (isMultiplayer)
                {
                    RebirthUtilities.DumpVehicleUp(entityPlayerLocal, true);
                }
                else if (isServer && !isDedicated)
                {
                    RebirthUtilities.DumpVehicleUp(entityPlayerLocal, true);
                }
            }
        }
    }
}
