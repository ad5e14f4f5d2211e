/*
 * Describes one level as an asset: its scene, allowed track pieces with counts, correct route,
 * star and camera placement, and links to the next and the required level. Progress lives in
 * per-level save records in PlayerData, matched by the asset's name. GetSaveInfo returns the
 * matching record or creates one, so every level has a record after its first lookup. Generate
 * clones a template for a level built in the in-game editor and marks that level completed.
 */
using System;
using UnityEngine;
using Dordevel;

[CreateAssetMenu(fileName = "LevelInfo", menuName = "Level Info")]
public class LevelInfo : ScriptableObject
{
	[Serializable]
	public class LevelSaveInfo
	{
		public string Title;

		public bool IsCompleted;

		public int StarsCount;

		public bool[] StarCollected;

		public string[] Nodes;
	}

	[Serializable]
	public class RollercoasterNodeCount
	{
		public RollercoasterNode Node;

		public string NodeId;

		public int Count;

		/// <summary>
		/// Counts pieces placed so far; Reset sets it back to zero for every entry.
		/// </summary>
		[HideInInspector]
		public int UsedCount;
	}

	[Serializable]
	public class LevelInfoCreated
	{
		public string Title;

		public string ScneneName;

		public string[] Nodes;
	}

	public string SceneName = "Park1Level";

	public float CoinsPerSeconds = 100f;

	public bool ShowHintButton = true;

	[Tooltip("If show Undo button at this level?")]
	public bool ShowUndoButton = true;

	[HideInInspector]
	public ParkInfo ParkInfo;

	public RollercoasterNodeCount[] Nodes;

	public LevelInfo NextLevel;

	public LevelInfo DependsOnLevel;

	public string[] CorrectWay;

	public Vector3 EndNodePosition;

	public Vector3 EndNodeRotation;

	public Vector3[] StarPosition;

	public Vector3 FinalCameraPosition;

	public Vector3 FinalCameraRotation;

	public GameObject FireworksPrefab;

	public Vector3 FireworksPosition;

	public Vector3 FireworksRotation;

	public bool ShowTutor;

	public bool ShowCameraTutor;

	public LevelInfoCreated CreatedInfo;

	public bool IsEditorLevel;

	public bool IsInGameEditorLevel;

	private LevelSaveInfo saveInfo;

	public void Reset()
	{
		if (Nodes == null)
		{
			return;
		}
		for (int i = 0; i < Nodes.Length; i++)
		{
			Nodes[i].UsedCount = 0;
		}
	}

	public bool IsUnlocked()
	{
		// A level with no prerequisite is always open. Otherwise it opens once the prerequisite's
		// record is completed, and checking creates that record if it is missing.
		return DependsOnLevel == null || DependsOnLevel.GetSaveInfo().IsCompleted;
	}

	public LevelSaveInfo GetSaveInfo()
	{
		for (int i = 0; i < PlayerData.LevelsProgress.Count; i++)
		{
			// Records are keyed by asset name, so renaming a level points it at a different
			// record.
			if (string.Equals(PlayerData.LevelsProgress[i].Title, name))
			{
				saveInfo = PlayerData.LevelsProgress[i];
				return saveInfo;
			}
		}
		saveInfo = new LevelSaveInfo
		{
			Title = name
		};
		// The new record joins the shared list, so later lookups return this same object.
		PlayerData.LevelsProgress.Add(saveInfo);
		return saveInfo;
	}

	public static LevelInfo Generate(LevelInfo template, LevelInfoCreated createdInfo, ParkInfo parkInfo)
	{
		// Works on a copy so the template keeps its values. The name is set before the save record
		// is fetched, because GetSaveInfo keys on it.
		LevelInfo levelInfo = Instantiate(template);
		levelInfo.ParkInfo = parkInfo;
		levelInfo.SceneName = createdInfo.ScneneName;
		levelInfo.IsInGameEditorLevel = true;
		levelInfo.CreatedInfo = createdInfo;
		levelInfo.name = createdInfo.Title;
		levelInfo.GetSaveInfo().Nodes = createdInfo.Nodes;
		levelInfo.GetSaveInfo().IsCompleted = true;
		return levelInfo;
	}
}
