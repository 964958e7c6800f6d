using UnityEngine;
using Xunit;

public class SmoothFollowTests
{
	// A follow camera with three views of a train 20 units apart, and a second vehicle whose
	// child 1 holds its own three camera points.
	static SmoothFollow Follow()
	{
		Engine.Reset();
		SmoothFollow follow = Scenes.Make("FollowCamera").AddComponent<SmoothFollow>();
		follow.cameraSwitchView = new Transform[3];
		for (int i = 0; i < 3; i++) follow.cameraSwitchView[i] = Play.At("View" + i, 20 * i, 0, 0).transform;
		follow.cameraSwitchView[0].tag = "train";
		follow.Dashboard = Scenes.Make("Dashboard", false);
		GameObject next = Scenes.Make("NextVehicle");
		Play.CameraPoints(next);
		follow.targets = new[] { next.transform };
		return follow;
	}

	[Fact]
	public void CameraFollowsItsViewWithDampingCyclesOnCAndMovesToTheNextVehicle()
	{
		SmoothFollow follow = Follow();
		Transform camera = follow.transform;
		Engine.Frame(0.02f);
		// After one 0.02 s frame the height has only begun to move, between 0.1 and 1, towards the
		// 5 it reaches after 5 s of damping.
		Assert.Equal(-10, camera.position.z);
		Assert.InRange(camera.position.y, 0.1f, 1);
		Engine.Run(5);
		Play.Near(5, camera.position.y);
		Play.Near(0.45f, -camera.forward.y);

		Input.Press(KeyCode.C);
		Engine.Frame(0.02f);
		Play.Near(20, camera.position.x);
		Assert.False(follow.Dashboard.activeSelf);
		// The switch hides the dashboard, and it shows again within 1.1 s.
		Engine.Run(1.1f);
		Assert.True(follow.Dashboard.activeSelf);

		SmoothFollow.switchControl = true;
		Engine.Frame(0.02f);
		Assert.Same(follow.targets[0].GetChild(1).GetChild(2), follow.cameraSwitchView[2]);
		Play.Near(101, camera.position.x);
	}

	[Fact]
	public void CameraSwitchWrapsFromTheLastViewToTheFirst()
	{
		SmoothFollow follow = Follow();
		Engine.Frame(0.02f);
		follow.CameraSwitch();
		follow.CameraSwitch();
		follow.CameraSwitch();
		Engine.Frame(0.02f);
		// Three switches from view 0 go 0 to 1 to 2 and wrap back to 0.
		Assert.Equal(0, SmoothFollow.cameraSwitch);
		Play.Near(0, follow.transform.position.x);
	}
}

public class MoveTowardsTests
{
	static MoveTowards Walker(string tag, params float[] waypointsX)
	{
		MoveTowards walker = Scenes.Make(tag, tag: tag).AddComponent<MoveTowards>();
		walker.targertArray = new Transform[waypointsX.Length];
		for (int i = 0; i < waypointsX.Length; i++) walker.targertArray[i] = Play.At(tag + i, waypointsX[i], 0, 0).transform;
		return walker;
	}

	[Fact]
	public void RidingPassengerVanishesAtItsFirstWaypointAndTheLastGivesBackTheCamera()
	{
		GameSetup game = Play.Level();
		SmoothFollow follow = game.gameObject.AddComponent<SmoothFollow>();
		// Both start disabled so that only the last passenger's arrival can turn them on.
		follow.enabled = game.enabled = false;
		MoveTowards rider = Walker("RidingPassengers", 2, 10);
		MoveTowards last = Walker("LastRidingPassenger", 3, 6);
		last.MainCamera = game.gameObject;
		last.Dialogues = Scenes.Make("Dialogues", false);
		last.Controls = Scenes.Make("Controls", false);
		Engine.Run(0.5f);
		// Assert.False on an object passes once it is destroyed, because a destroyed Unity object
		// converts to false.
		Assert.False(rider.gameObject);
		Assert.False(follow.enabled || last.Dialogues.activeSelf);
		Engine.Run(1);
		Assert.False(last.gameObject);
		Assert.True(follow.enabled && game.enabled && last.Dialogues.activeSelf && last.Controls.activeSelf);
	}

	[Fact]
	public void TwoWalkersEachReachTheirOwnEndsAndTheLastAligningPassengerFinishesTheLevel()
	{
		GameSetup game = Play.Level();
		MoveTowards aligning = Walker("LastAligningPassenger", 10, 20);
		Engine.Run(1);
		Walker("Untagged", 1, 2, 3);
		Engine.Run(3.5f);
		Assert.True(game.successDialogue.activeSelf);
		// By now 4.5 s have passed, and the aligning walker ends between 19 and 20, at or next to
		// its last waypoint.
		Assert.InRange(aligning.transform.position.x, 19, 20);
	}
}
