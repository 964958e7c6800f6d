using UnityEngine;
using Xunit;

// The tests share the engine's and the scripts' static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TruckDetectionTests
{
	[Fact]
	public void TruckInTheZoneSnapsToItsPointsAndFinishesTheLevelTwoSecondsLater()
	{
		Engine.Reset();
		LevelSelection.levelSeleted = 1;
		GameSetup game = Scenes.Level(60, 100);
		TruckDetection zone = Scenes.TruckParking(game);
		Engine.Frame(0.02f);
		game.btn_Play();
		GameObject truck = GameObject.FindWithTag("truck");
		Assert.False(truck.GetComponent<Rigidbody>().isKinematic);

		zone.gameObject.SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
		Assert.Equal(zone.parkingPoint.transform.position, truck.transform.position);
		Assert.Equal(zone.backParkingPoint.transform.position, zone.backTruck.transform.position);
		Assert.True(truck.GetComponent<Rigidbody>().isKinematic && zone.backTruck.GetComponent<Rigidbody>().isKinematic);
		Engine.Run(1.9f);
		Assert.False(game.successDialogue.activeSelf);
		Engine.Run(0.2f);
		Assert.True(game.successDialogue.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
	}
}
