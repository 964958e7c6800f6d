/*
 * Drives the parking, damage, flying-car and train-station scripts through a level built by
 * Play.Level. Physics is replaced by sending trigger and collision messages with SendMessage. Each
 * test then advances time with Engine.Run and checks timed outcomes on both sides of a deadline.
 * The helpers leave the parts a script should turn on disabled or hidden, so that its effect is
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TruckDetectionTests
{
	[Fact]
	public void TruckInTheZoneSnapsToItsPointsAndFinishesTheLevelTwoSecondsLater()
	{
		// Play is pressed only after the parking zone exists, and the truck is then looked up by
		// its tag with its body still free.
		GameSetup game = Play.Level(pressPlay: false);
		TruckDetection zone = Scenes.TruckParking(game);
		game.btn_Play();
		GameObject truck = GameObject.FindWithTag("truck");
		Assert.False(truck.GetComponent<Rigidbody>().isKinematic);

		// On entry, the truck and backTruck must snap to their points and freeze, and success must
		// come between 1.9 s and 2.1 s.
		zone.gameObject.SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
		Assert.Equal(zone.parkingPoint.transform.position, truck.transform.position);
		Assert.Equal(zone.backParkingPoint.transform.position, zone.backTruck.transform.position);
		Assert.True(truck.GetComponent<Rigidbody>().isKinematic && zone.backTruck.GetComponent<Rigidbody>().isKinematic);
		Engine.Run(1.9f);
		Assert.False(game.successDialogue.activeSelf);
		Engine.Run(0.2f);
		Assert.True(game.successDialogue.activeSelf);
	}
}

public class CarDamageTests
{
	// Whether what the car meets ends the game, 3 s later and not before.
	static bool EndsTheGame(string carName, string message, object what)
	{
		GameSetup game = Play.Level();
		GameObject car = Play.Vehicle(carName, "car");
		Engine.Frame(0.02f);
		car.SendMessage(message, what);
		// Game over must not show at 2.9 s, and the result is read at 3.1 s.
		Engine.Run(2.9f);
		Assert.False(game.gameOverDialogue.activeSelf);
		Engine.Run(0.2f);
		return game.gameOverDialogue.activeSelf;
	}

	static BoxCollider Tagged(string tag)
	{
		return Scenes.Make(tag, tag: tag).AddComponent<BoxCollider>();
	}

	[Fact]
	public void HittingAWallEndsTheGameThreeSecondsLater()
	{
		Assert.True(EndsTheGame("Car", "OnCollisionEnter", new Collision(Scenes.Make("Wall"))));
	}

	[Fact]
	public void ParkingIsSafeWhileSideCollidersAndATrainBodyOnGroundEndTheGame()
	{
		// A parking-tagged hit and staying on ground are harmless for an object named Car. The
		// same ground contact ends the game for one named TrainBody, so the outcome depends on the
		// object's name as well as the tag.
		Assert.False(EndsTheGame("Car", "OnCollisionEnter", new Collision(Tagged("parking").gameObject)));
		Assert.True(EndsTheGame("Car", "OnTriggerEnter", Tagged("sideColliders")));
		Assert.False(EndsTheGame("Car", "OnTriggerStay", Tagged("ground")));
		Assert.True(EndsTheGame("TrainBody", "OnTriggerStay", Tagged("ground")));
	}
}

public class CarDetectionTests
{
	// A parking zone, first of two, whose car hands control to a train.
	static CarDetection Zone(GameSetup game)
	{
		CarDetection zone = Scenes.Make("Parking1").AddComponent<CarDetection>();
		// The zone is the first entry of parkings, so after the handover the second entry should
		// light up and the zone itself should hide.
		zone.parkedTrain = Scenes.Make("ParkedTrain", false);
		zone.trainSlider = Scenes.Make("TrainSlider").AddComponent<Slider>();
		zone.levelIns = Scenes.Make("LevelInstruction").AddComponent<Text>();
		zone.GamePlayObjects = new[] { Scenes.Make("TouchControls") };
		zone.parkings = new[] { zone.gameObject, Scenes.Make("Parking2", false) };
		zone.AligningPrisoners = Scenes.Make("AligningPrisoners", false);
		zone.ActionCamera = Scenes.Make("ActionCamera", false);
		zone.MainCamera = game.gameObject;
		// actualTrain is the train's parent, hidden with its sound off and the front's control and
		// damage disabled, so the test can see the handover turn them back on.
		zone.actualTrain = Play.Train().transform.parent.gameObject;
		zone.actualTrain.SetActive(false);
		zone.actualTrain.GetComponent<AudioSource>().enabled = false;
		GameObject front = zone.actualTrain.transform.GetChild(0).gameObject;
		front.GetComponent<VehicleControl>().enabled = front.GetComponent<CarDamage>().enabled = false;
		return zone;
	}

	[Fact]
	public void ParkedCarStopsAndASecondLaterTheTrainTakesOverAndTheNextZoneLights()
	{
		CarDetection zone = Zone(Play.Level());
		GameObject car = Play.Vehicle("Car", "car");
		GameObject arrow = Play.Child(car, "Arrow");
		// The car is moving, so the stay message must zero its speed, freeze it, and hide its
		// arrow and the touch controls.
		car.GetComponent<VehicleControl>().speed = 3;
		Engine.Frame(0.02f);
		zone.gameObject.SendMessage("OnTriggerStay", car.GetComponent<Collider>());
		Assert.Equal(0, car.GetComponent<VehicleControl>().speed);
		Assert.True(car.GetComponent<Rigidbody>().isKinematic && zone.parkedTrain.activeSelf);
		Assert.False(car.GetComponent<VehicleControl>().enabled || arrow.activeSelf || zone.GamePlayObjects[0].activeSelf);

		// After a little over a second, the train takes over from the parked car and the
		// instruction text changes.
		Engine.Run(1.1f);
		GameObject front = zone.actualTrain.transform.GetChild(0).gameObject;
		Assert.True(zone.actualTrain.activeSelf && zone.actualTrain.GetComponent<AudioSource>().enabled);
		Assert.True(front.GetComponent<VehicleControl>().enabled && front.GetComponent<CarDamage>().enabled);
		Assert.True(SmoothFollow.switchControl && zone.GamePlayObjects[0].activeSelf);
		Assert.Equal("Prisoners are on board now take them to the prison!", zone.levelIns.text);
		Assert.True(zone.parkings[1].activeSelf);
		Assert.False(zone.parkedTrain.activeSelf || zone.gameObject.activeSelf);
	}

	[Fact]
	public void EnteringFrontTrainShowsTheSecondTrainAndParkedItOpensThePrisonersScene()
	{
		GameSetup game = Play.Level();
		CarDetection zone = Zone(game);
		zone.parkedTrain2 = Scenes.Make("ParkedTrain2", false);
		GameObject front = Play.Train();
		Engine.Frame(0.02f);
		// Entering with the front of a train shows the second parked train. Staying then freezes
		// the front and the wagon's coupling and silences the engine sound.
		zone.gameObject.SendMessage("OnTriggerEnter", front.GetComponent<Collider>());
		Assert.True(zone.parkedTrain2.activeSelf);
		zone.gameObject.SendMessage("OnTriggerStay", front.GetComponent<Collider>());
		Transform wagon = front.transform.parent.GetChild(1);
		Assert.True(front.GetComponent<Rigidbody>().isKinematic && wagon.GetChild(1).GetComponent<Rigidbody>().isKinematic);
		Assert.False(front.GetComponent<CarDamage>().enabled || front.transform.parent.GetComponent<AudioSource>().enabled);

		// After 1.1 s the car counts as parked, the prisoner scene and action camera show, and the
		// main camera is off.
		Engine.Run(1.1f);
		Assert.True(CarDetection.isCarparked && zone.AligningPrisoners.activeSelf && zone.ActionCamera.activeSelf);
		Assert.False(game.GetComponent<Camera>().enabled || zone.GamePlayObjects[0].activeSelf);
	}
}

public class CarGamePlayTests
{
	// Two cars, each with its wings clip of 1 s, driven from the main camera.
	static CarGamePlay Cars(GameSetup game)
	{
		CarGamePlay play = game.gameObject.AddComponent<CarGamePlay>();
		play.car = new[] { Play.Vehicle("Car1", "car"), Play.Vehicle("Car2", "car") };
		// Each car's carFinal child carries a 1 s flying clip, which the tests wait out with 1.1 s
		// runs.
		foreach (GameObject car in play.car) Play.Child(car, "carFinal").AddComponent<Animation>()["flying"].length = 1;
		play.destination = new[] { Scenes.Make("Destination1"), Scenes.Make("Destination2") };
		play.carIcons = new[] { Scenes.Make("Icon1"), Scenes.Make("Icon2") };
		play.Nitrouses = new[] { Scenes.Make("Nitrous") };
		play.Nitrouses[0].AddComponent<ParticleSystem>();
		play.carControls = game.carControls;
		play.joysticks = Scenes.Make("Joysticks", false);
		play.flyBtn = Scenes.Make("FlyButton");
		play.joyStickLeft = Scenes.Make("JoystickLeft");
		play.joyStickLeft.AddComponent<EasyJoystick>();
		play.joyStickRight = Scenes.Make("JoystickRight");
		play.joyStickRight.AddComponent<EasyJoystick>();
		play.gearSlider = Scenes.Make("Gear").AddComponent<Slider>();
		Engine.Frame(0.02f);
		return play;
	}

	[Fact]
	public void OnlyTheCurrentCarDrivesItFliesUpLandsAndResets()
	{
		CarGamePlay play = Cars(Play.Level());
		GameObject car = play.car[0];
		Assert.True(car.GetComponent<VehicleControl>().enabled && play.destination[0].activeSelf && play.carIcons[0].activeSelf);
		Assert.False(play.car[1].GetComponent<VehicleControl>().enabled || play.destination[1].activeSelf || play.carIcons[1].activeSelf);
		Assert.Same(car.transform, play.joyStickLeft.GetComponent<EasyJoystick>().XAxisTransform);

		// The first switch puts the car in flight: frozen, without gravity, with the joysticks and
		// nitrous on. After the clip, it hovers at y 0.5.
		play.SwitchControl();
		Rigidbody body = car.GetComponent<Rigidbody>();
		Assert.True(CarGamePlay.isCarFly && body.isKinematic && play.joysticks.activeSelf);
		Assert.False(body.useGravity || play.carControls.activeSelf || play.flyBtn.activeSelf);
		Assert.True(play.Nitrouses[0].GetComponent<ParticleSystem>().enableEmission);
		Engine.Run(1.1f);
		Play.Near(0.5f, car.transform.position.y);

		// The second switch lands the car, and gravity and the car controls return once the clip
		// has run again.
		play.SwitchControl();
		Assert.False(CarGamePlay.isCarFly || play.joysticks.activeSelf);
		Engine.Run(1.1f);
		Assert.True(body.useGravity && !body.isKinematic && play.carControls.activeSelf);
		play.CarReset();
		Assert.Equal(new Vector3(0, 0, 0), car.transform.position);
	}

	[Fact]
	public void ASecondSwitchBeforeTheWingsClipEndsIsIgnoredAndTheGroundFoldsThem()
	{
		CarGamePlay play = Cars(Play.Level());
		// The second switch comes at 0.5 s, inside the 1 s clip, so flight stays on. A
		// ground-tagged collision afterwards ends it.
		play.SwitchControl();
		Engine.Run(0.5f);
		play.SwitchControl();
		Assert.True(CarGamePlay.isCarFly);
		Engine.Run(0.6f);
		play.car[0].SendMessage("OnCollisionEnter", new Collision(Scenes.Make("Ground", tag: "ground")));
		Assert.False(CarGamePlay.isCarFly);
	}
}

public class TrainDetectionTests
{
	static TrainDetection Station(GameSetup game)
	{
		TrainDetection zone = Scenes.Make("Station").AddComponent<TrainDetection>();
		zone.Train = Play.Train();
		zone.MainCamera = game.gameObject;
		zone.levelIns = Scenes.Make("LevelInstruction").AddComponent<Text>();
		zone.GameOverText = Scenes.Make("GameOverText").AddComponent<TextMesh>();
		zone.CanvasControls = Scenes.Make("CanvasControls");
		// The prisoner stands at the origin and the policeman 20 units away, and both start
		// hidden.
		zone.escapingObjects = new[] { Play.At("Prisoner", 0, 0, 0), Play.At("Policeman", 20, 0, 0) };
		foreach (GameObject o in zone.escapingObjects) o.SetActive(false);
		Engine.Frame(0.02f);
		return zone;
	}

	[Fact]
	public void StoppedTrainIsHeldAndCatchingThePrisonerFinishesTheLevel()
	{
		GameSetup game = Play.Level();
		TrainDetection zone = Station(game);
		Collider train = zone.Train.GetComponent<Collider>();
		// At speed 5 the train is told to stop. At 0.5 it counts as stopped: it is frozen with its
		// coupling, the escapers are released, and the controls and main camera are hidden.
		zone.Train.GetComponent<VehicleControl>().speed = 5;
		zone.gameObject.SendMessage("OnTriggerStay", train);
		Assert.Equal("Stop the train and catch the escaped prisoner !", zone.levelIns.text);
		Assert.False(zone.escapingObjects[0].activeSelf);

		zone.Train.GetComponent<VehicleControl>().speed = 0.5f;
		zone.gameObject.SendMessage("OnTriggerStay", train);
		Assert.Equal("", zone.levelIns.text);
		Assert.True(zone.Train.GetComponent<Rigidbody>().isKinematic && zone.Train.transform.parent.GetChild(1).GetChild(1).GetComponent<Rigidbody>().isKinematic);
		Assert.True(zone.escapingObjects[0].activeSelf && zone.escapingObjects[1].activeSelf);
		Assert.False(zone.CanvasControls.activeSelf || game.GetComponent<Camera>().enabled);
		Engine.Run(0.1f);
		Assert.False(game.successDialogue.activeSelf);

		// With the policeman 20 units away nothing finishes. Once he is moved to 3 units from the
		// prisoner, the catch brings success within 0.1 s.
		zone.escapingObjects[1].transform.position = new Vector3(3, 0, 0);
		Engine.Run(0.1f);
		Assert.True(game.successDialogue.activeSelf);
	}

	[Fact]
	public void TrainThatLeavesLetsThePrisonerEscape()
	{
		GameSetup game = Play.Level();
		TrainDetection zone = Station(game);
		// A train that leaves the station before stopping ends the game with the escape message.
		zone.gameObject.SendMessage("OnTriggerExit", zone.Train.GetComponent<Collider>());
		Engine.Frame(0.02f);
		Assert.Equal("Prisoner is Escaped !", zone.GameOverText.text);
		Assert.True(game.gameOverDialogue.activeSelf);
	}
}
