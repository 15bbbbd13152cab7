// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	public static bool IsDedicatedServer;
	/// <summary>Every tooltip shown, in order.</summary>
	public static readonly List<(EntityPlayerLocal player, string text)> TooltipsShown = new List<(EntityPlayerLocal, string)>();

	public World World;
	/// <summary>The chunk observers that keep parts of the world loaded.</summary>
	public readonly List<ChunkManager.ChunkObserver> chunkObservers = new List<ChunkManager.ChunkObserver>();

	public GameManager()
	{
		World = new World { gameManager = this };
	}

	public ChunkManager.ChunkObserver AddChunkObserver(Vector3 _initialPosition, bool _bBuildVisualMeshAround, int _viewDim, int _entityIdToSendChunksTo)
	{
		var observer = new ChunkManager.ChunkObserver { position = _initialPosition, viewDim = _viewDim };
		chunkObservers.Add(observer);
		return observer;
	}

	public void RemoveChunkObserver(ChunkManager.ChunkObserver _observer) => chunkObservers.Remove(_observer);

	public static void ShowTooltip(EntityPlayerLocal _player, string _text, string _alternateText = "", string _sound = "")
	{
		TooltipsShown.Add((_player, _text));
	}
}
