/*
 * Menu screen that also shows the SuperButton panel each time it is shown, and opens SecondScreen
 * or the popup.
 */
using UnityEngine;
using Dordevel;
using Dordevel.UI;

namespace Dordevel.UI
{
	public class MainMenuScreen : AbstractScreen
	{
		public MainMenuScreen() : base()
		{
		}

		public override void Show(params object[] args)
		{
			base.Show(args);
			ScreenController.Show<SuperButton>();
		}

		protected override void Hide()
		{
			base.Hide();
		}

		// Return from any screen. Current one should appear again.
		public override void Return()
		{
			base.Return();
			this.Show(null);
		}

		public override void OnBackPressed()
		{
			// Replaces the base back handling, so pressing back here quits the application.
			Application.Quit();
		}

		public void GoToNext()
		{
			ScreenController.Show<SecondScreen>();
		}

		public void ShowPopup()
		{
			ScreenController.Show<PopupExample>();
		}
	}
}
