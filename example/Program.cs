// The start: does the host's part on the engine stand-in (stubs/). It builds each scene as the
// engine would load it, runs frames and sends the clicks and physics events.
using UnityEngine;

// Scene 2, the level selection: a click on tile 1 picks level 1 and loads its scene.
Application.loadedLevel = 2;
LevelSelection selection = Scenes.LevelSelectionScene();
Engine.Frame(0.02f);
Input.Click(selection.levels[0].transform.position);
Engine.Frame(0.02f);
System.Console.WriteLine("Tile 1 picks level " + LevelSelection.levelSeleted + " and loads scene " + Application.loadedLevel);
// Loading the next scene unloads this one; the prefs stay.
Object.Destroy(selection.gameObject);

// Scene 3, level 1: Play, then the truck drives into its parking zone.
GameSetup game = Scenes.Level(60, 100);
TruckDetection zone = Scenes.TruckParking(game);
Engine.Frame(0.02f);
game.btn_Play();
Engine.Run(1);
zone.gameObject.SendMessage("OnTriggerEnter", GameObject.FindWithTag("truck").GetComponent<Collider>());
Engine.Run(2.1f);
System.Console.WriteLine("Success dialog shown: " + game.successDialogue.activeSelf + ", Cash: " + PlayerPrefs.GetInt("Cash") + ", LevelOpen: " + PlayerPrefs.GetInt("LevelOpen"));

// Builds the scenes the way the engine loads them: objects, their components and wired fields.
public static class Scenes
{
	public static GameObject Make(string name, bool active = true, string tag = "Untagged")
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.SetActive(active);
		return o;
	}

	// The main camera holds LevelSelection; the tiles "1", "2"..., the back button and the loading
	// screen are its children.
	public static LevelSelection LevelSelectionScene(int tiles = 2)
	{
		GameObject camera = Make("Main Camera", tag: "MainCamera");
		camera.transform.position = new Vector3(400, 240, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		LevelSelection selection = camera.AddComponent<LevelSelection>();
		selection.levels = new GameObject[tiles];
		for (int i = 0; i < tiles; i++)
		{
			// A tile is locked until LevelSelection opens it: no collider, the lock sprite on.
			selection.levels[i] = Button(camera, (i + 1).ToString(), 120 + 120 * i, 240);
			selection.levels[i].GetComponent<BoxCollider>().enabled = false;
			selection.levels[i].AddComponent<SpriteRenderer>();
		}
		selection.backBtn = Button(camera, "Back", 60, 420);
		selection.loading = Make("Loading", false);
		selection.loading.transform.parent = camera.transform;
		return selection;
	}

	static GameObject Button(GameObject camera, string name, float x, float y)
	{
		GameObject button = Make(name);
		button.transform.parent = camera.transform;
		button.transform.position = new Vector3(x, y, 0);
		button.transform.localScale = new Vector3(100, 100, 1);
		button.AddComponent<BoxCollider>();
		return button;
	}

	// The object named "MainCamera" holds GameSetup, its dialogs, texts and buttons wired; the
	// dialogs start hidden.
	public static GameSetup Level(float maxTime, int cashAmount)
	{
		GameObject camera = Make("MainCamera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		GameSetup game = camera.AddComponent<GameSetup>();
		game.maxTime = maxTime;
		game.cashAmount = cashAmount;
		game.timeBar = Make("TimeBar");
		game.pauseButton = Make("PauseButton");
		game.carControls = Make("CarControls");
		game.GamePlayBtn = new[] { Make("CameraSwitchButton") };
		game.missionStatementDialogue = Make("MissionStatement", false);
		game.levelDialogue = Make("LevelBanner", false);
		game.pauseDialogue = Make("PauseDialogue", false);
		game.successDialogue = Make("SuccessDialogue", false);
		game.timeUpDialogue = Make("TimeUpDialogue", false);
		game.crashDialogue = Make("CrashDialogue", false);
		game.gameOverDialogue = Make("GameOverDialogue", false);
		game.train = Make("Train");
		game.train.AddComponent<AudioSource>();
		game.timeText = Make("TimeText").AddComponent<TextMesh>();
		game.cashText = Make("CashText").AddComponent<TextMesh>();
		game.levelText = Make("LevelText").AddComponent<TextMesh>();
		game.carMaterial = new Material();
		game.carTextures = new[] { new Texture { name = "Red" }, new Texture { name = "Blue" } };
		return game;
	}

	// A truck tagged "truck" and its trailer, held until Play, and the parking zone with its two points.
	public static TruckDetection TruckParking(GameSetup game)
	{
		GameObject truck = Make("Truck", tag: "truck");
		truck.AddComponent<BoxCollider>();
		GameObject trailer = Make("Trailer");
		game.RigidBodies = new[] { truck, trailer };
		foreach (GameObject body in game.RigidBodies) body.AddComponent<Rigidbody>().isKinematic = true;
		TruckDetection zone = Make("ParkingZone").AddComponent<TruckDetection>();
		zone.backTruck = trailer;
		zone.parkingPoint = Make("ParkingPoint");
		zone.parkingPoint.transform.position = new Vector3(20, 0, 50);
		zone.parkingPoint.transform.eulerAngles = new Vector3(0, 90, 0);
		zone.backParkingPoint = Make("BackParkingPoint");
		zone.backParkingPoint.transform.position = new Vector3(12, 0, 50);
		zone.backParkingPoint.transform.eulerAngles = new Vector3(0, 90, 0);
		return zone;
	}
}
