// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A vehicle's parts and their damage: health up to maxHealth.</summary>
public class Vehicle
{
	public string name;
	public int health;
	public int maxHealth;
	/// <summary>The vehicle entity the parts belong to.</summary>
	public EntityVehicle entity;
	/// <summary>How bright the headlights shine, from the vehicle's effects (1: as made).</summary>
	public float EffectLightIntensity = 1f;

	/// <summary>The fuel in the tank, and what the tank holds.</summary>
	public float fuelLevel;
	public float maxFuelLevel = 100f;

	public float GetMaxFuelLevel() => maxFuelLevel;

	public void SetFuelLevel(float _fuel) => fuelLevel = UnityEngine.Mathf.Clamp(_fuel, 0f, maxFuelLevel);

	/// <summary>The vehicle has a storage box.</summary>
	public bool hasStorage;

	public bool HasStorage() => hasStorage;

	public int GetHealth() => health;

	public string GetName() => name;

	/// <summary>How much damage there is to repair.</summary>
	public int GetRepairAmountNeeded() => maxHealth - health;

	/// <summary>Repairs _add of the damage.</summary>
	public void RepairParts(int _add, float _percent)
	{
		health = System.Math.Min(maxHealth, health + _add);
	}
}
