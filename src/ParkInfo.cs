/*
 * Describes a park asset: its price, sprites, level list and the level that unlocks it, with
 * per-park progress in PlayerData records matched by asset name. Levels tags each configured level
 * with this park. When LevelCreatedTitle is set, Levels puts levels generated from player-created
 * saves first, each cloned from the first configured level. That combined list is cached until
 * ResetCachedLevels clears it or one of its levels is destroyed. The coin doubler stores its
 * activation time and counts as active for a set window afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ParkInfo", menuName = "ParkInfo")]
public class ParkInfo : ScriptableObject
{
	[Serializable]
	public class ParkSaveInfo
	{
		public string Title;

		public long LastTimeDoubled;

		public bool IsBuyed;
	}

	public int Price = 10000;

	public string Title;

	public Sprite BackgroundSprite;

	public Sprite IconSprite;

	public bool IsEditorPark;

	public bool IsFirstPark;

	public bool IsLastPark;

	[SerializeField]
	private LevelInfo[] LevelsList;

	public LevelInfo OpenAfterLevel;

	public string LevelCreatedTitle;

	private ParkSaveInfo saveInfo;

	private List<LevelInfo> cachedLevels;

	public LevelInfo[] Levels
	{
		get
		{
			if (LevelsList == null)
			{
				return new LevelInfo[0];
			}
			for (int i = 0; i < LevelsList.Length; i++)
			{
				LevelsList[i].ParkInfo = this;
			}
			if (string.IsNullOrEmpty(LevelCreatedTitle))
			{
				return LevelsList;
			}
			if (cachedLevels != null && cachedLevels.Count > 0)
			{
				bool hasDestroyedLevel = false;
				for (int j = 0; j < cachedLevels.Count; j++)
				{
					// Unity's null check also matches destroyed objects, so a destroyed generated
					// level forces a rebuild.
					if (cachedLevels[j] == null)
					{
						hasDestroyedLevel = true;
					}
				}
				if (!hasDestroyedLevel)
				{
					return cachedLevels.ToArray();
				}
			}
			cachedLevels = new List<LevelInfo>();
			List<LevelInfo.LevelInfoCreated> createdLevels = Dordevel.PlayerData.GetCreatedLevels(LevelCreatedTitle);
			for (int k = 0; k < createdLevels.Count; k++)
			{
				// Needs at least one configured level to clone from.
				cachedLevels.Add(LevelInfo.Generate(LevelsList[0], createdLevels[k], this));
			}
			cachedLevels.AddRange(LevelsList);
			return cachedLevels.ToArray();
		}
	}

	public void ResetCachedLevels()
	{
		if (cachedLevels != null)
		{
			cachedLevels.Clear();
		}
		cachedLevels = null;
	}

	public float GetCoinsPerSeconds()
	{
		float coinsPerSecond = 0f;
		for (int i = 0; i < Levels.Length; i++)
		{
			if (Levels[i].IsInGameEditorLevel)
			{
				// This is integer division: a created level with 25 pieces adds 2, and one with 9
				// pieces adds nothing.
				coinsPerSecond += Levels[i].CreatedInfo.Nodes.Length / 10;
			}
			else
			{
				// A level paying 100 per second with 3 stars adds 75.
				coinsPerSecond += Levels[i].CoinsPerSeconds / 4f * Levels[i].GetSaveInfo().StarsCount;
			}
		}
		return coinsPerSecond;
	}

	public bool IsDoublerActivated()
	{
		// Both sides are in seconds taken from Constants.Timestamp.
		return Constants.Timestamp - GetSaveInfo().LastTimeDoubled < Constants.TimeToDoubleCoinsAfterVideo;
	}

	public void SetDoublerActivated()
	{
		GetSaveInfo().LastTimeDoubled = Constants.Timestamp;
	}

	public long GetDoublerStartTime()
	{
		return GetSaveInfo().LastTimeDoubled;
	}

	public ParkSaveInfo GetSaveInfo()
	{
		for (int i = 0; i < Dordevel.PlayerData.ParksSaves.Count; i++)
		{
			if (string.Equals(Dordevel.PlayerData.ParksSaves[i].Title, name))
			{
				saveInfo = Dordevel.PlayerData.ParksSaves[i];
				return saveInfo;
			}
		}
		saveInfo = new ParkSaveInfo
		{
			Title = name,
			LastTimeDoubled = 0L
		};
		Dordevel.PlayerData.ParksSaves.Add(saveInfo);
		return saveInfo;
	}
}
