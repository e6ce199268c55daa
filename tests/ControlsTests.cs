/*
 * Drives the race controls and track scripts frame by frame and checks their results: touch
 * steering, boost and brake, the chase camera, tire marks, sparks, wheel friction, the loft
 * scatter and placeholder replacement. The first three tests start from RaceLevel; the rest build
 * only the objects they need with Levels.Make, wake them with Levels.Activate and advance time
 * with Engine.Step.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The touch controls, the chase camera and the track effects.
/// </summary>
public class ControlsTests : World
{
    [Fact]
    public void TouchControlsSteerBoostAndBrake()
    {
        RaceLevel();
        GameInputTouchController steering = GameInputTouchController.Instance;
        GameCoreVehicleParent car = InGamePlayerSingleton.Instance.VehicleParent;
        GameInputTouchBoost boost = Levels.Find<GameInputTouchBoost>();
        GameInputTouchBrake brake = Levels.Find<GameInputTouchBrake>();

        Press(Levels.Find<GameInputTouchLeft>(), true);
        Press(Levels.Find<GameInputTouchRight>(), true);
        // Left reads -1 and Right +1 while held, and both return to 0 on release.
        Assert.Equal(new[] { -1f, 1f }, new[] { steering.Left, steering.Right });
        Press(Levels.Find<GameInputTouchLeft>(), false);
        Press(Levels.Find<GameInputTouchRight>(), false);
        Assert.Equal(new[] { 0f, 0f }, new[] { steering.Left, steering.Right });

        Press(boost, true);
        Assert.True(GameInputTouchBoost.Boost && GameInputTouchBoost.BoostDown);
        car.boost = 0.4f;
        Engine.Step();
        // BoostDown lasts only the frame of the press, while the boost fill shows the car's boost
        // amount.
        Assert.False(GameInputTouchBoost.BoostDown);
        Assert.Equal(0.4f, boost.BoostBackground.fillAmount);
        // A second press turns Boost off; after one more press, an empty car.boost leaves Boost
        // false a frame later.
        Press(boost, true);
        Assert.False(GameInputTouchBoost.Boost);
        Press(boost, true);
        car.boost = 0;
        Engine.Step();
        Assert.False(GameInputTouchBoost.Boost);

        // Held for 13 frames the press counts as braking, and releasing it clears both Brake and
        // Handbrake.
        Press(brake, true);
        Engine.Step(13);
        Assert.True(GameInputTouchBrake.Brake);
        Press(brake, false);
        Assert.False(GameInputTouchBrake.Brake || GameInputTouchBrake.Handbrake);

        // A 2-frame tap gives Handbrake instead of Brake, and the handbrake ends within 6 more
        // frames.
        Press(brake, true);
        Engine.Step(2);
        Press(brake, false);
        Assert.True(GameInputTouchBrake.Handbrake);
        Assert.False(GameInputTouchBrake.Brake);
        Engine.Step(6);
        Assert.False(GameInputTouchBrake.Handbrake);
    }

    [Fact]
    public void TheBrakeIsHeldUntilTheLastTouchLeaves()
    {
        RaceLevel();
        GameInputTouchBrake brake = Levels.Find<GameInputTouchBrake>();

        // With two touches and one release the brake still holds after 13 frames; only the last
        // release clears it, and without a handbrake.
        Press(brake, true);
        Press(brake, true);
        Press(brake, false);
        Engine.Step(13);
        Assert.True(GameInputTouchBrake.Brake);

        Press(brake, false);
        Assert.False(GameInputTouchBrake.Brake);
        Assert.False(GameInputTouchBrake.Handbrake);
    }

    [Fact]
    public void TheCameraFollowsTheCarSwitchesViewsWidensWhileBoostingAndStopsAtTheFinish()
    {
        GameUIMain ui = RaceLevel();
        Camera camera = Levels.Find<Camera>();
        GameCoreVehicleParent car = InGamePlayerSingleton.Instance.VehicleParent;
        car.camForward = new Vector3(0, 1, 0.5f);
        car.camBack = new Vector3(0, 1, -0.5f);

        // After 50 frames the camera sits behind the car (z below -1) and above it (y over 1).
        Engine.Step(50);
        Vector3 chase = camera.transform.position;
        Assert.True(chase.z < -1 && chase.y > 1, chase.ToString());

        car.boosting = true;
        Engine.Step(10);
        Assert.True(camera.fieldOfView > 60);

        // The change-view button moves the camera to camForward with a 0.01 near clip plane;
        // look-back then moves it to camBack.
        Input.SetButton(GameCoreControl.changeCamPosButtonStatic, true);
        Engine.Step(2);
        Assert.Equal(0.01f, camera.nearClipPlane);
        Assert.Equal(car.camForward, camera.transform.localPosition);
        Input.SetButton(GameCoreControl.lookBackButtonStatic, true);
        Engine.Step(2);
        Assert.Equal(car.camBack, camera.transform.localPosition);

        // After the race finishes, releasing look-back leaves the camera at camBack, so views stop
        // switching at the finish.
        ui.RaceManager.RegisteredRacers[0].RacerStanding = 2;
        ui.RaceFinished("SPRINT");
        Input.SetButton(GameCoreControl.lookBackButtonStatic, false);
        Engine.Step(2);
        Assert.Equal(car.camBack, camera.transform.localPosition);
    }

    [Fact]
    public void ATireMarkStaysUntilDoneThenFadesAndGoes()
    {
        TireMarkScript mark = Levels.Make<TireMarkScript>("TireMark", null);
        Mesh mesh = mark.gameObject.AddComponent<MeshFilter>().mesh;
        mesh.colors = new[] { new Color(0, 0, 0, 1), new Color(0, 0, 0, 0.5f) };
        Levels.Activate();

        // While done is false the first vertex keeps alpha 1 for 300 frames; once done, 350 frames
        // bring it to about 0.5 with the mark alive, and 300 more destroy it.
        Engine.Step(300);
        Assert.Equal(1, mesh.colors[0].a);

        mark.done = true;
        Engine.Step(350);
        Assert.Equal(0.5f, mesh.colors[0].a, 2);
        Assert.True(mark);

        Engine.Step(300);
        Assert.False(mark);
    }

    [Fact]
    public void ASparkSitsOnItsWheelsSparkPoint()
    {
        GameCoreCarWheelScript wheel = Levels.Make<GameCoreCarWheelScript>("Wheel", null);
        wheel.sparkPos = new Vector3(1, 2, 3);
        wheel.sparkRot = Quaternion.Euler(new Vector3(0, 90, 0));
        Levels.Make<SparkScript>("Spark", null).target = wheel.transform;
        Levels.Activate();

        // One frame puts the spark at the wheel's sparkPos and turns it by sparkRot, read back as
        // a 90-degree yaw.
        Engine.Step();

        Transform spark = Levels.Find<SparkScript>().transform;
        Assert.Equal(wheel.sparkPos, spark.position);
        Assert.Equal(90, spark.eulerAngles.y, 3);
    }

    [Fact]
    public void TheWheelGripsOnlyWhileBraking()
    {
        GameCoreVehicleParent car = Levels.Make<GameCoreVehicleParent>("Car", null);
        GameCoreCarWheelColScript column = Levels.Make<GameCoreCarWheelColScript>("WheelCollider", car);
        column.gameObject.AddComponent<WheelCollider>().steerAngle = 20;
        column.grip = 1.2f;
        column.wideFric = 1;
        column.camber = 3;
        column.ebrake = true;
        GameCoreWheelEnhance wheel = Levels.Make<GameCoreWheelEnhance>("Wheel", column);
        wheel.gameObject.AddComponent<CapsuleCollider>();
        wheel.car = car.transform;
        Levels.Activate();

        // With no brake input dynamicFriction is 0 with Minimum combine, and dynamicFriction2 is
        // 0.6 for grip 1.2; the wheel yaws by the 20-degree steerAngle and rolls by the 3-degree
        // camber.
        Engine.Step();
        Assert.Equal(0.6f, wheel.mat.dynamicFriction2, 5);
        Assert.Equal(0, wheel.mat.dynamicFriction);
        Assert.Equal(PhysicMaterialCombine.Minimum, wheel.mat.frictionCombine);
        Assert.Equal(20, wheel.transform.localEulerAngles.y, 3);
        Assert.Equal(3, wheel.transform.localEulerAngles.z, 3);

        // Half brake gives dynamicFriction 0.18 and Average combine; EBrake, with ebrake set, then
        // gives staticFriction 0.6.
        Input.SetAxis("Brake", 0.5f);
        Engine.Step();
        Assert.Equal(0.18f, wheel.mat.dynamicFriction, 5);
        Assert.Equal(PhysicMaterialCombine.Average, wheel.mat.frictionCombine);

        Input.SetButton("EBrake", true);
        Engine.Step();
        Assert.Equal(0.6f, wheel.mat.staticFriction, 5);
    }

    [Fact]
    public void TheLoftScatterIsRebuiltThenSwitchedOff()
    {
        GameObject prefab = new GameObject("Scatter");
        prefab.SetActive(false);
        prefab.AddComponent<MegaShapeLoft>();
        prefab.AddComponent<MegaLoftLayerScatter>();
        GameObject track = new GameObject("Track");
        LoftInstantiate loft = Levels.Make<LoftInstantiate>("Loft", null);
        loft.transform.parent = track.transform;
        loft._prefab = prefab;
        loft._loft = track.AddComponent<MegaShapeLoft>();
        Levels.Activate();

        // Activation puts a copy of the prefab under the track, flags its loft for rebuild, points
        // the scatter at the track's loft and enables it.
        MegaLoftLayerScatter scatter = track.GetComponentsInChildren<MegaLoftLayerScatter>()[0];
        Assert.True(scatter.GetComponent<MegaShapeLoft>().rebuild);
        Assert.Same(loft._loft, scatter.surfaceLoft);
        Assert.True(scatter.enabled);

        // After 101 frames the scatter and its loft are disabled and the LoftInstantiate component
        // is gone.
        Engine.Step(101);
        Assert.False(scatter.enabled || scatter.GetComponent<MegaShapeLoft>().enabled);
        Assert.False(loft);
    }

    [Fact]
    public void APlaceholderIsReplacedByItsBuilderPrefab()
    {
        GameObject track = new GameObject("Track");
        BuildPrefab placeholder = Levels.Make<BuildPrefab>("Tree", null);
        placeholder.transform.parent = track.transform;
        placeholder.transform.position = new Vector3(5, 0, 5);
        placeholder.transform.localScale = new Vector3(2, 2, 2);
        Levels.Activate();
        // One frame replaces the placeholder with a Tree that has no BuildPrefab, under the same
        // parent with the same world position and local scale.
        Engine.Step();

        GameObject tree = GameObject.Find("Tree");
        Assert.False(placeholder);
        Assert.Null(tree.GetComponent<BuildPrefab>());
        Assert.Same(track.transform, tree.transform.parent);
        Assert.Equal(new Vector3(5, 0, 5), tree.transform.position);
        Assert.Equal(new Vector3(2, 2, 2), tree.transform.localScale);
    }
}
