using Dordevel.UI;
using UnityEngine;

/// <summary>
/// Plain view of the parks: title, price and whether it is bought.
/// </summary>
public class ParksListScreenController : AbstractScreen
{
	public override void Show(params object[] args)
	{
		base.Show(args);
		foreach (ParkInfo park in ServiceLocator.Instance.ResourceLoader.GetParksCollection())
		{
			Debug.Log("Park " + park.Title + ": price " + park.Price + (park.GetSaveInfo().IsBuyed ? ", bought" : ""));
		}
	}
}
