/*
 * Screen reached from SecondScreen that passes a string argument on to ForthScreen and shows
 * itself again on Return.
 */
using UnityEngine;
using Dordevel.UI;

namespace Dordevel.UI
{
	public class ThirdScreen : AbstractScreen
	{
		public ThirdScreen() : base()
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
			// ForthScreen.Show casts args[0] to a string, so this value must stay a string.
			ScreenController.Show<ForthScreen>(new object[] { "This is argument!" }, null);
		}

		public void GoBack()
		{
			OnBackPressed();
		}
	}
}
