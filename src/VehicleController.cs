using UnityEngine;

/// <summary>
/// Drives the vehicle's wheel colliders from the controls: throttle, brake and steering wheel.
/// </summary>
public class VehicleController : MonoBehaviour {
	// The front pair comes first; only those two steer.
	public WheelCollider[] wheels;
	public float maxMotorTorque = 300f;
	public float maxBrakeTorque = 1000f;
	public float maxSteerAngle = 35f;

	// Throttle from 0 to 1, in the gear's direction.
	public void updateVert(float vert){
		foreach (WheelCollider wheel in wheels) {
			wheel.motorTorque = vert * maxMotorTorque * GameConstant.moveDic;
		}
	}

	public void updateBrake(float brake){
		foreach (WheelCollider wheel in wheels) {
			wheel.brakeTorque = brake * maxBrakeTorque;
		}
	}

	// Steering from -1 to 1, as the steering wheel hands it on.
	public void updateSteerWheel(float steer){
		for (int i = 0; i < 2; i++) {
			wheels[i].steerAngle = steer * maxSteerAngle;
		}
	}
}
