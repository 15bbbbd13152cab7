// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A target task that runs while another task lets it (canExecute).</summary>
public class EAIBlockingTargetTask : EAIBase
{
	public bool canExecute;

	public override bool CanExecute() => canExecute;
}
