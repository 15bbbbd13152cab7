// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;
		public Transform parent;
		public Quaternion rotation = Quaternion.identity;
		public readonly List<Transform> children = new List<Transform>();
		/// <summary>Which ways the transform faces.</summary>
		public Vector3 forward = Vector3.forward;
		public Vector3 right = Vector3.right;
		public Vector3 up = Vector3.up;

		/// <summary>Turns the transform by the angle (degrees) about the axis, in its own space.</summary>
		public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
	}
}
