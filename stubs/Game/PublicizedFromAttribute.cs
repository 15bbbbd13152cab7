// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;

/// <summary>Marks a member that the publicized game assembly made public, with the access it had.</summary>
[AttributeUsage(AttributeTargets.All)]
public class PublicizedFromAttribute : Attribute
{
	public EAccessModifier OriginalAccessModifier;

	public PublicizedFromAttribute(EAccessModifier _originalAccessModifier)
	{
		OriginalAccessModifier = _originalAccessModifier;
	}
}

public enum EAccessModifier
{
	Protected
}
