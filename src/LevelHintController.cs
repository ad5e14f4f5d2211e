/*
 * Shows up to three hint track pieces that continue the player's track along the level's correct
 * route. CreateHint walks the placed nodes while their ids match the start of the route. It then
 * instantiates hint prefabs for the next route ids, fitting each one onto the previous piece's
 * end. Hint pieces stay in shared static state until Reset destroys them, or until
 * CheckAndResetHint sees the player's track ending where the hints end.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LevelHintController
{
	private const int HintSize = 3;

	private static LinkedList<RollercoasterNode> hintNodes = new LinkedList<RollercoasterNode>();

	public static void Reset()
	{
		foreach (RollercoasterNode node in hintNodes)
		{
			Object.Destroy(node.gameObject);
		}
		hintNodes.Clear();
	}

	public static bool CanMakeHint(LevelInfo levelInfo, LinkedList<RollercoasterNode> nodes)
	{
		// Only one set of hints may exist at a time, and routes shorter than three ids never get
		// hints.
		if (hintNodes.Count > 0)
		{
			return false;
		}
		if (levelInfo.CorrectWay == null || levelInfo.CorrectWay.Length < 3)
		{
			return false;
		}
		return true;
	}

	public static void CreateHint(LevelInfo levelInfo, LinkedList<RollercoasterNode> nodes, RollercoasterNode firstNode)
	{
		if (!CanMakeHint(levelInfo, nodes))
		{
			return;
		}
		RollercoasterNode lastNode = firstNode;
		int matchedCount = 0;
		foreach (RollercoasterNode node in nodes)
		{
			if (matchedCount < levelInfo.CorrectWay.Length && string.Equals(levelInfo.CorrectWay[matchedCount], node.Id))
			{
				lastNode = node;
				matchedCount++;
				continue;
			}
			break;
		}
		// With a 7-id route and 2 matched nodes, ids 2 to 4 get pieces; with 6 matched nodes, only
		// id 6 does.
		for (int i = matchedCount; i < Mathf.Min(levelInfo.CorrectWay.Length, matchedCount + HintSize); i++)
		{
			GameObject prefab = FindPrefabFor(levelInfo.CorrectWay[i]);
			GameObject hintObject = Object.Instantiate(prefab);
			RollercoasterNode hintNode = hintObject.GetComponent<RollercoasterNode>();
			hintNode.Init(lastNode.GetEnd());
			hintNodes.AddLast(hintNode);
			lastNode = hintNode;
		}
	}

	public static bool CheckAndResetHint(LinkedList<RollercoasterNode> nodes)
	{
		if (hintNodes.Count == 0)
		{
			return false;
		}
		if (nodes.Count == 0)
		{
			return false;
		}
		// This compares squared distance, so ends within 0.1 units count as the same spot.
		if ((nodes.Last.Value.GetEnd().position - hintNodes.Last.Value.GetEnd().position).sqrMagnitude < 0.01f)
		{
			Reset();
			return true;
		}
		return false;
	}

	private static GameObject FindPrefabFor(string id)
	{
		if (ServiceLocator.Instance.ResourceLoader.HintPrefabs == null)
		{
			return null;
		}
		for (int i = 0; i < ServiceLocator.Instance.ResourceLoader.HintPrefabs.Length; i++)
		{
			if (string.Equals(ServiceLocator.Instance.ResourceLoader.HintPrefabs[i].Id, id))
			{
				return ServiceLocator.Instance.ResourceLoader.HintPrefabs[i].gameObject;
			}
		}
		return null;
	}
}
