// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>What the POI map (splat map) places where it has a colour: a prefab or blocks, decals, and blocks on top.</summary>
public class PoiMapElement
{
	public uint m_uColorId;
	public string m_sModelName;
	public BlockValue m_BlockValue;
	public BlockValue m_BlockBelow;
	public int m_iSurfaceOffset;
	public int m_iPosY;
	public int m_iPosYFill;
	public int m_iStartTunnel;
	public List<PoiMapDecal> decals = new List<PoiMapDecal>();
	public List<PoiMapBlock> blocksOnTop = new List<PoiMapBlock>();

	public PoiMapElement(uint _colorId, string _modelName, BlockValue _blockValue, BlockValue _blockBelow, int _surfaceOffset, int _yPos, int _yPosFill, int _startTunnel)
	{
		m_uColorId = _colorId;
		m_sModelName = _modelName;
		m_BlockValue = _blockValue;
		m_BlockBelow = _blockBelow;
		m_iSurfaceOffset = _surfaceOffset;
		m_iPosY = _yPos;
		m_iPosYFill = _yPosFill;
		m_iStartTunnel = _startTunnel;
	}
}

/// <summary>A decal a POI map element puts on a face, with its chance.</summary>
public class PoiMapDecal
{
	public int textureIndex;
	public BlockFace face;
	public float m_Prob;

	public PoiMapDecal(int _textureIndex, BlockFace _face, float _prob)
	{
		textureIndex = _textureIndex;
		face = _face;
		m_Prob = _prob;
	}
}

/// <summary>A block a POI map element puts on top, with its chance and height offset.</summary>
public class PoiMapBlock
{
	public BlockValue blockValue;
	public float prob;
	public int offset;

	public PoiMapBlock(BlockValue _blockValue, float _prob, int _offset)
	{
		blockValue = _blockValue;
		prob = _prob;
		offset = _offset;
	}
}
