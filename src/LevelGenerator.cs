using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a level's stars and its saved track.
/// </summary>
public static class LevelGenerator
{
	/// <summary>
	/// A star at each of the level's star positions, marked collected from the save.
	/// </summary>
	public static List<GameObject> GenerateStars(LevelInfo levelInfo)
	{
		List<GameObject> stars = new List<GameObject>();
		bool[] collected = levelInfo.GetSaveInfo().StarCollected;
		for (int i = 0; i < levelInfo.StarPosition.Length; i++)
		{
			GameObject star = UnityEngine.Object.Instantiate(ServiceLocator.Instance.ResourceLoader.StarPrefab);
			star.transform.position = levelInfo.StarPosition[i];
			star.GetComponent<StarController>().IsCollected = collected != null && i < collected.Length && collected[i];
			stars.Add(star);
		}
		return stars;
	}

	/// <summary>
	/// Places the saved pieces again: onCreate gets the level's prefab for each saved id, with
	/// created set.
	/// </summary>
	public static void GenerateNodes(LevelInfo levelInfo, Action<RollercoasterNode, bool> onCreate)
	{
		string[] nodeIds = levelInfo.GetSaveInfo().Nodes;
		if (nodeIds == null)
		{
			return;
		}
		foreach (string id in nodeIds)
		{
			foreach (LevelInfo.RollercoasterNodeCount count in levelInfo.Nodes)
			{
				if (string.Equals(count.Node.Id, id))
				{
					onCreate(count.Node, true);
					break;
				}
			}
		}
	}
}
