// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A wire block between powered blocks; TakeDelay (seconds) is how long picking it up takes.</summary>
public class BlockElectricWire : Block
{
	public float TakeDelay;

	public override void Init()
	{
		base.Init();
		Properties.ParseFloat("TakeDelay", ref TakeDelay);
	}
}
