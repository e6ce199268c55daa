/*
 * A chase camera for a race vehicle, implementing IRGKCamera. Awake creates four helper transforms
 * plus a perspective transform; Start, if TargetVehicle is already set, chains them into a rig
 * where follower tracks the car, follower2 sets orbit yaw and pitch, follower3 sets the distance
 * behind, and follower4 tilts the final view. Update reads stick and button input and adjusts the
 * rig's angles, distance, field of view, look-back state and view position. FixedUpdate moves
 * follower with the car and eases the camera toward follower4, or, in the in-car view, parents the
 * camera to the vehicle. TargetVehicle has to be assigned before Start, and its parent must carry
 * GameCoreVehicleParent.
 */
using UnityEngine;
using RacingGameKit.Interfaces;

public class RandomationCameraIRGKCameraImpl : SingletonMonoBehaviour<RandomationCameraIRGKCameraImpl>, IRGKCamera  {
    private int _currentCount;
    private bool _isStartupAnimationEnabled;

    public int CurrentCount {
        set {
            _currentCount = value;
        }
    }

    public bool IsStartupAnimationEnabled {
        set {
            _isStartupAnimationEnabled = value;
        }
    }

    private System.Collections.Generic.List<Transform> _targetObjects;
    private Transform _targetVehicle;
	/// <summary>
	/// Units behind follower2 at which follower3 sits; Start copies it to initialDistance, and
	/// Update then overwrites it every frame.
	/// </summary>
	public float distance = 9;
	public float boostFOV = 80;
	/// <summary>
	/// Pitch of follower2 (angle) and follower4 (angle2); Start shifts both by the vehicle's
	/// camAngleChange in opposite directions.
	/// </summary>
	public float angle = 25;
	public float angle2 = -15;
	/// <summary>
	/// Alternate-mode stick ranges: modeAngle is the maximum orbit yaw in degrees, and modeAngle2
	/// scales the stick pitch applied to follower4.
	/// </summary>
	public float modeAngle = 135;
	public float modeAngle2 = 40;
	public float inCarAngle = 60;
	/// <summary>
	/// Switches between the default orbit mapping and the alternate one; the mode button only
	/// toggles it while pos is 0.
	/// </summary>
	public bool mode;
	/// <summary>
	/// When false, FixedUpdate additionally turns follower toward unlockedDirection; it is
	/// recomputed every FixedUpdate in the chase view.
	/// </summary>
	bool locked = true;
	float moveLerp = 1;
	float moveLerp2 = 1;
	bool lookForward = true;
	bool wantsLookForward = true;
	/// <summary>
	/// 0 is the chase view through the rig and 1 is the in-car view; the position button flips
	/// between the two.
	/// </summary>
	public int pos = 0;
	public LayerMask ignoredLayers;
	
	float delta;
	float fixedDelta;
	
	float initialDistance;
	float initialFOV;
	
	Transform follower;
	GameObject tempFollow;
	
	Transform follower2;
	GameObject tempFollow2;
	
	Transform follower3;
	GameObject tempFollow3;
	
	Transform follower4;
	GameObject tempFollow4;
	
	Transform perspective;
	GameObject tempPerspective;
	
	/// <summary>
	/// Blend rate for the unlocked rotation: reset to 0 whenever locked flips, then raised by
	/// delta*0.005 per Update up to 1; if delta were 1 it would take 200 frames to reach full
	/// speed.
	/// </summary>
	float lerpSpeed = 0;
	
	Vector3 upDirection = Vector3.up;
	/// <summary>
	/// upDirectionLerpless is the unsmoothed up used for the ground raycast, while upDirection is
	/// the smoothed up used for the camera's roll.
	/// </summary>
	Vector3 upDirectionLerpless = Vector3.up;
	/// <summary>
	/// Follows the vehicle's forward while locked and eases toward its velocity while unlocked,
	/// updated only above speed 5 (sqrMagnitude 25).
	/// </summary>
	Vector3 unlockedDirection = Vector3.up;
	float lockDirLerp = 0.1f;
	
	GameCoreVehicleParent targetScript;
	
	Vector2 camAxis;
	
	bool lookBackButton;
	bool lookBackButtonDown;
	
