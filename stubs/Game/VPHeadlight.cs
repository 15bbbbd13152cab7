// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>A vehicle's headlights: its lights, on or off.</summary>
public class VPHeadlight : VehiclePart
{
	public List<Light> lights = new List<Light>();
	public bool isOn;

	public VPHeadlight(Vehicle _vehicle) : base(_vehicle)
	{
	}

	public void SetOn(bool _isOn) => isOn = _isOn;

	/// <summary>A broken headlight goes out.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update(float _dt)
	{
		if (IsBroken())
		{
			SetOn(false);
		}
	}
}
