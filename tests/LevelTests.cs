/*
 * Plays the example's levels through LevelController as its buttons would: a piece is OnNodeCreate
 * followed by one frame, and a ride is OnPlay followed by five simulated seconds. Checks read the
 * node list, the level's save info, objects found in the world, and printed lines. Calling
 * Output() with no check discards earlier lines, so the next check sees only what followed.
 */
using System.Linq;
using Dordevel;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Straight pieces that are not finalized are the ones a hint lays out; built pieces are not
	/// counted.
	/// </summary>
	static int HintPieces() => Object.FindObjectsOfType<RollercoasterNode>().Count(n => n.Id == "straight" && !n.IsFinalized);

	/// <summary>Straight pieces from the start station, then play.</summary>
	void Ride(LevelController level, int straights)
	{
		Place(level, game.Straight, straights);
		level.OnPlay();
		// Five seconds is 300 frames of 1/60 s, enough for the trolley to finish or fail the ride.
		StandIn.Run(5f);
	}

	[Fact]
	public void PiecesFromTheStartStationJoinTheEndStation()
	{
		LevelController level = OpenLevel(game.Level1);
		Place(level, game.Straight, 3);
		Assert.Equal(3, level.Nodes.Count);
		string output = Output();
		Assert.Contains("Track connected", output);
		Assert.Contains("[audio] connected", output);
		// Once the track is connected, the test expects undo to leave all three pieces in place.
		level.OnRemoveLast();
		Assert.Equal(3, level.Nodes.Count);
		level.OnDestroyButton();
		// The frame lets the clearing complete before the node list is checked.
		StandIn.Frame(1f / 60f);
		Assert.Empty(level.Nodes);
		Place(level, game.Straight, 3);
		Assert.Contains("Track connected", Output());
	}

	[Fact]
	public void LevelSceneWithoutGameScreenMakesOneAndStartsItsDummyLevel()
	{
		SceneManager.LoadScene("Park1Level");
		StandIn.Frame(1f / 60f);
		Assert.NotNull(Object.FindObjectOfType<GameScreenController>());
		Assert.Contains("level_start id=Level1", Output());
	}

	[Fact]
	public void EachPieceTypeHasABudgetThatUndoGivesBack()
	{
		LevelController level = OpenLevel(game.Level1);
		Place(level, game.Turn);
		// One turn plus three straights makes four nodes, so the fourth straight is refused and
		// the straight budget is three.
		Place(level, game.Straight, 4);
		Assert.Equal(4, level.Nodes.Count);
		level.OnRemoveLast();
		// Undo gives one straight back, so of these two only the first is placed and the count
		// stays at four.
		Place(level, game.Straight, 2);
		Assert.Equal(4, level.Nodes.Count);
	}

	[Fact]
	public void APieceThatCollidesStopsTheNextOneWithAMessage()
	{
		LevelController level = OpenLevel(game.Level1);
		// Four quarter turns close a circle; the fifth lies over the first.
		Place(level, game.Turn, 5);
		// This clears the output so that only the sixth turn's message is checked.
		Output();
		Place(level, game.Turn);
		Assert.Equal(5, level.Nodes.Count);
		Assert.Contains("The track collides", Output());
	}

	[Fact]
	public void SavedPiecesAreRebuiltAndConnectQuietly()
	{
		// Pieces written into the save before opening are rebuilt by the loader. The test expects
		// the connection to be reported, but with no sound and no analytics event.
		game.Level1.GetSaveInfo().Nodes = new[] { "straight", "straight", "straight" };
		LevelController level = OpenLevel(game.Level1);
		Assert.Equal(3, level.Nodes.Count);
		string output = Output();
		Assert.Contains("Track connected", output);
		Assert.DoesNotContain("[audio] connected", output);
		Assert.DoesNotContain("level_connected", output);
	}

	[Fact]
	public void RideToTheEndStationCompletesTheLevel()
	{
		LevelController level = OpenLevel(game.Level1);
		Ride(level, 3);
		LevelInfo.LevelSaveInfo save = game.Level1.GetSaveInfo();
		Assert.True(save.IsCompleted);
		Assert.Equal(new[] { "straight", "straight", "straight" }, save.Nodes);
		// One entry per star, and the single star was picked up on the ride.
		Assert.Equal(new[] { true }, save.StarCollected);
		Assert.Contains("Level completed with 1 stars", Output());
		// When the level ends, the main camera is expected to be at the level's final camera
		// position.
		Near(game.Level1.FinalCameraPosition, Object.FindObjectOfType<CameraController>().GetCamera().transform.position);
	}

	[Fact]
	public void RideOffTheTrackFailsAndGoesBackToTheStart()
	{
		LevelController level = OpenLevel(game.Level1);
		Ride(level, 2);
		Assert.False(game.Level1.GetSaveInfo().IsCompleted);
		Assert.Contains("[audio] oops", Output());
		TrolleyController trolley = Object.FindObjectOfType<TrolleyController>();
		// After a failed ride, the trolley is back at the start station and kinematic, so it no
		// longer falls.
		Near(level.StartNode.transform.position, trolley.transform.position);
		Assert.True(trolley.Body.isKinematic);
	}

	[Fact]
	public void StarsSpinAndACollectedStarCountsOnce()
	{
		LevelController level = OpenLevel(game.Level1);
		Transform holder = Object.FindObjectOfType<StarController>().Holder;
		StandIn.Run(1f);
		// After one second, the star's holder has moved up to between 0.2 and 0.3.
		Assert.InRange(holder.localPosition.y, 0.2f, 0.3f);
		Ride(level, 3);
		Assert.Contains("star_collected", Output());

		// The level is reopened and played with no pieces added. The star already saved is not
		// reported again, and StarsCount stays 1.
		Ride(OpenLevel(game.Level1), 0);
		Assert.DoesNotContain("star_collected", Output());
		Assert.Equal(1, game.Level1.GetSaveInfo().StarsCount);
	}

	[Fact]
	public void HintShowsTheNextPiecesOfTheCorrectWayUntilBuilt()
	{
		LevelController level = OpenLevel(game.Level1);
		Place(level, game.Straight);
		Assert.True(level.CanMakeHint());
		level.MakeHint();
		// A hint can be used only once per level.
		Assert.False(level.CanMakeHint());
		Assert.Equal(2, HintPieces());
		Place(level, game.Straight, 2);
		Assert.Contains("Good!", Output());
		// Building the hinted pieces replaces them, so none are left unfinalized.
		Assert.Equal(0, HintPieces());
	}

	[Fact]
	public void ALevelBuiltInTheEditorIsSavedIntoItsPark()
	{
		LevelController level = OpenLevel(game.EditorLevel);
		Assert.Contains("Popup: Build your own track", Output());
		Place(level, game.Straight, 10);
		level.SaveLevelToPark();
		PlayerData.Save();
		// Saving and then loading again shows that the new level survives a reload.
		PlayerData.Init();
		LevelInfo[] levels = game.EditorPark.Levels;
		// The saved track is placed first in the park's list, ahead of the editor level itself.
		Assert.StartsWith("MyTrack", levels[0].name);
		Assert.Same(game.EditorLevel, levels[1]);
		Assert.Equal(1f, game.EditorPark.GetCoinsPerSeconds());
	}
}
