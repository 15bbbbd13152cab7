// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>An entity's buffs and custom variables (cvars).</summary>
public class EntityBuffs
{
	public EntityAlive parent;
	public List<BuffValue> ActiveBuffs = new List<BuffValue>();
	public Dictionary<string, float> CVars = new Dictionary<string, float>();
	/// <summary>Every buff event fired, in order: (event, buff class name).</summary>
	public readonly List<(MinEventTypes type, string buff)> FiredEvents = new List<(MinEventTypes, string)>();

	public EntityBuffs(EntityAlive _parent)
	{
		parent = _parent;
	}

	public bool HasBuff(string _name) => GetBuff(_name) != null;

	public BuffValue GetBuff(string _name)
	{
		foreach (BuffValue buff in ActiveBuffs)
		{
			if (buff.BuffName == _name && !buff.Remove)
			{
				return buff;
			}
		}
		return null;
	}

	public EBuffAddResult AddBuff(string _name, int _instigatorId = -1, bool _netSync = true, bool _fromElectrical = false, float _duration = -1f)
	{
		if (string.IsNullOrEmpty(_name))
		{
			return EBuffAddResult.BuffClassNotFound;
		}
		BuffValue buff = GetBuff(_name);
		if (buff != null)
		{
			buff.DurationInSeconds = 0f;
			return EBuffAddResult.Refreshed;
		}
		ActiveBuffs.Add(new BuffValue(_name, _instigatorId, _duration));
		return EBuffAddResult.Added;
	}

	/// <summary>Marks the buff removed: it is gone for HasBuff at once, and from ActiveBuffs at the next Update.</summary>
	public void RemoveBuff(string _name, bool _netSync = true)
	{
		ActiveBuffs.FindAll(b => b.BuffName == _name).ForEach(b => b.Remove = true);
	}

	public bool HasCustomVar(string _name) => _name != null && CVars.ContainsKey(_name);

	public float GetCustomVar(string _name, float _defaultValue = 0f)
	{
		return _name != null && CVars.TryGetValue(_name, out float value) ? value : _defaultValue;
	}

	public void SetCustomVar(string _name, float _value, bool _netSync = true)
	{
		CVars[_name] = _value;
	}

	public void FireEvent(MinEventTypes _eventType, BuffClass _buffClass, MinEventParams _params)
	{
		FiredEvents.Add((_eventType, _buffClass.Name));
	}

	/// <summary>The damage types that count as physical (a blow, a shot) rather than over time.</summary>
	public FastTags<TagGroup.Global> physicalDamageTypes = FastTags<TagGroup.Global>.Parse("piercing,bashing,slashing,crushing,explosion");

	/// <summary>The entity died: its buffs that end on death are removed.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDeath(EntityAlive _entityThatKilledMe, bool _blockKilledMe, FastTags<TagGroup.Global> _damageTypeTags)
	{
		ActiveBuffs.RemoveAll(buff => buff.BuffClass != null && buff.BuffClass.RemoveOnDeath);
	}

	/// <summary>Each tick: drops invalid, removed and finished buffs, starts new ones and moves their clocks.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update(float _deltaTime)
	{
		for (int i = ActiveBuffs.Count - 1; i >= 0; i--)
		{
			BuffValue buff = ActiveBuffs[i];
			if (buff.Invalid || buff.Remove || buff.Finished)
			{
				ActiveBuffs.RemoveAt(i);
				continue;
			}
			buff.Started = true;
			BuffManager.UpdateBuffTimers(buff, _deltaTime);
		}
	}
}
