// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

/// <summary>The biomes of biomes.xml by id, biome-map colour and name, and the POI map's elements by colour.</summary>
public class WorldBiomes
{
	public BiomeDefinition[] m_Id2BiomeArr = new BiomeDefinition[256];
	public Dictionary<uint, BiomeDefinition> m_Color2BiomeMap = new Dictionary<uint, BiomeDefinition>();
	public Dictionary<string, BiomeDefinition> m_Name2BiomeMap = new Dictionary<string, BiomeDefinition>();
	public Dictionary<uint, PoiMapElement> m_PoiMap = new Dictionary<uint, PoiMapElement>();

	public WorldBiomes(XDocument _xml, bool _instantiateReferences)
	{
		readXML(_xml, _instantiateReferences);
	}

	public BiomeDefinition GetBiome(string _name) => m_Name2BiomeMap.TryGetValue(_name, out BiomeDefinition biome) ? biome : null;

	/// <summary>Reads the biome map ids and the biomes (the stand-in reads no POI map).</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void readXML(XDocument _xml, bool _instantiateReferences)
	{
		BiomeDefinition.nameToId = new Dictionary<string, byte>();
		foreach (XElement map in _xml.Descendants("biomemap"))
		{
			BiomeDefinition.nameToId[map.GetAttribute("name")] = byte.Parse(map.GetAttribute("id"));
		}
		foreach (XElement element in _xml.Descendants("biome"))
		{
			string name = element.GetAttribute("name");
			BiomeDefinition biome = parseBiome(BiomeDefinition.nameToId[name], 0, name, element, _instantiateReferences);
			m_Id2BiomeArr[biome.m_Id] = biome;
			m_Color2BiomeMap[biome.m_uiColor] = biome;
			m_Name2BiomeMap[name] = biome;
		}
	}

	/// <summary>A biome from its element; its biome-map colour is the "#rrggbb" of its biomemapcolor attribute.</summary>
	public BiomeDefinition parseBiome(byte _id, byte _subId, string _name, XElement _element, bool _instantiateReferences)
	{
		return new BiomeDefinition { m_Id = _id, m_sBiomeName = _name, m_uiColor = Convert.ToUInt32(_element.GetAttribute("biomemapcolor").Substring(1), 16) };
	}

	public BlockValue getBlockValueForName(string _blockName) => Block.GetBlockValue(_blockName);
}
