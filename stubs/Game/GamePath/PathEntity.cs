// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

namespace GamePath
{
	/// <summary>A path an entity walks: its points and the index of the next one.</summary>
	public class PathEntity
	{
		public readonly List<Vector3> points = new List<Vector3>();
		public int currentIndex;
		public float speed;

		public Vector3 GetEndPos() => points.Count > 0 ? points[points.Count - 1] : Vector3.zero;

		public int NodeCountRemaining() => points.Count - currentIndex;

		public bool isFinished() => currentIndex >= points.Count;
	}
}
