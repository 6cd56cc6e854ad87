/*
 * Turns an on-screen steering wheel widget as it is dragged and feeds its angle, scaled to the
 * range -1 to 1, to VehicleController.updateSteerWheel. OnPress records the touch angle, and
 * OnDrag adds each change in angle to wheelAngle, clamped to ±wheelAngleMax, and rotates the
 * widget. Once released, Update turns it back toward zero at speedRotateBack degrees per second
 * until it settles and sets isReset.
 */
using UnityEngine;

public class rotateSteer : MonoBehaviour {

	public Camera camera;
	public float wheelAngleMax = 500f;
	public float speedRotateBack = 1000f;
	public VehicleController vhCont;
	public float wheelAngleScaledToOne;
	private Vector3 wheelCenter;
	private float wheelAngle;
	private float wheelOldAngle;
	
	private bool isReset = false;
	
	private bool isPressed = false;

	void Start () {
		// The wheel's screen-space center is taken once here, and every later angle is measured
		// from it.
		wheelCenter = camera.WorldToScreenPoint( gameObject.transform.position);
		
	}

	/// <summary>
	/// Recenters only while the wheel is neither held nor already settled.
	/// </summary>
	void Update () {
		if (!isPressed && !isReset) {
			resetWheel();
		}
	}

	/// <summary>
	/// Stores the press state and the touch's angle from straight up, so the first drag measures
	/// change from here. Clearing isReset lets Update recenter after release.
	/// </summary>
	void OnPress(bool isPressed) {
		this.isPressed = isPressed;
		Debug.Log(wheelCenter + "**********" + UICamera.lastTouchPosition);
		wheelOldAngle = Vector2.Angle( Vector2.up , new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x,UICamera.lastTouchPosition.y - wheelCenter.y,0));
		isReset = false;
	}
	
	void OnDrag(Vector2 delta){
		if (isPressed){
			doSteeringCalculations();
			doSteeringWidgetRotation();
			vhCont.updateSteerWheel(wheelAngleScaledToOne);
		}
	}

	/// <summary>
	/// Vector2.Angle gives only 0 to 180 degrees from straight up, so the side of the center the
	/// touch is on picks the sign: on the right, a growing angle means clockwise, which lowers
	/// wheelAngle. Touches within 5 pixels of the center are ignored.
	/// </summary>
	private void doSteeringCalculations(){
		float wheelNewAngle = Vector2.Angle( Vector2.up , new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x,UICamera.lastTouchPosition.y - wheelCenter.y,0));
		
		// To avoid little movements
		if (Vector2.Distance(new Vector2(UICamera.lastTouchPosition.x,UICamera.lastTouchPosition.y), 
		                     new Vector2(wheelCenter.x,wheelCenter.y) ) > 5 ){
			if (UICamera.lastTouchPosition.x > wheelCenter.x) {
				wheelAngle = wheelAngle - ( wheelNewAngle - wheelOldAngle);
			}
			else {
				wheelAngle = wheelAngle + ( wheelNewAngle - wheelOldAngle );
			}
		}
		
		// Clamp Wheel Angle
		if (wheelAngle > wheelAngleMax){
			wheelAngle = wheelAngleMax;
		} else if (wheelAngle < -wheelAngleMax){
			wheelAngle = -wheelAngleMax;
		}
		wheelOldAngle = wheelNewAngle;
		log("Wheel Angle: " + wheelAngle);
	}
	
	private void doSteeringWidgetRotation(){
		transform.rotation = Quaternion.Euler(new Vector3(0,0,wheelAngle));
		if (wheelAngle != 0) {
			// With wheelAngleMax at 500, a wheelAngle of -250 gives 0.5 and the full +500 gives
			// -1.
			wheelAngleScaledToOne = -wheelAngle / wheelAngleMax;
		}
		else {
			wheelAngleScaledToOne = 0;
		}
		log("Wheel Angle Scale To One: " + wheelAngleScaledToOne);
	}
	
	/// <summary>
	/// Steps back speedRotateBack*Time.deltaTime degrees per frame, about 16.7 at 1000 degrees per
	/// second and 60 frames per second, so a full 500 settles in about half a second. The scaled
	/// value is computed before the step, so the value sent trails by one step. On overshoot it
	/// snaps to 0, and the next frame's else branch sends 0 and sets isReset.
	/// </summary>
	private void resetWheel(){
		if (!Mathf.Approximately(0,wheelAngle)){
			log("Resetting wheel angle: " + wheelAngle);
			doSteeringWidgetRotation();
			float deltaAngle = speedRotateBack * Time.deltaTime;
			
			if(Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle)){
				wheelAngle = 0;
				return;
			} else {
				if(wheelAngle>0) {
					wheelAngle = wheelAngle - deltaAngle;
				} else {
					wheelAngle = wheelAngle + deltaAngle;
				}
			}
			vhCont.updateSteerWheel(wheelAngleScaledToOne);
		} else {
			wheelAngle = 0;
			wheelAngleScaledToOne = 0;
			doSteeringWidgetRotation();
			vhCont.updateSteerWheel(wheelAngleScaledToOne);

			isReset = true;
		}
	}
	
	// Public
	public void reset(){
		// With isReset false, the next Update runs resetWheel's else branch, which redraws the
		// widget at 0 and sends 0 to the vehicle.
		wheelAngleScaledToOne = 0;
		wheelAngle = 0;
		wheelOldAngle = 0;
		
		isReset = false;
		isPressed = false;
	}

	/// <summary>
	/// The body is empty, so every log call in this class does nothing.
	/// </summary>
	private void log(string info){
	}
}
