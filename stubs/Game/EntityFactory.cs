// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using UnityEngine;

/// <summary>Finds an entity class's type by the class name entityclasses.xml gives.</summary>
public class EntityFactory
{
	public static int nextEntityID = 1000;

	/// <summary>A new entity of the declared class (its C# class), with the next free id, at the position.</summary>
	public static Entity CreateEntity(int _et, Vector3 _transformPos, Vector3 _rotation = default)
	{
		var entity = (Entity)Activator.CreateInstance(EntityClass.list[_et].classname);
		entity.entityId = nextEntityID++;
		entity.entityClass = _et;
		entity.position = _transformPos;
		entity.rotation = _rotation;
		return entity;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static Type GetEntityType(string _className)
	{
		foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type type = assembly.GetType(_className, false);
			if (type != null)
			{
				return type;
			}
		}
		return null;
	}
}
