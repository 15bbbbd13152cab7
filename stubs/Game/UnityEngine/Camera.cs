// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>A camera: only its field of view matters here; it draws nothing, so its projections give the default.</summary>
	public class Camera : Component
	{
		public float fieldOfView = 65f;

		public Vector3 WorldToViewportPoint(Vector3 position) => default(Vector3);

		public Ray ScreenPointToRay(Vector3 pos) => default(Ray);
	}
}
