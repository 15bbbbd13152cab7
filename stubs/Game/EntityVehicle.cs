// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A vehicle in the world.</summary>
public class EntityVehicle : EntityAlive
{
	public Vehicle vehicle = new Vehicle();

	public Vehicle GetVehicle() => vehicle;
}
