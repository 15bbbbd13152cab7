// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Walks an entity along its current path.</summary>
public class PathNavigate
{
	public EntityAlive theEntity;
	public GamePath.PathEntity currentPath;

	public PathNavigate(EntityAlive _entity)
	{
		theEntity = _entity;
	}

	public void setPath(GamePath.PathEntity _path, float _speed)
	{
		currentPath = _path;
	}

	public GamePath.PathEntity getPath() => currentPath;

	public void clearPath()
	{
		currentPath = null;
	}

	public bool noPath() => currentPath == null || currentPath.isFinished();

	public bool noPathAndNotPlanningOne() => noPath() && !GamePath.PathFinderThread.Instance.IsCalculatingPath(theEntity.entityId);
}