	void Awake() {
		initialFOV = GetComponent<Camera>().fieldOfView;
		
		tempFollow = new GameObject();
		follower = tempFollow.transform;
		
		tempFollow2 = new GameObject();
		follower2 = tempFollow2.transform;

		tempFollow3 = new GameObject();
		follower3 = tempFollow3.transform;
		
		tempFollow4 = new GameObject();
		follower4 = tempFollow4.transform;
		
		// Always-horizontal perspective thingy for the internal & POV camera.
		tempPerspective = new GameObject();
		perspective = tempPerspective.transform;
	}
	
	public Transform TargetVehicle {
        get {
            return _targetVehicle;
        }
        set {
            _targetVehicle = value;
        }
    }
	
	public System.Collections.Generic.List<Transform> TargetObjects {
        get {
            return _targetObjects;
        }
        set {
            _targetObjects = value;
        }
    }
	
	public void Start () {
		if (_targetVehicle) {
		    // The vehicle component is looked up on the target's parent, so the target transform
		    // is expected to be a child of the vehicle root.
		    targetScript = _targetVehicle.transform.parent.GetComponent<GameCoreVehicleParent>();
			
			angle += targetScript.camAngleChange;
			angle2 -= targetScript.camAngleChange;
				
			follower.localPosition = Vector3.zero;
			follower.localEulerAngles = Vector3.zero;
			
			follower2.parent = follower;
			follower2.localPosition = Vector3.zero;
			follower2.localEulerAngles = new Vector3(angle, 0, 0);

			follower3.parent = follower2;
			// follower3 sits distance units along follower2's local -z, so follower2's pitch and
			// yaw swing it up and around the car.
			follower3.localPosition = new Vector3(0, 0, -distance);
			initialDistance = distance;
			follower3.localEulerAngles = Vector3.zero;
			
			follower4.parent = follower3;
			follower4.localPosition = Vector3.zero;
			follower4.localEulerAngles = new Vector3(angle2, 0, 0);
			
			// Track the vehicle's up direction
			upDirection = _targetVehicle.up;
			upDirectionLerpless = upDirection;
			
			// Track the vehicle's forward direction for when the camera's at the opposite side of the track
			unlockedDirection = _targetVehicle.forward;
		}
	}
	
