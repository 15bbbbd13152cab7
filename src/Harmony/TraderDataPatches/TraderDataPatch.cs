/*
 * Replaces both sides of trader save data. The fields go in this order: trader ID, last inventory
 * update, a version value, then inventory data. ID 0 and one fixed ID are first changed to 100,
 * and trader 100 never has inventory stored or loaded.
 */
using HarmonyLib;
using System.IO;

namespace Harmony.TraderDataPatches
{
    [HarmonyPatch(typeof(TraderData))]
    [HarmonyPatch("Read")]
    public class ReadPatch
    {
        public static bool Prefix(TraderData __instance, byte _version, System.IO.BinaryReader _br)
        {
            __instance.TraderID = _br.ReadInt32();
            // The same remap is done in Write, so the ID saved and the ID loaded agree.
            if (__instance.TraderID == 1919247457 || __instance.TraderID == 0)
            {
                __instance.TraderID = 100;
            }

            __instance.lastInventoryUpdate = _br.ReadUInt64();
            // Reads and discards the version value that Write stores, so the reader stays in step
            // with the stream.
            _br.ReadByte();
            if (!(__instance.TraderID == 100))
            {
                __instance.ReadInventoryData(_br);
            }

            // Returning false skips the original Read.
            return false;
        }
    }


    [HarmonyPatch(typeof(TraderData))]
    [HarmonyPatch("Write")]
    public class WritePatch
    {
        public static bool Prefix(TraderData __instance, System.IO.BinaryWriter _bw)
        {
            if (__instance.TraderID == 1919247457 || __instance.TraderID == 0)
            {
                __instance.TraderID = 100;
            }

            _bw.Write(__instance.TraderID);
            _bw.Write(__instance.lastInventoryUpdate);
            // Read consumes this value as one byte and ignores it.
            _bw.Write(TraderData.FileVersion);
            if (!(__instance.TraderID == 100))
            {
                __instance.WriteInventoryData(_bw);
            }

            // Returning false skips the original Write.
            return false;
        }
    }
}
