using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Dordevel.UI
{
	/// <summary>
	/// Keeps one instance of each screen, made on a kept GameObject on first use. Showing a screen
	/// hides every other one; popups and panels show over them. Screens and popups go into the back
	/// history.
	/// </summary>
	public static class ScreenController
	{
		private static readonly Dictionary<Type, AbstractScreen> screens = new Dictionary<Type, AbstractScreen>();

		private static readonly List<AbstractScreen> history = new List<AbstractScreen>();

		public static void Show<T>(object[] args = null, string sceneName = null) where T : AbstractScreen
		{
			if (sceneName != null)
			{
				SceneManager.LoadScene(sceneName);
			}
			AbstractScreen screen;
			if (!screens.TryGetValue(typeof(T), out screen) || screen == null)
			{
				screen = new GameObject(typeof(T).Name).AddComponent<T>();
				UnityEngine.Object.DontDestroyOnLoad(screen);
				screens[typeof(T)] = screen;
			}
			if (!(screen is AbstractPopup) && !(screen is AbstractPanel))
			{
				foreach (AbstractScreen other in screens.Values)
				{
					if (other != screen && other != null && other.gameObject.activeSelf)
					{
						other.HideScreen();
					}
				}
			}
			if (!(screen is AbstractPanel))
			{
				// A screen shown again moves to the top, so the history holds each screen once.
				history.RemoveAll(s => s == null || s == screen);
				history.Add(screen);
			}
			screen.Show(args);
		}

		/// <summary>
		/// Hides the top entry of the history and returns to the one under it.
		/// </summary>
		public static void GoBack()
		{
			if (history.Count == 0)
			{
				return;
			}
			history[history.Count - 1].HideScreen();
			history.RemoveAt(history.Count - 1);
			if (history.Count > 0)
			{
				history[history.Count - 1].Return();
			}
		}
	}
}
