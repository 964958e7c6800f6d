/*
 * Checks the reference-repositioning, spinning, aiming and screen-helper scripts, plus the
 * excavator's dig. Each test builds objects in a reset engine, sets their public fields, advances
 * time with Engine.Frame or Engine.Run, and reads back transforms and active flags. The excavator
 * tests share one builder that wires a level-3 scene around the chosen excavator and clicks its
 * joystick, so each test starts with the dig already begun.
 */
using UnityEngine;
using Xunit;

public class ObjectPlacementTests
{
	[Fact]
	public void RepositioningMovesToAndShowsOnlyTheSelectedLevelsReference()
	{
		Engine.Reset();
		// Level 2 selects index 1 of referenceObjects, so the bus must move to Ref2 at (2, 0, 7),
		// copy its 90° turn about y, and leave only that reference shown.
		LevelSelection.levelSeleted = 2;
		ObjectRepositioning bus = Scenes.Make("Bus").AddComponent<ObjectRepositioning>();
		bus.referenceObjects = new[] { Play.At("Ref1", 1, 0, 0).transform, Play.At("Ref2", 2, 0, 7).transform, Play.At("Ref3", 3, 0, 0).transform };
		bus.referenceObjects[1].eulerAngles = new Vector3(0, 90, 0);
		bus.ObjectReposition = bus.ObjectActivation = true;
		Engine.Frame(0.02f);
		Assert.Equal(new Vector3(2, 0, 7), bus.transform.position);
		Play.Near(90, bus.transform.eulerAngles.y);
		Assert.True(bus.referenceObjects[1].gameObject.activeSelf);
		Assert.False(bus.referenceObjects[0].gameObject.activeSelf || bus.referenceObjects[2].gameObject.activeSelf);
	}

	[Fact]
	public void ObjectsSpinAtTheirSpeedAndFaceTheirTarget()
	{
		Engine.Reset();
		ObjectRotation wheel = Scenes.Make("Wheel").AddComponent<ObjectRotation>();
		wheel.speed = 90;
		wheel.y = true;
		ObjectRotation tilted = Scenes.Make("Tilted").AddComponent<ObjectRotation>();
		tilted.transform.eulerAngles = new Vector3(20, 0, 0);
		tilted.speed = 90;
		tilted.y = true;
		ObjectRotation bullet = Scenes.Make("Bullet").AddComponent<ObjectRotation>();
		bullet.speed = 10;
		bullet.z = true;
		GameObject target = Play.At("Target", 10, 0, 0);
		Scenes.Make("Turret").AddComponent<LookAtTarget>().target = target.transform;
		Scenes.Make("Pod").AddComponent<TargetPod>().arrowTarget = target;
		// Half a second at 90°/s turns the wheel 45° about y. The tilted object must end at its
		// 20° x tilt followed by that 45° y turn, compared as Euler angles.
		Engine.Run(0.5f);
		Play.Near(45, wheel.transform.eulerAngles.y);
		Play.Near(0, Vector3.Distance((Quaternion.Euler(20, 0, 0) * Quaternion.Euler(0, 45, 0)).eulerAngles, tilted.transform.eulerAngles));
		Play.Near(250, bullet.transform.eulerAngles.z);
		// From the origin, the turret faces the target at (10, 0, 0) with a 90° yaw. Moving the
		// target to (0, 0, -10) must swing both the turret and the pod to 180° within one frame.
		Play.Near(90, GameObject.Find("Turret").transform.eulerAngles.y);
		target.transform.position = new Vector3(0, 0, -10);
		Engine.Frame(0.02f);
		Play.Near(180, GameObject.Find("Turret").transform.eulerAngles.y);
		Play.Near(180, GameObject.Find("Pod").transform.eulerAngles.y);
	}

	[Fact]
	public void UtilsMapsTheLayoutToTheScreenAndReadsTheBackKey()
	{
		Engine.Reset();
		Screen.width = 1920;
		Screen.height = 1080;
		// On a 1920 × 1080 screen, 400 maps to 960 and 240 maps to 540, the screen's halves,
		// through both the perc and get helpers.
		Assert.Equal(960, Utils.percX(400));
		Assert.Equal(960, Utils.getX(400));
		Assert.Equal(540, Utils.percY(240));
		Assert.Equal(540, Utils.getY(240));
		// The press counts for the current frame only, so after one frame the same check reads
		// false.
		Input.Press(KeyCode.Escape);
		Assert.True(new Utils().isBackKeyPressed());
		Engine.Frame(0.02f);
		Assert.False(new Utils().isBackKeyPressed());
	}
}

