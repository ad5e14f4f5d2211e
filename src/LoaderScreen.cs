/*
 * Routes to the park list, a park's level list or a level's game scene according to its show
 * arguments, swapping the music to match.
 */
using UnityEngine;
using Dordevel.UI;
using DG.Tweening;

public class LoaderScreen : AbstractScreen {

	public override void Show(object[] args = null)
	{
		base.Show(args);

		// With no arguments, it returns to the park list.
		if (args == null) 
		{
			SoundController.Stop("gameMusic");
			SoundController.Play("menuMusic", true, false);
			ScreenController.Show<ParksListScreenController>(null, "Menu");
			return;
		}
		LevelInfo levelInfo = (LevelInfo)args [0];
		// A false second argument returns to the park's level list; a true or absent flag starts
		// the level's scene.
		if (args.Length > 1 && !(bool)args[1])
		{
			SoundController.Stop("gameMusic");
			SoundController.Play("menuMusic", true, false);
			ScreenController.Show<ParkLevelsScreenController>(new object[]{levelInfo.ParkInfo}, "Menu");
		}
		else
		{
			SoundController.Stop("menuMusic");
			SoundController.Play("gameMusic", true, false);
			ScreenController.Show<GameScreenController>(args, levelInfo.SceneName);
		}
	}
}
