// Stand-in for the vehicle physics kit (GameCore), not the kit itself: the values its behaviours
// hold for the game's scripts. Physics is not simulated; the host sets these.
using UnityEngine;

public class GameCoreVehicleParent : MonoBehaviour
{
    public float boost;
    public bool autoShift;
    public float camAngleChange;
    public AudioSource hitSource;
    public bool crashing;
    public bool boosting;
    public bool oneGrounded;
    public bool inWater;
    public bool camRoll;
    public bool rollCrash;
    public float volumeFactor;
    public float forwardSpeed;
    public float velMag;
    public Transform norm;
    public Vector3 normalAverage;
    public Vector3 camBack;
    public Vector3 camForward;
    public Transform[] wheels = new Transform[0];
}

public class GameCoreCarWheelColScript : MonoBehaviour
{
    public float grip;
    public float wideFric;
    public float camber;
    public bool ebrake;
}

public class GameCoreCarWheelScript : MonoBehaviour
{
    public Vector3 sparkPos;
    public Quaternion sparkRot;
}

/// <summary>
/// The kit's settings: one step at the normal rate, and the input names it reads.
/// </summary>
public class GameCoreControl
{
    public static float delta = 1;
    public static float fixedDelta = 1;
    public static float tireMarkTime = 100;
    public static string camAxisXStatic = "Camera X";
    public static string camAxisYStatic = "Camera Y";
    public static string lookBackButtonStatic = "Look Back";
    public static string changeCamModeButtonStatic = "Change Camera Mode";
    public static string changeCamPosButtonStatic = "Change Camera Position";
}