public class ExcavatorTests
{
	// Scene 3 with "choice" 1: the main camera holds VehicleController and the follow camera; the
	// chosen excavator's clip lasts 1 s; the dumper waits with its camera points under child 1.
	static excavatormovement Excavator(out VehicleController controller)
	{
		Engine.Reset();
		Application.loadedLevel = 3;
		PlayerPrefs.SetInt("choice", 1);
		GameObject camera = Scenes.Make("MainCamera", tag: "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<AudioListener>();
		SmoothFollow follow = camera.AddComponent<SmoothFollow>();
		follow.cameraSwitchView = new Transform[3];
		controller = camera.AddComponent<VehicleController>();
		controller.dumper = Scenes.Make("Dumper");
		controller.dumper.AddComponent<Rigidbody>();
		// The dumper's car control and rotation start disabled, so the tests can see the end of
		// the dig turn them on.
		controller.dumper.AddComponent<CarController>().enabled = false;
		controller.dumper.AddComponent<ObjectRotation>().enabled = false;
		Play.CameraPoints(controller.dumper);
		follow.targets = new[] { controller.dumper.transform };
		controller.excavator1 = Scenes.Make("Excavator");
		controller.excavator1.AddComponent<CarController>();
		// The 1 s clip sets the length of the dig: the tests check progress at 0.5 s and the
		// handover at 1.1 s.
		controller.excavator1.AddComponent<Animation>()["Take 001"].length = 1;
		// With choice 1, the chosen excavator is exc[1], and the test expects the other entry to
		// be hidden.
		controller.exc = new[] { Scenes.Make("OtherExcavator"), controller.excavator1 };

		excavatormovement dig = controller.excavator1.AddComponent<excavatormovement>();
		dig.hcamera = camera.AddComponent<Camera>();
		dig.excavatorinsand = Scenes.Make("SandInBucket", false);
		dig.sandindumper = Scenes.Make("SandInDumper", false);
		dig.excavatorbody = Scenes.Make("ExcavatorBody");
		dig.joystick = Play.At("Joystick", 700, 80, 0);
		dig.joystick.transform.localScale = new Vector3(100, 100, 1);
		dig.joystick.AddComponent<BoxCollider>();
		dig.joystick.AddComponent<SpriteRenderer>();
		dig.sandpar = Scenes.Make("SandParticles");
		dig.dumperArrow = Scenes.Make("DumperArrow", false);
		dig.joyForward = new Sprite();
		dig.joyReverse = new Sprite();
		dig.fillAgainTextMesh = Scenes.Make("FillAgain", false);
		Engine.Frame(0.02f);
		Input.Click(dig.joystick.transform.position);
		return dig;
	}

	[Fact]
	public void ChosenExcavatorDigsThenTheDumperTakesOverWithTheCameraAndBothBrake()
	{
		excavatormovement dig = Excavator(out VehicleController controller);
		Assert.False(controller.exc[0].activeSelf);
		Assert.True(controller.dumper.GetComponent<Rigidbody>().isKinematic);
		// Midway through the clip, the bucket shows sand, the body has turned between 1° and 10°
		// about y, and the joystick shows the reverse sprite.
		Engine.Run(0.5f);
		Assert.True(dig.excavatorinsand.activeSelf);
		Assert.InRange(dig.excavatorbody.transform.eulerAngles.y, 1, 10);
		Assert.Same(dig.joyReverse, dig.joystick.GetComponent<SpriteRenderer>().sprite);

		// At 1.1 s the 1 s clip is over. The dumper gets its arrow, control and rotation, leaves
		// its frozen state, and its first camera point becomes the follow camera's first view.
		Engine.Run(0.6f);
		Assert.True(dig.dumperArrow.activeSelf && controller.dumper.GetComponent<CarController>().enabled);
		Assert.True(controller.dumper.GetComponent<ObjectRotation>().enabled);
		Assert.False(dig.joystick.activeSelf || controller.dumper.GetComponent<Rigidbody>().isKinematic);
		Assert.Same(controller.dumper.transform.GetChild(1).GetChild(0), controller.GetComponent<SmoothFollow>().cameraSwitchView[0]);

		controller.ApplyBreaks(true);
		Assert.True(controller.excavator1.GetComponent<CarController>().braking && controller.dumper.GetComponent<CarController>().braking);
	}

	[Fact]
	public void WithPicksStillOwedFillAgainShowsAndTheDumperStaysHeld()
	{
		excavatormovement dig = Excavator(out VehicleController controller);
		// With two picks still owed, the end of the clip asks to fill again and gives the joystick
		// back instead of releasing the dumper.
		dig.howManyTimesPick = 2;
		Engine.Run(1.1f);
		Assert.True(dig.fillAgainTextMesh.activeSelf && dig.joystick.activeSelf);
		Assert.Same(dig.joyForward, dig.joystick.GetComponent<SpriteRenderer>().sprite);
		Assert.True(controller.dumper.GetComponent<Rigidbody>().isKinematic);
		Assert.False(dig.dumperArrow.activeSelf || SmoothFollow.switchControl);
	}
}
