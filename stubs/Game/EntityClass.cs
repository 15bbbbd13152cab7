// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>An entity class as entityclasses.xml declares it; the declared classes are kept by id.</summary>
public class EntityClass
{
	public static readonly DictionarySave<int, EntityClass> list = new DictionarySave<int, EntityClass>();

	/// <summary>The C# class the entity is made from (EntityZombie, EntityNPC, ...).</summary>
	public System.Type classname;

	public string entityClassName;
	public DynamicProperties Properties = new DynamicProperties();
	public float SizeScale = 1f;
	public bool bIsEnemyEntity;
	/// <summary>The experience a kill of the class is worth.</summary>
	public int ExperienceValue;

	/// <summary>The id of the declared class of that name; -1 when none is declared.</summary>
	public static int FromString(string _entityClassName)
	{
		foreach (System.Collections.Generic.KeyValuePair<int, EntityClass> pair in list.Dict)
		{
			if (pair.Value.entityClassName == _entityClassName)
			{
				return pair.Key;
			}
		}
		return -1;
	}

	public static EntityClass GetEntityClass(int _entityClass) => list.TryGetValue(_entityClass, out EntityClass ec) ? ec : null;

	public static string GetEntityClassName(int _entityClass) => list.TryGetValue(_entityClass, out EntityClass ec) ? ec.entityClassName : "";
	public FastTags<TagGroup.Global> Tags;
	public string NavObject = "";
}
