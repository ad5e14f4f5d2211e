using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Dordevel
{
	/// <summary>
	/// The player's progress, kept in one JSON file in Application.persistentDataPath.
	/// </summary>
	public static class PlayerData
	{
		[Serializable]
		private class SaveData
		{
			public long Coins;

			public long LastTimeCoinsGot;

			public List<LevelInfo.LevelSaveInfo> LevelsProgress = new List<LevelInfo.LevelSaveInfo>();

			public List<ParkInfo.ParkSaveInfo> ParksSaves = new List<ParkInfo.ParkSaveInfo>();

			public List<LevelInfo.LevelInfoCreated> CreatedLevels = new List<LevelInfo.LevelInfoCreated>();
		}

		private static SaveData data = new SaveData();

		private static string FilePath
		{
			get
			{
				return Path.Combine(Application.persistentDataPath, "save.json");
			}
		}

		public static long Coins
		{
			get
			{
				return data.Coins;
			}
			set
			{
				data.Coins = value;
			}
		}

		public static long LastTimeCoinsGot
		{
			get
			{
				return data.LastTimeCoinsGot;
			}
			set
			{
				data.LastTimeCoinsGot = value;
			}
		}

		public static List<LevelInfo.LevelSaveInfo> LevelsProgress
		{
			get
			{
				return data.LevelsProgress;
			}
		}

		public static List<ParkInfo.ParkSaveInfo> ParksSaves
		{
			get
			{
				return data.ParksSaves;
			}
		}

		/// <summary>
		/// The levels made in the in-game editor whose title starts with the park's prefix.
		/// </summary>
		public static List<LevelInfo.LevelInfoCreated> GetCreatedLevels(string prefix)
		{
			return data.CreatedLevels.FindAll(created => created.Title.StartsWith(prefix, StringComparison.Ordinal));
		}

		/// <summary>
		/// Replaces the created level with the same title, else adds it.
		/// </summary>
		public static void SaveLevel(LevelInfo.LevelInfoCreated created)
		{
			int index = data.CreatedLevels.FindIndex(saved => saved.Title == created.Title);
			if (index >= 0)
			{
				data.CreatedLevels[index] = created;
			}
			else
			{
				data.CreatedLevels.Add(created);
			}
		}

		/// <summary>
		/// Loads the save file; without one the player starts afresh.
		/// </summary>
		public static void Init()
		{
			data = File.Exists(FilePath) ? JsonUtility.FromJson<SaveData>(File.ReadAllText(FilePath)) : new SaveData();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonUtility.ToJson(data));
			Debug.Log("Progress saved to " + FilePath);
		}
	}
}
