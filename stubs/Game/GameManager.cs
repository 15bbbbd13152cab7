// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	public static bool IsDedicatedServer;

	public World World;

	public GameManager()
	{
		World = new World { gameManager = this };
	}
}
