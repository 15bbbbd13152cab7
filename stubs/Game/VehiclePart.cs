// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>A part of a vehicle (engine, headlight ...); its vehicle holds the health.</summary>
public class VehiclePart
{
	public Vehicle vehicle;

	public VehiclePart(Vehicle _vehicle)
	{
		vehicle = _vehicle;
	}

	/// <summary>A part is broken when its vehicle has no health left.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsBroken() => vehicle.GetHealth() <= 0;
}
