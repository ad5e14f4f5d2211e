/*
 * Screen opened from the menu or the popup; it moves on to ThirdScreen and shows itself again on
 * Return.
 */
using UnityEngine;
using Dordevel.UI;

namespace Dordevel.UI
{
	public class SecondScreen : AbstractScreen
	{
		public SecondScreen() : base()
		{
		}

		public override void Show(params object[] args)
		{
			base.Show(args);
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

		public void GoToNext()
		{
			// Passes no arguments and the string "ExampleScene2" to the controller.
			ScreenController.Show<ThirdScreen>(null, "ExampleScene2");
		}

		public void GoBack()
		{
			OnBackPressed();
		}
	}
}
