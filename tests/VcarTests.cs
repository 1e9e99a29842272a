/*
 * Builds a bare car with Vcar in a scene of its own and checks gears, shifting, steering, braking,
 * engine pitch and menu mode by driving the input axes and keys. The gear is read by reflection
 * from the private currentGear field.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VcarTests : Play
{
	// A car of its own, as no level drives Vcar out of menu mode.
	static Vcar Car(bool menu, bool allWheels = true)
	{
		// Scene 5 holds only this car: no gravity, an engine clip, and wheel transforms at the
		// four corners, with BL left unset when allWheels is false.
		Host.Register(5, "vcar", () =>
		{
			var car = new GameObject("car");
			car.AddComponent<Rigidbody>().useGravity = false;
			car.AddComponent<AudioSource>().clip = new AudioClip("engine");
			var v = car.AddComponent<Vcar>();
			v.menu = menu;
			Transform Wheel(string name, float x, float z) { var w = new GameObject(name); w.transform.parent = car.transform; w.transform.position = new Vector3(x, 0, z); return w.transform; }
			(v.wheelFR, v.wheelFL, v.wheelBR) = (Wheel("FR", 1, 1), Wheel("FL", -1, 1), Wheel("BR", 1, -1));
			if (allWheels) v.wheelBL = Wheel("BL", -1, -1);
		});
		Host.Start(5);
		Host.Frame();
		return Find("car").GetComponent<Vcar>();
	}

	static WheelCollider[] Colliders(Vcar v) => v.transform.Cast<Transform>().Select(t => t.GetComponent<WheelCollider>()).Where(c => c != null).ToArray();
	static int Gear(Vcar v) => Field<int>(v, "currentGear");

	[Fact]
	public void ThrottleShiftsUpTurnsTheWheelsAndRaisesThePitchWhileSteeringAndBrakeReachTheColliders()
	{
		Vcar v = Car(false);
		WheelCollider[] wheels = Colliders(v);
		Assert.Equal(4, wheels.Length);
		Host.SetAxis("Vertical", 1);
		Host.SetAxis("Horizontal", 1);
		Quaternion spin = v.wheelFR.localRotation;
		Run(2.5f);
		Assert.Equal(4, Gear(v));
		Assert.NotEqual(spin, v.wheelFR.localRotation);
		Assert.True(v.audio.pitch > 1 && v.audio.isPlaying);
		// The first two colliders steer to 30 and turn; the other two neither steer nor spin.
		Assert.Equal(new[] { 30f, 30f, 0f, 0f }, wheels.Select(w => w.steerAngle));
		Assert.True(wheels[0].rpm > 0 && wheels[1].rpm > 0 && wheels[2].rpm == 0);
		Host.Hold("space");
		Run(0.1f);
		// Holding space puts a brake torque of 2000 on every wheel.
		Assert.All(wheels, w => Assert.Equal(2000, w.brakeTorque));
	}

	[Fact]
	public void ShiftsShareOneGateAndFirstSwapsWithReverse()
	{
		Vcar v = Car(false);
		v.automatic = false;
		Run(0.1f);
		Host.Press("page up");
		Host.Frame();
		Host.Press("page up");
		Run(0.5f);
		// Two up-shifts one frame apart count as a single shift, leaving gear 2.
		Assert.Equal(2, Gear(v));
		Host.Press("page down");
		Run(0.6f);
		// This down-shift still falls inside the gate opened by the up-shift, so the gear stays at
		// 2.
		Assert.Equal(2, Gear(v));
		Host.Press("page down");
		Host.Frame();
		Host.Press("page down");
		Host.Frame();
		Assert.Equal(1, Gear(v));
		Run(0.1f);
		v.automatic = true;
		Host.SetAxis("Vertical", -1);
		Run(0.1f);
		// In automatic, reverse throttle selects gear 0, with negative motor torque and no brake
		// on the first two colliders.
		Assert.Equal(0, Gear(v));
		Assert.True(Colliders(v).Take(2).All(w => w.motorTorque < 0 && w.brakeTorque == 0));
		Host.SetAxis("Vertical", 1);
		Run(0.2f);
		Assert.Equal(1, Gear(v));
	}

	[Fact]
	public void MenuModeHoldsTheCarBrakedAndSteered()
	{
		Vcar v = Car(true);
		Host.SetAxis("Vertical", 1);
		Run(0.5f);
		Assert.All(Colliders(v), w => Assert.Equal(2000, w.brakeTorque));
		// Menu mode keeps every wheel braked at 2000 and the first collider steered to 750, in
		// gear 1, whatever the throttle.
		Assert.Equal(750, Colliders(v)[0].steerAngle);
		Assert.Equal(1, Gear(v));
	}

	[Fact]
	public void AnUnassignedWheelThrows()
	{
		Car(false, allWheels: false);
		// A missing wheel shows up as this exception in the host log.
		Assert.Contains(Host.log, l => l.StartsWith("Exception: wheel not connected to script!"));
	}
}
