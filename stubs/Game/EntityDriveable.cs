// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>A vehicle that is driven on wheels.</summary>
public class EntityDriveable : EntityVehicle
{
	public class Wheel
	{
		public UnityEngine.WheelCollider wheelC = new UnityEngine.WheelCollider();
	}

	public Wheel[] wheels = new Wheel[0];
	/// <summary>The steering angle the driver asks for.</summary>
	public float wheelDir;

	/// <summary>Turns the steering wheels to wheelDir.</summary>
	public virtual void UpdateWheelsSteering()
	{
		foreach (Wheel wheel in wheels)
		{
			wheel.wheelC.steerAngle = wheelDir;
		}
	}
}
