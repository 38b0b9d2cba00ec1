// Plain stand-ins for two store assets the game uses, not rebuilt: the vehicle controller
// (RCCCarControllerV2: its tuning values and camera points; in a level it drives on the game's pedals,
// with no steering, and feeds the game's dashboard) and the bloom image effect
// (UnityStandardAssets.ImageEffects.BloomOptimized, a renderer effect). This file is built into the
// game's assembly, as the asset's scripts are, so that it sees the game's pedal and dashboard.
using System;
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public GameObject camRot, innerCamera;
	public float maxspeed, engineTorque, brake;
	public bool shownLocked;
	/// <summary> The scene's pedals and dashboard. </summary>
	public RCCUIController gasPedal, brakePedal;
	public RCCDashboardInputs dashboard;

	/// <summary> Shows the car as locked, in the garage. </summary>
	public void GarageKorpus() => shownLocked = true;

	/// <summary>
	/// Gas speeds the car up along its forward axis (engineTorque / 200 m/s², up to maxspeed km/h); brake
	/// slows it (brake / 1000 m/s²) and, held at a standstill, reverses it up to a fifth of maxspeed;
	/// with neither it rolls to a stop (2 m/s²). Its Rigidbody keeps the velocity, and the car moves by it.
	/// </summary>
	void Update()
	{
		var body = GetComponent<Rigidbody>();
		float dt = Time.deltaTime, top = maxspeed / 3.6f, speed = transform.InverseTransformDirection(body.velocity).z;
		float gas = gasPedal ? gasPedal.input : 0f, stop = brakePedal ? brakePedal.input : 0f;
		float wanted = gas > 0f ? Math.Min(speed + gas * engineTorque / 200f * dt, top)
			: stop > 0f && speed > 0f ? Math.Max(speed - stop * brake / 1000f * dt, 0f)
			: stop > 0f ? Math.Max(speed - stop * engineTorque / 200f * dt, -top / 5f)
			: speed - Math.Sign(speed) * Math.Min(Math.Abs(speed), 2f * dt);
		body.velocity = body.velocity + transform.rotation * Vector3.forward * (wanted - speed);
		transform.position = transform.position + body.velocity * dt;
		if (!dashboard)
			return;
		float band = maxspeed / 5f;
		dashboard.KMH = Math.Abs(wanted) * 3.6f;
		dashboard.Gear = wanted < 0f ? -1f : Math.Min((int)(dashboard.KMH / band), 4);
		dashboard.RPM = 800f + 6200f * Math.Min(dashboard.KMH / band - Math.Max(dashboard.Gear, 0f), 1f);
	}
}

namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : MonoBehaviour
	{
	}
}
