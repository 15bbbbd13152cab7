// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>An entity class as entityclasses.xml declares it; the declared classes are kept by id.</summary>
public class EntityClass
{
	public static readonly DictionaryList<int, EntityClass> list = new DictionaryList<int, EntityClass>();

	public string entityClassName;
	public DynamicProperties Properties = new DynamicProperties();
	public float SizeScale = 1f;
}
