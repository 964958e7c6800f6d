using UnityEngine;
using Xunit;

public class MainButtonsTests
{
	[Fact]
	public void PlayOpensTheNextScene()
	{
		Engine.Reset();
		MainButtons menu = Scenes.Make("Menu").AddComponent<MainButtons>();
		Engine.Frame(0.02f);
		menu.Btn_Play();
		// From the menu, play loads scene 1.
		Assert.Equal(1, Application.loadedLevel);
	}
}

public class LevelSelectionTests
{
	static LevelSelection Selection(int storedLevelOpen, int tiles = 2)
	{
		Engine.Reset();
		// Scene 2 is the level selection, and the back button and Escape both load scene 1, the
		// one before.
		Application.loadedLevel = 2;
		// Zero leaves LevelOpen unset, as on a first run.
		if (storedLevelOpen > 0) PlayerPrefs.SetInt("LevelOpen", storedLevelOpen);
		LevelSelection selection = Scenes.LevelSelectionScene(tiles);
		Engine.Frame(0.02f);
		return selection;
	}

	[Fact]
	public void OpenTilesUnlockAndAClickOnTileTwoLoadsItsScene()
	{
		LevelSelection selection = Selection(2);
		foreach (GameObject tile in selection.levels)
		{
			Assert.True(tile.GetComponent<BoxCollider>().enabled);
			Assert.False(tile.GetComponent<SpriteRenderer>().enabled);
		}
		Input.Click(selection.levels[1].transform.position);
		Engine.Frame(0.02f);
		// Tile index 1 is level 2, and level n loads scene n + 2, so 2 + 2 = 4.
		Assert.Equal(2, LevelSelection.levelSeleted);
		Assert.Equal(4, Application.loadedLevel);
		Assert.True(selection.loading.activeSelf);
	}

	[Fact]
	public void FirstRunOpensOneLevelAndAStoredSevenIsCutToFive()
	{
		LevelSelection selection = Selection(0);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelOpen"));
		Assert.True(selection.levels[1].GetComponent<SpriteRenderer>().enabled);
		Input.Click(selection.levels[1].transform.position);
		Engine.Frame(0.02f);
		// Only level 1 is open, so the click on tile 2 loads nothing and scene 2 stays.
		Assert.Equal(2, Application.loadedLevel);

		selection = Selection(7, 6);
		// A stored 7 is cut to 5, so tile index 4 (level 5) is open and index 5 (level 6) stays
		// covered.
		Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));
		Assert.False(selection.levels[4].GetComponent<SpriteRenderer>().enabled);
		Assert.True(selection.levels[5].GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void BackButtonAndEscapeLoadTheSceneBefore()
	{
		LevelSelection selection = Selection(1);
		Input.Click(selection.backBtn.transform.position);
		Engine.Frame(0.02f);
		Assert.Equal(1, Application.loadedLevel);

		Selection(1);
		Input.Press(KeyCode.Escape);
		Engine.Frame(0.02f);
		Assert.Equal(1, Application.loadedLevel);
	}
}

