// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A vehicle in the world.</summary>
public class EntityVehicle : EntityAlive
{
	public Vehicle vehicle;

	public EntityVehicle()
	{
		vehicle = new Vehicle { entity = this };
	}

	public Vehicle GetVehicle() => vehicle;
	/// <summary>Who drives it now, if anyone.</summary>
	public Entity driver;
	/// <summary>The player who owns it.</summary>
	public PlatformUserIdentifierAbs owner;

	public bool HasDriver => driver != null;

	/// <summary>The entity in control of the vehicle: its driver.</summary>
	public Entity AttachedMainEntity => driver;

	public PlatformUserIdentifierAbs GetOwner() => owner;

	/// <summary>The vehicle's per-frame update.</summary>
	public virtual void Update()
	{
	}

	/// <summary>A locked vehicle opens only for its owner.</summary>
	public bool isLocked;
	public bool hasHeadlight;
	public bool headlightOn;
	public int hornsUsed;

	public bool IsLockedForLocalPlayer(EntityPlayerLocal _player) => isLocked && owner != Platform.PlatformManager.InternalLocalUserIdentifier;

	public bool HasHeadlight() => hasHeadlight;

	public void ToggleHeadlight() => headlightOn = !headlightOn;

	public void UseHorn() => hornsUsed++;
}
