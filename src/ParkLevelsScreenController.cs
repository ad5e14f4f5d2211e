using Dordevel.UI;
using UnityEngine;

/// <summary>
/// Plain view of a park's levels (args[0] is the ParkInfo): name, unlocked and stars.
/// </summary>
public class ParkLevelsScreenController : AbstractScreen
{
	public override void Show(params object[] args)
	{
		base.Show(args);
		foreach (LevelInfo level in ((ParkInfo)args[0]).Levels)
		{
			Debug.Log("Level " + level.name + (level.IsUnlocked() ? ": unlocked, " : ": locked, ") + level.GetSaveInfo().StarsCount + " stars");
		}
	}
}
