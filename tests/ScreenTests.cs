/*
 * Drives the screen system with ScreenController.Show and the example screens' own buttons.
 * Afterwards it checks which controllers exist, which music source plays and what was printed.
 */
using System.IO;
using System.Linq;
using Dordevel.UI;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	static T Shown<T>() where T : Object => Object.FindObjectOfType<T>();

	/// <summary>
	/// Single throws unless exactly one AudioSource uses a clip of that name, so a duplicated music
	/// source fails the test.
	/// </summary>
	static bool Playing(string sound) => Object.FindObjectsOfType<AudioSource>().Single(s => s.clip.name == sound).isPlaying;

	[Fact]
	public void LoaderShowsTheParksTheLevelOrTheParkLevels()
	{
		ScreenController.Show<LoaderScreen>();
		Assert.True(Playing("menuMusic"));
		Assert.NotNull(Shown<ParksListScreenController>());
		Assert.Contains("Park Steel Park: price 1000000", Output());

		ScreenController.Show<LoaderScreen>(new object[] { game.Level1 });
		Assert.True(Playing("gameMusic") && !Playing("menuMusic"));
		Assert.Null(Shown<ParksListScreenController>());
		Assert.NotNull(Shown<GameScreenController>());
		Assert.Contains("level_start id=Level1", Output());

		// With a second argument of false, the loader opens the level's park list instead of the
		// level. This means menu music, no game screen or level, and Level2 still locked.
		ScreenController.Show<LoaderScreen>(new object[] { game.Level1, false });
		Assert.True(Playing("menuMusic") && !Playing("gameMusic"));
		Assert.Null(Shown<GameScreenController>());
		Assert.Null(Shown<LevelController>());
		Assert.NotNull(Shown<ParkLevelsScreenController>());
		Assert.Contains("Level Level2: locked, 0 stars", Output());
	}

	[Fact]
	public void ExampleScreensGoForwardAndBack()
	{
		ScreenController.Show<MainMenuScreen>();
		MainMenuScreen main = Shown<MainMenuScreen>();
		Assert.NotNull(Shown<SuperButton>());
		main.ShowPopup();
		Shown<PopupExample>().Close();
		Assert.Null(Shown<PopupExample>());
		Assert.NotNull(Shown<MainMenuScreen>());
		Assert.NotNull(Shown<SuperButton>());

		main.ShowPopup();
		Shown<PopupExample>().GoNext();
		Assert.Null(Shown<MainMenuScreen>());
		Assert.Null(Shown<SuperButton>());
		Shown<SecondScreen>().GoToNext();
		Shown<ThirdScreen>().GoBack();
		Assert.Null(Shown<ThirdScreen>());
		Shown<SecondScreen>().GoToNext();
		Shown<ThirdScreen>().GoToNext();
		Assert.Contains("ForthScreen says: This is argument!", Output());
		Shown<ForthScreen>().GoToNext();
		Assert.Null(Shown<ForthScreen>());
		Assert.NotNull(Shown<SuperButton>());

		// Going back from the main menu is expected to write save.json into the persistent data
		// folder.
		main.OnBackPressed();
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "save.json")));
	}
}
