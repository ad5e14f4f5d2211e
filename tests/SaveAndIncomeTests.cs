using System;
using System.Reflection;
using Dordevel;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class SaveAndIncomeTests : GameTest
{
	[Fact]
	public void ProgressWrittenOnFocusLossOrQuitIsLoadedAtTheNextStart()
	{
		PlayerData.Coins = 1234;
		game.Level1.GetSaveInfo().IsCompleted = true;
		game.Level1.GetSaveInfo().StarCollected = new[] { true };
		game.Park2.GetSaveInfo().IsBuyed = true;
		PlayerData.SaveLevel(new LevelInfo.LevelInfoCreated { Title = "MyTrack1", Nodes = new[] { "turn" } });
		StandIn.Send("OnApplicationFocus", false);
		PlayerData.Init();
		Assert.Equal(1234, PlayerData.Coins);
		Assert.True(game.Level1.GetSaveInfo().IsCompleted);
		Assert.Equal(new[] { true }, game.Level1.GetSaveInfo().StarCollected);
		Assert.True(game.Park2.GetSaveInfo().IsBuyed);
		Assert.Equal("turn", PlayerData.GetCreatedLevels("MyTrack")[0].Nodes[0]);

		PlayerData.Coins = 7;
		Application.Quit();
		PlayerData.Init();
		Assert.Equal(7, PlayerData.Coins);

		// A second saver is destroyed before it loads the save again.
		PlayerData.Coins = 8;
		GameSaverController second = new GameObject("Game").AddComponent<GameSaverController>();
		StandIn.Frame(1f / 60f);
		Assert.True(second == null);
		Assert.Equal(8, PlayerData.Coins);
	}

	/// <summary>Coins credited by the next CoinSetter run, with Park1 earning 50 a second.</summary>
	long Credit(long lastAgo, long doublerAgo)
	{
		game.Level1.GetSaveInfo().StarsCount = 2;
		PlayerData.LastTimeCoinsGot = Constants.Timestamp - lastAgo;
		game.Park1.GetSaveInfo().LastTimeDoubled = doublerAgo == 0 ? 0 : Constants.Timestamp - doublerAgo;
		long before = PlayerData.Coins;
		// The call that CoinSetter's InvokeRepeating makes every 5 seconds.
		typeof(CoinSetter).GetMethod("AddCoins", BindingFlags.Instance | BindingFlags.NonPublic, Type.EmptyTypes).Invoke(Object.FindObjectOfType<CoinSetter>(), null);
		return PlayerData.Coins - before;
	}

	[Fact]
	public void IdleIncomeCreditsEveryParkSinceTheLastTime()
	{
		Assert.False(game.Level2.IsUnlocked());
		Assert.InRange(Credit(3600, 0), 180000, 180050);
		game.Level1.GetSaveInfo().IsCompleted = true;
		Assert.True(game.Level2.IsUnlocked());
		Assert.False(game.Park1.IsDoublerActivated());
		game.Park1.SetDoublerActivated();
		Assert.True(game.Park1.IsDoublerActivated());
	}

	[Fact]
	public void DoublerAppliesOnlyInsideItsWindow()
	{
		Assert.InRange(Credit(3600, 3600), 270000, 270075);
		// The doubler ended long before the interval: plain rate.
		Assert.InRange(Credit(100, 20100), 5000, 5075);
		// The doubler started inside the interval: 50 s plain, then 50 s doubled.
		Assert.InRange(Credit(100, 50), 6250, 6325);
	}

	[Fact]
	public void PausingSchedulesTheNextParkReminderAndReturningCancelsIt()
	{
		game.Level1.GetSaveInfo().IsCompleted = true;
		game.Level1.GetSaveInfo().StarsCount = 2;
		PlayerData.Coins = game.Park2.Price - 5000;
		StandIn.Send("OnApplicationPause", true);
		Assert.Contains("scheduled in 100 s", Output());
		StandIn.Send("OnApplicationPause", false);
		Assert.Contains("all cancelled", Output());

		// With the next park affordable there is nothing to remind of.
		PlayerData.Coins = game.Park2.Price;
		StandIn.Send("OnApplicationPause", true);
		Assert.DoesNotContain("scheduled", Output());
	}
}
