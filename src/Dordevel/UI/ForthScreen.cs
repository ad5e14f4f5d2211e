/*
 * Screen that logs its first show argument, reached from ThirdScreen and leading on to
 * MainMenuScreen.
 */
using UnityEngine;

namespace Dordevel.UI
{
	public class ForthScreen : AbstractScreen
	{
		public ForthScreen() : base()
		{
		}

		public override void Show(params object[] args)
		{
			base.Show(args);
			// Return calls Show(null), which leaves the args array null.
			if (args != null && args.Length > 0)
			{
				// A first argument that is not a string makes this cast throw.
				Debug.Log("ForthScreen says: " + (string)args[0]);
			}
			else
			{
				Debug.Log("ForthScreen says nothing!");
			}

		}

		public override void Return()
		{
			base.Return();
			this.Show(null);
		}

		public void GoToNext()
		{
			ScreenController.Show<MainMenuScreen>(null, "ExampleScene");
		}

		public void GoBack()
		{
			OnBackPressed();
		}
	}
}
