using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// The mod's world state on the server: every player's hires, the chunk observers that keep
/// staying hires loaded, and the purge's discovered and cleared prefabs with the kills made in
/// them. The state is read on first use from the save's scenario record and written there by
/// Cleanup when the world unloads (chunk observers are not kept).
/// </summary>
public class RebirthManager
{
    /// <summary>
    /// One hired NPC of one player. Orders: 0 follow, 1 stay, 2 guard. spawnPosition is where a
    /// staying or guarding hire holds, reSpawnPosition where it comes back after a fatal hit
    /// (the origin when none is set).
    /// </summary>
    public class hireInfo
    {
        public int playerID;
        public int hireID;
        public string name;
        public Vector3 spawnPosition;
        public Vector3 reSpawnPosition;
        public Vector3 reSpawnRotation;
        public int order;
        public bool playerSpawned;
    }

    /// <summary>A chunk observer added for a hire, so it can be removed with the hire.</summary>
    public class chunkObservers
    {
        public int entityID;
        public ChunkManager.ChunkObserver observerRef;

        public chunkObservers(int entityID, ChunkManager.ChunkObserver observerRef)
        {
            this.entityID = entityID;
            this.observerRef = observerRef;
        }
    }

    /// <summary>
    /// A purge prefab, known by its name and bounding box corner. Kills is -1 while a discovered
    /// prefab has not been woken yet, then the kills counted for it.
    /// </summary>
    public class PrefabInfo
    {
        public string Name;
        public Vector3 Position;
        public Vector3 Size;
        public int Difficulty;
        public int Kills;
        public Dictionary<int, string> Players;
        public string Biome;
    }

    private static RebirthManager instance;

    private readonly List<hireInfo> hires = new List<hireInfo>();
    private readonly List<chunkObservers> chunkObserverList = new List<chunkObservers>();
    private readonly List<PrefabInfo> discovered = new List<PrefabInfo>();
    private readonly List<PrefabInfo> cleared = new List<PrefabInfo>();
    // Kills each player has already redeemed for supply drops.
    private readonly Dictionary<int, int> redeemedKills = new Dictionary<int, int>();

    private static RebirthManager Instance => instance ??= Load();

    public static bool HasInstance => instance != null;

    /// <summary>
    /// The record of the loaded save: RebirthData/Scenarios/world/save in the user game data folder,
    /// which XUiC_NewContinueGamePatches deletes with the save. Null without a save, and on a client.
    /// </summary>
    private static string RecordPath()
    {
        string save = GamePrefs.GetString(EnumGamePrefs.GameName);
        if (save == "" || !SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer)
        {
            return null;
        }
        return GameIO.GetUserGameDataDir() + "/RebirthData/Scenarios/" + GamePrefs.GetString(EnumGamePrefs.GameWorld) + "/" + save + "/RebirthManager.xml";
    }

    private static string VectorText(Vector3 v) => XmlConvert.ToString(v.x) + "," + XmlConvert.ToString(v.y) + "," + XmlConvert.ToString(v.z);

    private static Vector3 ReadVector(XElement element, string name) => StringParsers.ParseVector3((string)element.Attribute(name));

    private static XElement PrefabElement(string kind, PrefabInfo prefab)
    {
        return new XElement(kind, new XAttribute("name", prefab.Name), new XAttribute("position", VectorText(prefab.Position)), new XAttribute("size", VectorText(prefab.Size)),
            new XAttribute("difficulty", prefab.Difficulty), new XAttribute("kills", prefab.Kills), new XAttribute("biome", prefab.Biome ?? ""),
            (prefab.Players ?? new Dictionary<int, string>()).Select(player => new XElement("player", new XAttribute("id", player.Key), new XAttribute("name", player.Value ?? ""))));
    }

    private static PrefabInfo ReadPrefab(XElement element)
    {
        return new PrefabInfo
        {
            Name = (string)element.Attribute("name"),
            Position = ReadVector(element, "position"),
            Size = ReadVector(element, "size"),
            Difficulty = (int)element.Attribute("difficulty"),
            Kills = (int)element.Attribute("kills"),
            Biome = (string)element.Attribute("biome"),
            Players = element.Elements("player").ToDictionary(player => (int)player.Attribute("id"), player => (string)player.Attribute("name"))
        };
    }

