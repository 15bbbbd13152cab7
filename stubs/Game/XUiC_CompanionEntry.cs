// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>One companion's row in the HUD's companion list.</summary>
public class XUiC_CompanionEntry : XUiController
{
	public EntityAlive companion;

	public void SetCompanion(EntityAlive _entity) => companion = _entity;
}
