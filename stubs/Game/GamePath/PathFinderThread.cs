// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using UnityEngine;

namespace GamePath
{
	/// <summary>Finds paths for entities. Here a path is found at once as a straight line, so no
	/// entity waits on one.</summary>
	public class PathFinderThread
	{
		public static PathFinderThread Instance = new PathFinderThread();

		/// <summary>The entities whose path is still being worked out.</summary>
		public readonly HashSet<int> calculating = new HashSet<int>();

		public bool IsCalculatingPath(int _entityId) => calculating.Contains(_entityId);

		public void FindPath(EntityAlive _entity, Vector3 _target, float _speed, bool _canBreak, EAIBase _aiTask)
		{
			PathEntity path = new PathEntity { speed = _speed };
			path.points.Add(_target);
			_entity.navigator.setPath(path, _speed);
		}
	}
}