    /// <summary>A new state, with the hires, purge prefabs and redeemed kills of the save's record.</summary>
    private static RebirthManager Load()
    {
        RebirthManager manager = new RebirthManager();
        string path = RecordPath();
        if (path == null || !File.Exists(path))
        {
            return manager;
        }
        XElement record = XElement.Load(path);
        foreach (XElement hire in record.Elements("hire"))
        {
            manager.hires.Add(new hireInfo
            {
                playerID = (int)hire.Attribute("player"),
                hireID = (int)hire.Attribute("id"),
                name = (string)hire.Attribute("name"),
                spawnPosition = ReadVector(hire, "spawnPosition"),
                reSpawnPosition = ReadVector(hire, "reSpawnPosition"),
                reSpawnRotation = ReadVector(hire, "reSpawnRotation"),
                order = (int)hire.Attribute("order"),
                playerSpawned = (bool)hire.Attribute("playerSpawned")
            });
        }
        manager.discovered.AddRange(record.Elements("discovered").Select(ReadPrefab));
        manager.cleared.AddRange(record.Elements("cleared").Select(ReadPrefab));
        foreach (XElement redeemed in record.Elements("redeemed"))
        {
            manager.redeemedKills[(int)redeemed.Attribute("player")] = (int)redeemed.Attribute("kills");
        }
        return manager;
    }

    private void Save(string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        new XElement("rebirth",
            hires.Select(hire => new XElement("hire", new XAttribute("player", hire.playerID), new XAttribute("id", hire.hireID), new XAttribute("name", hire.name ?? ""),
                new XAttribute("spawnPosition", VectorText(hire.spawnPosition)), new XAttribute("reSpawnPosition", VectorText(hire.reSpawnPosition)),
                new XAttribute("reSpawnRotation", VectorText(hire.reSpawnRotation)), new XAttribute("order", hire.order), new XAttribute("playerSpawned", hire.playerSpawned))),
            discovered.Select(prefab => PrefabElement("discovered", prefab)),
            cleared.Select(prefab => PrefabElement("cleared", prefab)),
            redeemedKills.Select(redeemed => new XElement("redeemed", new XAttribute("player", redeemed.Key), new XAttribute("kills", redeemed.Value)))).Save(path);
    }

    public static List<hireInfo> playerHires => Instance.hires;
    public static List<chunkObservers> observers => Instance.chunkObserverList;
    public static List<PrefabInfo> DiscoveredPrefabs => Instance.discovered;
    public static List<PrefabInfo> ClearedPrefabs => Instance.cleared;

    /// <summary>Writes the state to the save's record, then drops it.</summary>
    public static void Cleanup()
    {
        string path = RecordPath();
        if (instance != null && path != null)
        {
            instance.Save(path);
        }
        instance = null;
    }

    /// <summary>
    /// Records a hire once. The class name, spawn rotation, mission and respawn values the callers
    /// pass are not kept: nothing reads them.
    /// </summary>
    public static void AddHire(int playerID, int hireID, string name, string className, Vector3 spawnPosition, Vector3 spawnRotation, Vector3 reSpawnPosition, Vector3 reSpawnRotation, int order, int onMission, int respawn, bool playerSpawned)
    {
        if (hasHire(playerID, hireID))
        {
            return;
        }
        playerHires.Add(new hireInfo
        {
            playerID = playerID,
            hireID = hireID,
            name = name,
            spawnPosition = spawnPosition,
            reSpawnPosition = reSpawnPosition,
            reSpawnRotation = reSpawnRotation,
            order = order,
            playerSpawned = playerSpawned
        });
    }

    /// <summary>
    /// Drops the hire's record; with removeObserver its chunk observer goes too (callers that
    /// already removed it pass false).
    /// </summary>
    public static void RemoveHire(int hireID, bool removeObserver)
    {
        playerHires.RemoveAll(hire => hire.hireID == hireID);
        if (!removeObserver)
        {
            return;
        }
        for (int i = observers.Count - 1; i >= 0; i--)
        {
            if (observers[i].entityID == hireID)
            {
                GameManager.Instance.RemoveChunkObserver(observers[i].observerRef);
                observers.RemoveAt(i);
            }
        }
    }

    public static bool hasHire(int playerID, int hireID)
    {
        return playerHires.Exists(hire => hire.playerID == playerID && hire.hireID == hireID);
    }

