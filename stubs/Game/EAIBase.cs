// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One AI task of an entity: the task manager asks it whether it can run, starts it,
/// updates it each AI tick while it continues, and resets it when it ends.</summary>
public class EAIBase
{
	public EntityAlive theEntity;
	public EAIManager manager;
	/// <summary>Tasks whose bits overlap don't run at once.</summary>
	public int MutexBits;
	/// <summary>Seconds between the manager's checks of this task.</summary>
	public float executeDelay;

	public virtual void Init(EntityAlive _theEntity)
	{
		theEntity = _theEntity;
		manager = _theEntity.aiManager;
	}

	/// <summary>The task's settings from the entity class (its "data" attribute).</summary>
	public virtual void SetData(DictionarySave<string, string> data)
	{
	}

	public virtual bool CanExecute() => false;

	public virtual bool Continue() => CanExecute();

	public virtual void Start()
	{
	}

	public virtual void Reset()
	{
	}

	public virtual void Update()
	{
	}

	public int GetRandom(int _maxExclusive) => manager.random.RandomRange(_maxExclusive);

	public float RandomFloat => manager.random.RandomFloat;

	public override string ToString() => GetType().Name;
}
