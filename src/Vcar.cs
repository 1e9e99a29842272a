/*
 * Drives a four-wheeled rigidbody car. Start builds one WheelCollider per wheel transform and sets
 * its suspension and friction. Update handles manual shifts. FixedUpdate reads input, runs the
 * automatic gearbox, sets torque, brakes and steering, and moves the visible wheel meshes. Engine
 * RPM is a smoothed value taken from the driven wheels' rpm times the current gear ratio; it
 * decides automatic shifts, selects an efficiency entry that scales torque, and sets the engine
 * sound's pitch. ShiftUp and ShiftDown share one time gate, so no shift can happen before the
 * delay set by the last one runs out.
 */
using UnityEngine;

public class Vcar : MonoBehaviour
{
	// Parameters
	public GameObject checkForActive;
	/// <summary>
	/// When true, player input is ignored and the car is held on the hand brake with a fixed
	/// steering value.
	/// </summary>
	public bool menu;
	public float suspensionDistance = 0.2f;
	public float springs = 1000;
	public float dampers = 2;
	public float wheelRadius = 0.25f;
	public float torque = 100;
	public float brakeTorque = 2000;
	public float wheelWeight = 3;
	public Vector3 shiftCentre = new Vector3(0,-0.25f,0); // Adjust center mass vertically.

	// Maximum steering angle of the front wheels
	public float maxSteerAngle = 30;

	// A simple automatic gearbox
	public float shiftDownRPM = 1500;
	public float shiftUpRPM = 2500;

	// Car's engine idle
	public float idleRPM = 500;

	// Wheel transforms
	public Transform wheelFR;
	public Transform wheelFL;
	public Transform wheelBR;
	public Transform wheelBL;

	public float fwdStiffness = 0.1f;
	public float swyStiffness = 0.1f;

	/// <summary>
	/// Gear ratios indexed by currentGear: index 0 is reverse with a negative ratio and index 1 is
	/// first gear. The ratio scales both the wheel rpm used for motorRPM and the torque sent to the
	/// wheels.
	/// </summary>
	public float[] gears = new float[] { -10f, 9f, 6f, 4.5f, 3f, 2.5f };
	public bool automatic = true;
	public float killEngineSoundTimeout = 3.0f;

	private AudioSource audioSource;
	private WheelData[] wheels;
	private float shiftDelay = 0.0f;
	private float wantedRPM = 0.0f;
	private float motorRPM = 0.0f;
	private float killEngine = 0;

	public JWheelDrive wheelDrive;

	// Engine efficiency table
	private float[] efficiencyTable = { 0.6f,0.65f,0.7f,0.75f,0.8f,0.85f,0.9f,1.0f,1.0f,0.95f,0.8f,0.7f,0.6f,0.5f,0.45f,0.4f,0.36f,0.33f,0.3f,0.2f, 0.1f, 0.05f };
	/// <summary>
	/// Each efficiency entry covers 250 RPM of engine speed.
	/// </summary>
	private float efficiencyTableStep = 250;
	private int currentGear = 1;

	/// <summary>
	/// Per-wheel state that pairs the visible wheel transform with its generated collider. rotation
	/// holds the spin angle in degrees, and startPos is the collider's local rest position, used
	/// when the wheel hangs in the air.
	/// </summary>
	private class WheelData
	{
		public Transform transform;
		public GameObject go;
		public WheelCollider col;
		public Vector3 startPos;
		public float rotation;
		public float maxSteer;
		public bool motor;
	}

	/// <summary>
	/// Puts the WheelCollider on a new child object at the wheel's world position, so the visible
	/// wheel mesh carries no collider of its own. An unassigned wheel throws, which stops Start.
	/// </summary>
	WheelData SetWheelParams(Transform wheel, float maxSteer, bool motor)
	{
		if (wheel == null) throw new System.Exception("wheel not connected to script!");
		WheelData result = new WheelData();

		GameObject go = new GameObject("WheelCollider");
		go.transform.parent = transform;
		go.transform.position = wheel.position;

		WheelCollider col = (WheelCollider)go.AddComponent(typeof(WheelCollider));
		col.motorTorque = 0;

		result.transform = wheel;
		result.go = go;
		result.col = col;
		result.startPos = go.transform.localPosition;
		result.maxSteer = maxSteer;
		result.motor = motor;

		return(result);
	}

	// Adjust WheelCollider values, find sound source