    /// <summary>
    /// Changes a hire's record. key "order" takes value follow, stay or guard and, when a position
    /// is given, the place it holds; "spawnPosition" sets that point, "reSpawnPosition" the
    /// respawn point and its rotation. Positions and rotations are Vector3 texts. playerID -1
    /// matches any owner.
    /// </summary>
    public static void UpdateHireInfo(int hireID, string key, string value, string position = "", string rotation = "", int playerID = -1)
    {
        foreach (hireInfo hire in playerHires)
        {
            if (hire.hireID != hireID || (playerID != -1 && hire.playerID != playerID))
            {
                continue;
            }
            if (key == "order")
            {
                hire.order = value == "guard" ? 2 : value == "stay" ? 1 : 0;
                if (position != "")
                {
                    hire.spawnPosition = StringParsers.ParseVector3(position);
                }
            }
            else if (key == "spawnPosition")
            {
                hire.spawnPosition = StringParsers.ParseVector3(position);
            }
            else if (key == "reSpawnPosition")
            {
                hire.reSpawnPosition = StringParsers.ParseVector3(position);
                hire.reSpawnRotation = StringParsers.ParseVector3(rotation);
            }
        }
    }

    private static PrefabInfo FindPrefab(List<PrefabInfo> prefabs, string prefabName, Vector3 position)
    {
        return prefabs.Find(prefab => prefab.Name == prefabName && prefab.Position == position);
    }

    public static bool IsPrefabDiscovered(string prefabName, Vector3 position) => FindPrefab(DiscoveredPrefabs, prefabName, position) != null;

    public static bool IsPrefabCleared(string prefabName, Vector3 position) => FindPrefab(ClearedPrefabs, prefabName, position) != null;

    public static void AddDiscoveredPrefab(string prefabName, Vector3 position, Vector3 size, int difficulty, int kills, Dictionary<int, string> players, string biome)
    {
        if (IsPrefabDiscovered(prefabName, position) || IsPrefabCleared(prefabName, position))
        {
            return;
        }
        DiscoveredPrefabs.Add(new PrefabInfo { Name = prefabName, Position = position, Size = size, Difficulty = difficulty, Kills = kills, Players = players, Biome = biome });
    }

    public static void UpdateDiscoveredPrefab(string prefabName, Vector3 position, int kills)
    {
        PrefabInfo prefab = FindPrefab(DiscoveredPrefabs, prefabName, position);
        if (prefab != null)
        {
            prefab.Kills = kills;
        }
    }

    /// <summary>
    /// Records a cleared prefab with the kills made in it and the players who cleared it; it is no
    /// longer listed as discovered.
    /// </summary>
    public static void AddPrefab(string prefabName, Vector3 position, Vector3 size, int difficulty, int kills, Dictionary<int, string> players, string biome)
    {
        if (IsPrefabCleared(prefabName, position))
        {
            return;
        }
        DiscoveredPrefabs.Remove(FindPrefab(DiscoveredPrefabs, prefabName, position));
        ClearedPrefabs.Add(new PrefabInfo { Name = prefabName, Position = position, Size = size, Difficulty = difficulty, Kills = kills, Players = players, Biome = biome });
    }

    /// <summary>The kills counted for a discovered prefab so far; 0 when it was never discovered.</summary>
    public static int GetTotalPurgeKills(string prefabName, Vector3 position)
    {
        PrefabInfo prefab = FindPrefab(DiscoveredPrefabs, prefabName, position);
        return prefab == null ? 0 : prefab.Kills;
    }

    public static int GetTotalClearedPrefabCount(string biome)
    {
        return ClearedPrefabs.FindAll(prefab => prefab.Biome == biome).Count;
    }

    /// <summary>The kills in every prefab the player helped clear.</summary>
    public static int GetTotalKills(int playerID)
    {
        int kills = 0;
        foreach (PrefabInfo prefab in ClearedPrefabs)
        {
            if (prefab.Players != null && prefab.Players.ContainsKey(playerID) && prefab.Kills > 0)
            {
                kills += prefab.Kills;
            }
        }
        return kills;
    }

    /// <summary>Returns the player's kills not redeemed before, and marks them redeemed.</summary>
    public static int AutoRedeemKills(int playerID)
    {
        int total = GetTotalKills(playerID);
        Instance.redeemedKills.TryGetValue(playerID, out int redeemed);
        Instance.redeemedKills[playerID] = total;
        return total - redeemed;
    }
}
