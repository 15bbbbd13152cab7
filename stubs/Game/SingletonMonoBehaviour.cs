// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
	public static T Instance;
}