	void Start ()
	{
		wheels = new WheelData[4];

		// JWheelDrive.All sets both flags, so all four wheels get torque.
		bool forwardMotor = wheelDrive == JWheelDrive.Front || wheelDrive == JWheelDrive.All;
		bool backwardMotor = wheelDrive == JWheelDrive.Back || wheelDrive == JWheelDrive.All;

		// Gather WheelData classes
		wheels[0] = SetWheelParams(wheelFR, maxSteerAngle, forwardMotor);
		wheels[1] = SetWheelParams(wheelFL, maxSteerAngle, forwardMotor);
		// Rear wheels get a steer limit of zero, so their steer angle stays 0 whatever the input.
		wheels[2] = SetWheelParams(wheelBR, 0, backwardMotor);
		wheels[3] = SetWheelParams(wheelBL, 0, backwardMotor);

		// Set each wheel's Collider attributes
		foreach (WheelData data in wheels)
		{
			WheelCollider wheelCol = data.col;
			wheelCol.suspensionDistance = suspensionDistance;
			// JointSpring and WheelFrictionCurve are structs, so each one is copied out, edited
			// and assigned back; a field set on the returned copy alone would not reach the
			// collider.
			JointSpring spring = wheelCol.suspensionSpring;
			spring.spring = springs;
			spring.damper = dampers;
			wheelCol.suspensionSpring = spring;
			wheelCol.radius = wheelRadius;
			wheelCol.mass = wheelWeight;

			WheelFrictionCurve forwardCurve = wheelCol.forwardFriction;
			forwardCurve.asymptoteValue = 5000.0f;
			forwardCurve.extremumSlip = 2;
			forwardCurve.asymptoteSlip = 20.0f;
			forwardCurve.stiffness = fwdStiffness;
			wheelCol.forwardFriction = forwardCurve;

			// The sideways curve reuses the same local variable; its extremumSlip keeps the
			// collider's existing value.
			forwardCurve = wheelCol.sidewaysFriction;
			forwardCurve.asymptoteValue = 7500.0f;
			forwardCurve.asymptoteSlip = 2.0f;
			forwardCurve.stiffness = swyStiffness;
			wheelCol.sidewaysFriction = forwardCurve;
		}
		
		// Adjust center of mass vertically, to help prevent the car from rolling
		rigidbody.centerOfMass += shiftCentre;
				
		audioSource = (AudioSource)GetComponent(typeof(AudioSource)); // as specific object type
		if (audioSource == null) Debug.Log("No audio source, add one to the car with looping engine noise (but can be turned off");
	}

	// Moved input and gear shifting code to Update so it's more responsive

	void	Update()
	{
		// Manual gear shifting

		if (Input.GetKeyDown("page up"))
		{
			// Manual shifts pass through the same time gate as automatic ones, so key presses
			// during the delay are ignored.
			ShiftUp();
		}

		if (Input.GetKeyDown("page down"))
		{
			ShiftDown();
		}
	}

	public void ShiftUp()
	{
		// shiftDelay is stored on this same level-load clock.
		float time = Time.timeSinceLevelLoad;

		// Not enough wait time between shifts
		if (time < shiftDelay)
		{
			return;
		}

		// Shift if not at end
		if (currentGear < gears.Length-1)
		{
			currentGear++;
			// An upshift blocks further shifts for one second, but a downshift blocks them for
			// only 0.1 s, so the car can drop several gears quickly.
			shiftDelay = time+1;
		}
	}

	public void ShiftDown()
	{
		float time = Time.timeSinceLevelLoad;

		// Not enough wait time between shifts
		if (time < shiftDelay)
		{
			return;
		}
		
		// Shift if not at end
		if (currentGear > 0)
		{
			currentGear--;
			shiftDelay = time+0.1f;
		}
	}

	// FixedUpdate is called once per fixed time-step

