using UnityEngine;
using Xunit;

// The tests share the engine's and the scripts' static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds on the example's scenes: a fresh engine, level n's scene and the objects a test adds.
static class Play
{
	// Level n (scene n + 2) after its first frame, Play pressed unless told otherwise.
	public static GameSetup Level(int level = 1, float maxTime = 60, bool pressPlay = true)
	{
		Engine.Reset();
		CarDetection.isCarparked = false;
		CarGamePlay.isCarFly = false;
		LevelSelection.levelSeleted = level;
		Application.loadedLevel = level + 2;
		GameSetup game = Scenes.Level(maxTime, 100);
		Engine.Frame(0.02f);
		if (pressPlay) game.btn_Play();
		return game;
	}

	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject child = Scenes.Make(name, active);
		child.transform.parent = parent.transform;
		return child;
	}

	public static GameObject At(string name, float x, float y, float z)
	{
		GameObject o = Scenes.Make(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	// A vehicle as the car kit leaves it: control, GUI, damage, a body and a collider.
	public static GameObject Vehicle(string name, string tag)
	{
		GameObject vehicle = Scenes.Make(name, tag: tag);
		vehicle.AddComponent<VehicleControl>();
		vehicle.AddComponent<VehicleGUI>();
		vehicle.AddComponent<VehicleDamage>();
		vehicle.AddComponent<CarDamage>();
		vehicle.AddComponent<Rigidbody>();
		vehicle.AddComponent<BoxCollider>();
		return vehicle;
	}

	// A train as the scripts expect it: under one parent (with the engine sound) the front, with a
	// child, then a wagon with a body whose second child has a body too. Returns the front.
	public static GameObject Train()
	{
		GameObject train = Scenes.Make("Train");
		train.AddComponent<AudioSource>();
		GameObject front = Vehicle("FrontTrain", "train");
		front.transform.parent = train.transform;
		Child(front, "Smoke");
		GameObject wagon = Child(train, "Wagon");
		wagon.AddComponent<Rigidbody>();
		Child(wagon, "Roof");
		Child(wagon, "Coupling").AddComponent<Rigidbody>();
		return front;
	}

	// The layout SmoothFollow moves its views to: three camera points, 100, 101 and 102 along x,
	// under the vehicle's child 1.
	public static void CameraPoints(GameObject vehicle)
	{
		Child(vehicle, "Body");
		GameObject points = Child(vehicle, "CameraPoints");
		for (int i = 0; i < 3; i++) Child(points, "Point" + i).transform.position = new Vector3(100 + i, 0, 0);
	}

	public static void Near(float expected, float actual)
	{
		Assert.InRange(actual, expected - 0.05f, expected + 0.05f);
	}
}