public class GameSetupTests
{
	[Fact]
	public void LevelStartsPausedPlaysCountsDownPausesAndLoadsItsScenes()
	{
		// Colour choice 2 gives the car the texture named Blue.
		ColorSelection.colorSelection = 2;
		GameSetup game = Play.Level(pressPlay: false);
		TruckDetection zone = Scenes.TruckParking(game);
		Engine.Frame(0.02f);
		Assert.True(game.missionStatementDialogue.activeSelf);
		Assert.False(game.carControls.activeSelf || game.timeBar.activeSelf || game.GamePlayBtn[0].activeSelf);
		Assert.Equal("Blue", game.carMaterial.mainTexture.name);

		game.btn_Play();
		Engine.Run(1);
		Assert.False(game.missionStatementDialogue.activeSelf);
		Assert.True(game.carControls.activeSelf && game.timeBar.activeSelf && game.GamePlayBtn[0].activeSelf);
		Assert.False(zone.backTruck.GetComponent<Rigidbody>().isKinematic);
		Assert.True(game.levelDialogue.activeSelf);
		Engine.Run(1.1f);
		Assert.False(game.levelDialogue.activeSelf);
		Engine.Run(50.3f);
		// Play was pressed 52.4 s ago (1 + 1.1 + 50.3), so 60 − 52.4 = 7.6 s remain, which shows
		// rounded as 008 of 060.
		Assert.Equal("008/060", game.timeText.text);
		Assert.Equal("LEVEL 1", game.levelText.text);

		Input.Press(KeyCode.Escape);
		Engine.Run(1);
		Assert.True(game.pauseDialogue.activeSelf && GameSetup.pauseActive);
		Assert.False(game.carControls.activeSelf);
		game.btn_Resume();
		Engine.Frame(0.02f);
		Assert.False(game.pauseDialogue.activeSelf || GameSetup.pauseActive);
		Assert.True(game.carControls.activeSelf);

		game.btn_restart();
		// Restart reloads scene 3, and next loads 4 and moves the selected level to 2.
		Assert.Equal(3, Application.loadedLevel);
		game.btn_next();
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(2, LevelSelection.levelSeleted);
		game.btn_main();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void PauseStopsTheClockAndResumeRestartsIt()
	{
		GameSetup game = Play.Level();
		Engine.Run(10);
		game.btn_Pause();
		Engine.Run(5);
		// The clock counts down: 60 − 10 = 50 holds through the pause, and 5 more seconds give 45.
		Play.Near(50, game.timePassed);
		game.btn_Resume();
		Engine.Run(5);
		Play.Near(45, game.timePassed);
	}

	[Fact]
	public void TimeUpShowsItsDialogAndStopsTheGame()
	{
		GameSetup game = Play.Level(maxTime: 2);
		// With maxTime 2, 1.9 s is not yet up and 2.1 s is.
		Engine.Run(1.9f);
		Assert.False(game.timeUpDialogue.activeSelf);
		Engine.Run(0.2f);
		Assert.True(game.timeUpDialogue.activeSelf && GameSetup.pauseActive);
		Assert.Equal(0, Time.timeScale);
		Assert.False(game.timeBar.activeSelf);
	}

	[Fact]
	public void CrashShowsBeforeGameOverAndGameOverBeforeTimeUp()
	{
		GameSetup game = Play.Level(maxTime: 1);
		Engine.Run(1);
		// With a 1 s limit run out, a crash outranks game over, and game over outranks time-up.
		game.isCrashed = game.gameOver = true;
		Engine.Frame(0.02f);
		Assert.True(game.crashDialogue.activeSelf);
		Assert.False(game.gameOverDialogue.activeSelf || game.timeUpDialogue.activeSelf);

		game = Play.Level(maxTime: 1);
		Engine.Run(1);
		game.gameOver = true;
		Engine.Frame(0.02f);
		Assert.True(game.gameOverDialogue.activeSelf);
		Assert.False(game.timeUpDialogue.activeSelf);
	}

	[Fact]
	public void SuccessInTheFrameOfAFailureIsSkipped()
	{
		GameSetup game = Play.Level();
		// When failure and finish come in the same frame, failure wins and nothing is paid.
		game.gameOver = game.isLevelFinish = true;
		Engine.Run(1);
		Assert.True(game.gameOverDialogue.activeSelf);
		Assert.False(game.successDialogue.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
	}

	[Fact]
	public void SuccessPaysOnceAndOpensTheNextLevelButNeverLowersLevelOpen()
	{
		GameSetup game = Play.Level(2);
		PlayerPrefs.SetInt("LevelOpen", 2);
		game.isLevelFinish = true;
		// Five seconds of frames still pay 100 only once.
		Engine.Run(5);
		Assert.True(game.successDialogue.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
		// Finishing level 2 opens 3, and a stored 5 below is kept rather than lowered to 3.
		Assert.Equal(3, PlayerPrefs.GetInt("LevelOpen"));

		game = Play.Level(2);
		PlayerPrefs.SetInt("LevelOpen", 5);
		game.isLevelFinish = true;
		Engine.Frame(0.02f);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));
	}
}
