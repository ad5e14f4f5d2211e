// The start. Unity is the host and is not rebuilt here, so this program does the engine's part:
// it builds the first scene from blank placeholders, delivers the player's taps (the public calls
// that the game's buttons make) and runs frames. The game prints what happens.
using System;
using System.IO;
using Dordevel.UI;
using UnityEngine;

Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
Placeholders game = new Placeholders();
game.BuildFirstScene();
StandIn.Frame(1f / 60f);

Console.WriteLine("== The game starts with " + Dordevel.PlayerData.Coins + " coins: the parks list");
ScreenController.Show<LoaderScreen>();
StandIn.Run(1f);

Console.WriteLine("== The player chooses " + game.Level1.name);
ScreenController.Show<LoaderScreen>(new object[] { game.Level1 });
StandIn.Run(1f);

Console.WriteLine("== The player places three straight pieces");
LevelController level = UnityEngine.Object.FindObjectOfType<LevelController>();
for (int i = 0; i < 3; i++)
{
	level.OnNodeCreate(game.Straight);
	StandIn.Frame(1f / 60f);
}

Console.WriteLine("== The player taps play");
level.OnPlay();
StandIn.Run(5f);

Console.WriteLine("== Back to the park's levels");
ScreenController.Show<LoaderScreen>(new object[] { game.Level1, false });
StandIn.Run(1f);

Console.WriteLine("== The app goes to the background");
StandIn.Send("OnApplicationFocus", false);
StandIn.Send("OnApplicationPause", true);

Console.WriteLine("== The app quits");
Application.Quit();