	void Update () {
		delta = GameCoreControl.delta;
		
		// The stick vector is normalized, then scaled by its length clamped to 1, so diagonals
		// stay within length 1: input (1,1) has length 1.41 and becomes about (0.707, 0.707).
		camAxis = (new Vector2(Input.GetAxis(GameCoreControl.camAxisXStatic), Input.GetAxis(GameCoreControl.camAxisYStatic))).normalized * Mathf.Clamp01((new Vector2(Input.GetAxis(GameCoreControl.camAxisXStatic), Input.GetAxis(GameCoreControl.camAxisYStatic))).magnitude);
		
		lookBackButton = Input.GetButton(GameCoreControl.lookBackButtonStatic);
		lookBackButtonDown = Input.GetButtonDown(GameCoreControl.lookBackButtonStatic);
		
		
		if (_targetVehicle) {
			if (targetScript.hitSource) {
				// While the hit sound plays during a crash, distance eases toward one unit closer;
				// while it plays otherwise it returns toward initialDistance at full rate, and
				// once it stops it returns at a hundredth of that.
				distance = Mathf.Lerp(distance, (targetScript.hitSource.isPlaying && targetScript.crashing ? initialDistance - 1 : initialDistance), delta * (targetScript.hitSource.isPlaying ? 1f : 0.01f));
			}
			else {
				distance = initialDistance;
			}
			
			// follower3's z eases toward -distance at a tenth of the rate, smoothing the zoom.
			follower3.localPosition = new Vector3(0, 0, Mathf.Lerp(follower3.localPosition.z, -distance, delta * 0.1f));
		}

		lerpSpeed = Mathf.Min(1, lerpSpeed + delta * 0.005f);
		
		if (_targetVehicle) {
			if (Input.GetButtonDown(GameCoreControl.changeCamModeButtonStatic) && pos == 0) {
				mode = (mode ? false : true);
			}
			
			// Eases toward boostFOV while boosting and back to the field of view read in Awake
			// otherwise.
			GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, targetScript.boosting ? boostFOV : initialFOV, 0.003f * delta);
			
			if (pos == 0) {
				// Grows with camera distance at 0.2 per unit, clamped to 0.3..1: 2 units gives
				// 0.4, and 5 or more gives 1.
				targetScript.volumeFactor = Mathf.Min(1, Mathf.Max(0.3f, Vector3.Distance(transform.position, _targetVehicle.position) * 0.2f));
				
				if (!mode) {
					Vector3 euler = follower2.localEulerAngles;
					// Stick x yaws up to 90 degrees, narrowed by up to half as |y| grows; with y
					// below zero the yaw is mirrored around 180 to face back. Example: x=1, y=0
					// gives 90; x=0.5, y=-1 gives 180 - 0.5*45 = 157.5.
					euler.y = (camAxis.y < 0 ? 180f - camAxis.x * (90f - 90f * Mathf.Abs(camAxis.y) * 0.5f) : camAxis.x * (90f - 90f * Mathf.Abs(camAxis.y) * 0.5f));
					euler.x = angle;
					follower2.localEulerAngles = euler;
					
					Vector3 euler2 = follower4.localEulerAngles;
					euler2.x = angle2;
					follower4.localEulerAngles = euler2;
				}
				else {
					Vector3 euler = follower2.localEulerAngles;
					// Yaw is x*modeAngle, turned 180 when looking back; stick y raises follower2
					// by up to 10 degrees and lowers follower4 by up to modeAngle2.
					euler.y = camAxis.x * modeAngle - ((!lookForward || lookBackButton) ? 180 : 0);
					euler.x = angle + camAxis.y * 10f;
					follower2.localEulerAngles = euler;
					
					Vector3 euler2 = follower4.localEulerAngles;
					euler2.x = angle2 - camAxis.y * modeAngle2;
					follower4.localEulerAngles = euler2;
				}
			}
			else {
				targetScript.volumeFactor = 0.35f;
			}
			
			// Look-back applies when the button is held in the chase view, pressed in the in-car
			// view, when already looking back with stick x centred, or when the stick is pulled
			// down in the default chase mode.
			if (lookBackButton && pos == 0 || lookBackButtonDown && pos > 0 || (!lookForward && camAxis.x == 0 || camAxis.y < 0 && Mathf.Abs(camAxis.x) < 1 && !mode && pos == 0)) {
				// Lookback
				if (targetScript.forwardSpeed < -1) {
					wantsLookForward = false;
				}
				
				if (Mathf.Abs(camAxis.x) == 0 || mode) {
				Vector3 euler = follower2.localEulerAngles;
				euler.y = 180f + (mode ? camAxis.x * modeAngle : 0f);
				follower2.localEulerAngles = euler;
				}
			}
			
			// Driving forward faster than 1, pushing the stick up in the default chase mode, or
			// pressing look-back again in the in-car view while looking back restores forward.
			if (targetScript.forwardSpeed > 1 || camAxis.y > 0 && !mode && pos == 0 || pos > 0 && lookBackButtonDown && !lookForward) {
				// Look forward
				wantsLookForward = true;
			}
			
			// In the chase view a wanted look-back takes effect only while locked; unlocked always
			// forces forward.
			if (locked || pos > 0) {
				lookForward = wantsLookForward;
			}
			else {
				lookForward = true;
			}
		
		    if (Input.GetButtonDown(GameCoreControl.changeCamPosButtonStatic)) {
				pos = pos == 0 ? 1 : 0;
				
				// Uses a nearer clip plane in the in-car view, where the camera sits closer to
				// geometry.
				GetComponent<Camera>().nearClipPlane = (pos > 0 ? 0.01f : 0.03f);
			}
		}
	}
	
	void FixedUpdate () {
		fixedDelta = GameCoreControl.fixedDelta;
		
		if (_targetVehicle) {
			
			perspective.position = _targetVehicle.position;
			// Follows the vehicle's position and slowly turns to norm's forward with the vehicle's
			// up; it becomes the in-car parent for vehicles with at most one wheel.
			perspective.rotation = Quaternion.Lerp(perspective.rotation, Quaternion.LookRotation(targetScript.norm.transform.forward, _targetVehicle.up), 0.1f * fixedDelta);
			
			if (pos == 0) {
				follower.gameObject.SetActive(true);
				follower2.gameObject.SetActive(true);
				follower3.gameObject.SetActive(true);
				follower4.gameObject.SetActive(true);
				
				transform.parent = null;
				
			// Locked when grounded, when looking back while not in water or crashing, when
			// airborne but stable (spin sqrMagnitude under 1, upright dot over 0.8, vertical speed
			// under 30), or when the stick moves while the car is not spinning.
			if (targetScript.oneGrounded || (!lookForward && !targetScript.inWater && !targetScript.crashing) || ((!targetScript.oneGrounded && _targetVehicle.parent.rigidbody.angularVelocity.sqrMagnitude < 1 && Vector3.Dot(Vector3.up, _targetVehicle.up) > 0.8f && Mathf.Abs(_targetVehicle.parent.rigidbody.velocity.y) < 30f && !targetScript.inWater && !targetScript.crashing) || ((camAxis.x != 0 || camAxis.y != 0) && !targetScript.crashing && _targetVehicle.parent.rigidbody.angularVelocity.sqrMagnitude < 1))) {
					if (!locked) {
						lerpSpeed = 0;
					}
					
					locked = true;
				}
				else {
					if (locked) {
						lerpSpeed = 0;
					}
					
					locked = false;
				}
				
				// Drops position and rotation follow to 0.2 when locked in the air with no stick
				// input, no look-back and the camera roughly aligned with the car (dot over 0.7).
				moveLerp2 = locked && !targetScript.oneGrounded && camAxis.x == 0 && camAxis.y == 0 && !lookBackButton && Vector3.Dot(_targetVehicle.forward, transform.forward) > 0.7f ? 0.2f : 1;
				
				// Without camera roll, or while crashing on a vehicle whose rollCrash is off, up
				// is world up and follower only yaws; otherwise both follow the surface normals.
				if (targetScript.camRoll == false || targetScript.rollCrash == false && targetScript.crashing) {
					upDirection = Vector3.Lerp(upDirection, Vector3.up, 0.01f * fixedDelta);
					
					upDirectionLerpless = Vector3.up;
					
					follower.rotation = Quaternion.Lerp(follower.rotation, Quaternion.AngleAxis(_targetVehicle.eulerAngles.y, Vector3.up), fixedDelta * 0.1f);
					
					follower.position = _targetVehicle.TransformPoint(_targetVehicle.parent.rigidbody.centerOfMass);
				}
				else {
					upDirection = Vector3.Lerp(upDirection, targetScript.normalAverage, 0.01f * fixedDelta);
					
					upDirectionLerpless = targetScript.normalAverage;
					
					follower.rotation = Quaternion.Lerp(follower.rotation, targetScript.norm.transform.rotation, fixedDelta * 0.1f);
					follower.position = _targetVehicle.TransformPoint(_targetVehicle.parent.rigidbody.centerOfMass);
				}
				
				// Turns at 0.1 unless the velocity is mostly vertical and still roughly along
				// unlockedDirection, in which case it turns at 0.01.
				lockDirLerp = Mathf.Abs(Vector3.Dot(_targetVehicle.parent.rigidbody.velocity.normalized, Vector3.up)) < 0.7f || Vector3.Dot(unlockedDirection, _targetVehicle.parent.rigidbody.velocity.normalized) < 0.2f ? 0.1f : 0.01f;
				
				if (_targetVehicle.parent.rigidbody.velocity.sqrMagnitude > 25) {
					if (locked) {
						unlockedDirection = _targetVehicle.forward;
					}
					else {
						unlockedDirection = Vector3.Lerp(unlockedDirection, _targetVehicle.parent.rigidbody.velocity.normalized, lockDirLerp * fixedDelta);
					}
				}
				
				if (!locked) {
					follower.rotation = Quaternion.Lerp(follower.rotation, Quaternion.LookRotation(unlockedDirection, upDirection), lerpSpeed * fixedDelta);
				}
				
				// Ranges 1..10: a stick x of 0.1 or less gives 1, 0.5 gives 5, and full gives 10.
				moveLerp = Mathf.Clamp(Mathf.Abs(camAxis.x) * 10f, 1f, 10f);
				
				if (targetScript.oneGrounded) {
					Vector3 euler = follower2.localEulerAngles;
					// While grounded, adds a small sine shake on pitch at 40 rad/s, at most 0.05
					// degrees, reached at forward speed 80 or more.
					euler.x += Mathf.Sin(Time.time * 40) * 0.05f * Mathf.Min(1, Mathf.Abs(targetScript.forwardSpeed / 80f));
					
					follower2.localEulerAngles = euler;
				}
				
				RaycastHit hit;
				// Ground distance below the camera, falling back to 3 when unlocked, when nothing
				// is hit, or when the hit object is in ignoredLayers or tagged Spikes.
				float dToGround = (Physics.Raycast(transform.position, -upDirectionLerpless, out hit, 500, ignoredLayers.value) && locked ? (!MiscHelper.IsInLayerMask(hit.transform.gameObject, ignoredLayers.value) && hit.collider.tag != "Spikes" ? hit.distance : 3f) : 3f);
				
				// The camera is pushed along normalAverage by 3 - dToGround clamped to 0..3 (a
				// distance of 1 pushes 2 units), then each local axis eases toward follower4's
				// origin at velMag-scaled rates clamped to 0.1..1; x uses a tenth of y's rate, and
				// z ignores moveLerp2.
				transform.position = follower4.TransformPoint(new Vector3(Mathf.Lerp(follower4.InverseTransformPoint(transform.position + targetScript.normalAverage * Mathf.Max(0, Mathf.Min(3, 3 - dToGround))).x, follower4.localPosition.x, Mathf.Max(0.1f, Mathf.Min(1f, 0.001f * moveLerp * moveLerp2 * targetScript.velMag * fixedDelta))), Mathf.Lerp(follower4.InverseTransformPoint(transform.position + targetScript.normalAverage * Mathf.Max(0, Mathf.Min(3, 3 - dToGround))).y, follower4.localPosition.y, Mathf.Max(0.1f, Mathf.Min(1f, 0.01f * moveLerp * moveLerp2 * targetScript.velMag * fixedDelta))), Mathf.Lerp(follower4.InverseTransformPoint(transform.position + targetScript.normalAverage * Mathf.Max(0, Mathf.Min(3, 3 - dToGround))).z, follower4.localPosition.z, Mathf.Max(0.1f, Mathf.Min(1f, 0.01f * moveLerp * targetScript.velMag * fixedDelta)))));
				
				// Looks along follower4.forward, bent toward the vehicle by half the same ground
				// push (not at all in alternate mode with stick y), using the smoothed up.
				transform.localRotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(follower4.forward + (_targetVehicle.position - transform.position) * Mathf.Max(0, Mathf.Min(3, 3 - dToGround)) * (mode && camAxis.y != 0 ? 0f : 0.5f), upDirection), moveLerp2 * Mathf.Max(0.1f, Mathf.Min(1f, 0.001f * targetScript.velMag * fixedDelta)));
			}
			else {
				follower.gameObject.SetActive(false);
				follower2.gameObject.SetActive(false);
				follower3.gameObject.SetActive(false);
				follower4.gameObject.SetActive(false);
				
				// The in-car camera is parented to the vehicle when it has more than one wheel,
				// otherwise to perspective.
				transform.parent = targetScript.wheels.Length > 1 ? _targetVehicle : perspective;
				if (pos == 1) {
					// Only pos 1 sets a position, from camBack or camForward; any other non-zero
					// pos keeps the current local position.
					transform.localPosition = (!lookForward || lookBackButton ? targetScript.camBack : targetScript.camForward);
				}
				
				// The rate is divided by timeScale (floored at 0.0001) and multiplied by its
				// ceiling, so timeScale 0.5 doubles it and timeScale 0 makes it zero.
				transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(new Vector3(camAxis.y * -inCarAngle, camAxis.x * inCarAngle + ((!lookForward || lookBackButton) ? 180 : 0), 0)), 0.1f * fixedDelta / Mathf.Max(0.0001f, Time.timeScale) * Mathf.Ceil(Time.timeScale));
			}
		}
	}
	
	void OnTriggerStay (Collider trig) {
	}
}
