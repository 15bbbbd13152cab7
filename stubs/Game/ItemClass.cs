// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>An item class, as items.xml defines it. ItemClass.list holds every registered item by type; type 0 is none.</summary>
public class ItemClass
{
	public static ItemClass[] list = { null };
	static readonly Dictionary<string, ItemClass> nameToItem = new Dictionary<string, ItemClass>();

	public string Name;
	public int Id;
	public DynamicProperties Properties = new DynamicProperties();
	/// <summary>The item's actions: 0 primary, 1 secondary (null where it has none).</summary>
	public ItemAction[] Actions = new ItemAction[3];
	/// <summary>Items with quality (tools, weapons, armour) come one to a stack.</summary>
	public bool HasQuality;

	public string GetItemName() => Name;
	public bool ShowQualityBar;
	/// <summary>What the item adds to each stat, untagged ("") or for an action tag ("primary", "secondary").</summary>
	public readonly Dictionary<(PassiveEffects effect, string tag), float> Effects = new Dictionary<(PassiveEffects, string), float>();
	public string DescriptionKey = "";
	/// <summary>The item (a recipe, a schematic) that reading this one unlocks; "" for none.</summary>
	public string Unlocks = "";
	public FastTags<TagGroup.Global> ItemTags;
	/// <summary>The crafting and creative groups it is listed in (the first is its main group).</summary>
	public string[] Groups = { "Basics" };

	/// <summary>How a dropped item's model is turned to lie right.</summary>
	public UnityEngine.Vector3 DroppedCorrectionRotation;

	public UnityEngine.Vector3 GetDroppedCorrectionRotation() => DroppedCorrectionRotation;

	/// <summary>The item's model, a new object under _parent (the stand-in's models are empty objects named after the item).</summary>
	public UnityEngine.Transform CloneModel(World _world, ItemValue _itemValue, UnityEngine.Vector3 _position, UnityEngine.Transform _parent, BlockShape.MeshPurpose _purpose, long _textureFull = 0L)
	{
		var model = new UnityEngine.GameObject(Name);
		model.transform.parent = _parent;
		_parent?.children.Add(model.transform);
		return model.transform;
	}

	/// <summary>A block item's model: the model of the block it places.</summary>
	public UnityEngine.Transform CloneModel(UnityEngine.GameObject _reuseThisGO, World _world, BlockValue _blockValue, UnityEngine.Vector3[] _vertices, UnityEngine.Vector3 _position, UnityEngine.Transform _parent, BlockShape.MeshPurpose _purpose, long _textureFull = 0L)
	{
		return CloneModel(_world, new ItemValue(Id), _position, _parent, _purpose, _textureFull);
	}

	/// <summary>Called once the model of one of the item's world items is made.</summary>
	public virtual void OnMeshCreated(ItemWorldData _data)
	{
	}

	public virtual bool IsBlock() => false;

	/// <summary>The icon's name: the CustomIcon property, else the item's name.</summary>
	public string GetIconName() => Properties.Contains("CustomIcon") ? Properties.GetString("CustomIcon") : Name;
	/// <summary>A modification, to be installed in other items.</summary>
	public bool IsMod;
	public DataItem<int> RepairAmount = new DataItem<int>(0);

	/// <summary>Registers an item class under the next free type, as the host does when it loads items.xml.</summary>
	public static T Register<T>(string _name, T _item) where T : ItemClass
	{
		_item.Name = _name;
		_item.Id = list.Length;
		var grown = new ItemClass[list.Length + 1];
		list.CopyTo(grown, 0);
		grown[_item.Id] = _item;
		list = grown;
		nameToItem[_name] = _item;
		return _item;
	}

	public static ItemClass GetItemClass(string _name, bool _caseInsensitive = false)
	{
		if (_name == null)
		{
			return null;
		}
		if (nameToItem.TryGetValue(_name, out ItemClass item))
		{
			return item;
		}
		if (_caseInsensitive)
		{
			foreach (KeyValuePair<string, ItemClass> pair in nameToItem)
			{
				if (string.Equals(pair.Key, _name, System.StringComparison.OrdinalIgnoreCase))
				{
					return pair.Value;
				}
			}
		}
		return null;
	}

	/// <summary>A new value of the item of that name; null for a name no item has (the callers check for null).</summary>
	public static ItemValue GetItem(string _name, bool _caseInsensitive = false)
	{
		ItemClass item = GetItemClass(_name, _caseInsensitive);
		return item == null ? null : new ItemValue(item.Id);
	}
	/// <summary>How many fit in one stack.</summary>
	public DataItem<int> Stacknumber = new DataItem<int>(500);

	public bool HasAnyTags(FastTags<TagGroup.Global> _tags) => ItemTags.Test_AnySet(_tags);

	public bool IsSticky;
	public DataItem<float> CritChance = new DataItem<float>(0f);
	/// <summary>What the item is made of (its surface decides the sounds and particles of a hit).</summary>
	public MaterialBlock MadeOfMaterial = new MaterialBlock();
	/// <summary>Every event fired on the item class, in order.</summary>
	public readonly System.Collections.Generic.List<MinEventTypes> FiredEvents = new System.Collections.Generic.List<MinEventTypes>();

	public void FireEvent(MinEventTypes _eventType, MinEventParams _eventParms) => FiredEvents.Add(_eventType);
	public bool canDrop = true;
	public bool focusBlockInside;

	public static ItemClass GetForId(int _id) => _id >= 0 && _id < list.Length ? list[_id] : null;

	public string GetLocalizedItemName() => Localization.Get(Name);

	public bool IsGun() => Actions[0] is ItemActionRanged;

	public bool IsFocusBlockInside() => focusBlockInside;

	public bool CanDrop(ItemValue _iv = null) => canDrop;

	/// <summary>How long the item lies in the world once dropped, in seconds.</summary>
	public float GetLifetimeOnDrop() => 60f;

	/// <summary>Whether the held item uses the scroll wheel itself (zoom, ammo); plain items do not.</summary>
	public virtual bool ConsumeScrollWheel(ItemInventoryData _data, float _scrollWheelInput, PlayerActionsLocal _playerInput) => false;

	public virtual void CheckKeys(ItemInventoryData _data, WorldRayHitInfo _hitInfo)
	{
	}
}