	void FixedUpdate ()
	{
		float delta = Time.fixedDeltaTime;

		// So we can control when car is active or not
		float steering = 0;
		float accel = 0;
		bool handBrake = false;
		// When checkForActive is set and inactive, the car gets no input and coasts.
		if (checkForActive == null || checkForActive.active)
		{
		// Gather user input for this physics frame
			if(!menu){
		steering = Input.GetAxis("Horizontal");
		accel = Input.GetAxis("Vertical");
		handBrake = Input.GetButton("Jump");
			}
		}
		if(menu){
			handBrake = true;
			steering = 25;
		}


		// Oh, if you'd like to shift gears, do it from Update please.

		// Automatically switch between first gear and reverse
		if (automatic)
		{
			// Only one branch runs per physics step. Example: in first gear with accel -1,
			// ShiftDown selects reverse, and the flip below then turns accel into +1 in this same
			// step.
			if (currentGear == 1 && accel < 0)
			{
				// Pulling back in first gear, shift into reverse
				ShiftDown();
			}
			else if (currentGear == 0 && accel > 0)
			{
				// Pushing forward in reverse, shift into first gear
				ShiftUp();
			}
			else if (automatic && motorRPM > shiftUpRPM && accel > 0)
			{
				// Car is going too fast for this gear, go up
				ShiftUp();
			}
			else if (automatic && motorRPM < shiftDownRPM && currentGear > 1)
			{
				// Car is going too slow for this gear, go down
				ShiftDown();
			}
		}
		
		// Reverse accel when in reverse gear
		if (automatic && currentGear == 0)
		{
			// In reverse, pulling back becomes positive throttle, which the negative ratio turns
			// into backward drive. Pushing forward becomes negative and brakes if the shift gate
			// kept the car in reverse.
			accel = -accel;
		}

		// Apply hand brakes if reversing direction on an automatic gearbox
		if (accel < 0)
		{
			// Any accel still negative here means braking: throttle is cut and the target RPM is
			// reset before smoothing.
			handBrake = true;
			accel = 0;
			wantedRPM = 0;
		}

		// Target RPM moves 10% per step toward 5500 × accel. At full throttle from zero it is 550
		// after one step and about 3582 after ten.
		wantedRPM = (5500.0f*accel)*0.1f + wantedRPM*0.9f;

		float rpm = 0.0f;
		int motorizedWheels = 0;
		foreach (WheelData data in wheels)
		{
			WheelCollider col = data.col;
			WheelHit hit;

			if (data.motor)
			{
				rpm += col.rpm;
				motorizedWheels++;
			}

			// Spin advances by rpm × 360 / 60 degrees per second and wraps at 360. The mesh turns
			// about local x by the negated angle and yaws by the collider's steer angle.
			data.rotation = Mathf.Repeat(data.rotation + delta * col.rpm * 360 / 60, 360);
			data.transform.localRotation = Quaternion.Euler(-data.rotation, col.steerAngle, 0);

			Vector3 pos = data.transform.localPosition;

			if (col.GetGroundHit(out hit))
			{
				// Find offset of collider from wheel object
				pos.y -= Vector3.Dot(data.transform.position - hit.point, transform.up) - col.radius;
			}
			else
			{
				// If wheel is not touching the ground, allow it to fall fully with "droop"
				pos.y = data.startPos.y - suspensionDistance;
			}

			// Point wheel downwards from base offset by the adjusted amount of other colliders
			data.transform.localPosition = pos;
		}
		// Calculate average of rpm from the motorized wheels
		if (motorizedWheels > 1)
		{
			// With one driven wheel the sum is already that wheel's rpm, and with none it stays 0.
			rpm = rpm/motorizedWheels;
		}

		// Engine RPM moves 5% per step toward |average wheel rpm × ratio| and is capped at 5500.
		// Example: wheels at 300 rpm in first gear (9) give a target of 2700.
		motorRPM = 0.95f*motorRPM + 0.05f*Mathf.Abs(rpm * gears[currentGear]);
		if (motorRPM > 5500.0f) motorRPM = 5500;

		// Truncating division picks the entry and the clamps keep it inside the table. 1800 RPM
		// reads entry 7 (1.0), and the 5500 cap gives 22, which is clamped to the last entry
		// (0.05).
		int index = (int)(motorRPM / efficiencyTableStep);
		if (index >= efficiencyTable.Length) index = efficiencyTable.Length-1;
		if (index < 0) index = 0;

		// The efficiency table is a normalized (0->1) value that gets multiplied by the torque.
		float newTorque = torque * gears[currentGear] * efficiencyTable[index];


		// Update wheel drive
		foreach (WheelData data in wheels)
		{

			WheelCollider col = data.col;

			// Blend motor torque smoothly towards the target
			if (data.motor)
			{
				// How fast are we going?
				if (Mathf.Abs(col.rpm) > Mathf.Abs(wantedRPM))
				{
					// A driven wheel already turning faster than the target RPM gets no drive at
					// all.
					col.motorTorque = 0;
				}
				else
				{
					float currentTorque = col.motorTorque;
					// Below the target, torque eases 10% per step toward newTorque, which is
					// negative in reverse because that ratio is negative.
					col.motorTorque = currentTorque*0.9f + newTorque*0.1f;
				}
			}

			// Set car to stop.
			col.brakeTorque = handBrake ? brakeTorque : 0;

			// And finally..
			col.steerAngle = steering * data.maxSteer;
		}

		// If there's an audio source attached, go ahead and sound off
		if (audioSource != null)
		{
			// Pitch is 1 at idleRPM and rises by 2.5 over the span from idle to shiftUpRPM,
			// clamped to 1–10. With the defaults, 2500 RPM gives 1 + 2000/2000 × 2.5 = 3.5.
			float pitch = Mathf.Clamp(1.0f + (motorRPM-idleRPM)/(shiftUpRPM - idleRPM)*2.5f, 1, 10);
			audioSource.pitch = pitch;

			// The looping sound starts once the engine passes 100 RPM, and stops once the engine
			// has stayed at or below it for killEngineSoundTimeout seconds.
			if (motorRPM > 100)
			{
				// *prrr*, *prrr*, *vroooooommmm*
				if (!audioSource.isPlaying) 
				{
					audioSource.Play();
				}

				killEngine = Time.time + killEngineSoundTimeout;
			}
			else if (audioSource.isPlaying && Time.time > killEngine)
			{
				audioSource.Stop();
			}
		}
	}
}
