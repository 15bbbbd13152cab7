// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;

/// <summary>Finds an entity class's type by the class name entityclasses.xml gives.</summary>
public class EntityFactory
{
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
