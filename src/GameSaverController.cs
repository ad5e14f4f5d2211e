/*
 * Keeps a single instance alive across scene loads. The first instance loads player data on wake,
 * and player data is saved whenever the app loses focus or quits.
 */
using System;
using Dordevel;
using UnityEngine;

public class GameSaverController : MonoBehaviour
{
	private static GameSaverController instance;

	private void Awake()
	{
		if (instance != null && !object.ReferenceEquals(instance, this))
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		PlayerData.Init();
	}

	private void OnApplicationFocus(bool focus)
	{
		if (!focus)
		{
			PlayerData.Save();
		}
	}

	private void OnApplicationQuit()
	{
		OnApplicationFocus(false);
	}
}
