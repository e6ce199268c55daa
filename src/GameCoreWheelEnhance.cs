    /*
     * Gives each wheel's capsule collider its own physics material, and every physics step turns
     * the capsule to the parent wheel's steer angle and camber and sets its friction from the
     * brake inputs. Awake builds the material with a sideways friction of grip times wideFric
     * times 0.5, read from the parent's GameCoreCarWheelColScript. Start recomputes that friction
     * and caches the parent components and the car's GameCoreVehicleParent, so car must be set
     * before Start runs.
     */
    using UnityEngine;

public class GameCoreWheelEnhance : MonoBehaviour {



    [System.NonSerialized]
    public Transform car;	
    [System.NonSerialized]
    public PhysicMaterial mat;
    [System.NonSerialized]
    public float poppedRadius = 0;
    [System.NonSerialized]
    public float poppedHeight = 0;
    private WheelCollider wheelColliderCache;
    private GameCoreCarWheelColScript wheelColScriptCache;
    private GameCoreVehicleParent vehicleParentCache;

    void Awake(){
        mat = new PhysicMaterial();
        // Setting frictionDirection2 makes the material anisotropic: the values ending in 2 act
        // along the local x axis, so sideways grip can differ from the forward friction set in
        // FixedUpdate.
        mat.frictionDirection2 = Vector3.right;
        mat.dynamicFriction2 = transform.parent.GetComponent<GameCoreCarWheelColScript>().grip * transform.parent.GetComponent<GameCoreCarWheelColScript>().wideFric * 0.5f;
        mat.staticFriction2 = transform.parent.GetComponent<GameCoreCarWheelColScript>().grip * transform.parent.GetComponent<GameCoreCarWheelColScript>().wideFric * 0.5f;
        mat.bounciness = 0.5f;
        mat.bounceCombine = PhysicMaterialCombine.Average;
        GetComponent<CapsuleCollider>().material = mat;
    }

    public void Start(){
        mat.dynamicFriction2 = transform.parent.GetComponent<GameCoreCarWheelColScript>().grip * transform.parent.GetComponent<GameCoreCarWheelColScript>().wideFric * 0.5f;
        mat.staticFriction2 = transform.parent.GetComponent<GameCoreCarWheelColScript>().grip * transform.parent.GetComponent<GameCoreCarWheelColScript>().wideFric * 0.5f;
        // FixedUpdate reads these caches, so the parent must carry both a WheelCollider and a
        // GameCoreCarWheelColScript.
        wheelColliderCache = transform.parent.GetComponent<WheelCollider>();
        wheelColScriptCache = transform.parent.GetComponent<GameCoreCarWheelColScript>();
        vehicleParentCache = car.GetComponent<GameCoreVehicleParent>();
    }
    
    void FixedUpdate () {
        // Visual.
        Vector3 angle = transform.localEulerAngles;
        angle.y = wheelColliderCache.steerAngle;
        angle.z = wheelColScriptCache.camber;
        transform.localEulerAngles = angle;

        // Material stuff.
        if (wheelColScriptCache.ebrake && Input.GetButton("EBrake")) {
            mat.dynamicFriction = wheelColScriptCache.grip * wheelColScriptCache.wideFric * 0.5f;
            mat.staticFriction = wheelColScriptCache.grip * wheelColScriptCache.wideFric * 0.5f;
            mat.frictionCombine = PhysicMaterialCombine.Average;
        }
        else if (!vehicleParentCache.autoShift && Input.GetAxis("Brake") > 0) {
            // With manual shifting the Brake axis scales friction linearly: grip 1.2, wideFric 1
            // and Brake 0.5 give 1.2 × 1 × 0.3 × 0.5 = 0.18.
            mat.dynamicFriction = wheelColScriptCache.grip * wheelColScriptCache.wideFric * 0.3f * Input.GetAxis("Brake");
            mat.staticFriction = wheelColScriptCache.grip * wheelColScriptCache.wideFric * 0.3f * Input.GetAxis("Brake");
            mat.frictionCombine = PhysicMaterialCombine.Average;
        }
        else {
            mat.dynamicFriction = 0;
            mat.staticFriction = 0;
            // Zero friction with Minimum combine keeps the capsule from adding forward friction
            // against any surface.
            mat.frictionCombine = PhysicMaterialCombine.Minimum;
        }
    }
}
