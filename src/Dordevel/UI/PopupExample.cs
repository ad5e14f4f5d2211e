/*
 * Popup that either shows SecondScreen or closes through the controller's GoBack.
 */
using UnityEngine;
using Dordevel.UI;

namespace Dordevel.UI
{
	public class PopupExample : AbstractPopup
	{
		public PopupExample() : base()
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

		public void Close()
		{
			// Goes through the static controller rather than this popup's own back handler.
			Dordevel.UI.ScreenController.GoBack();
		}

		public void GoNext()
		{
			Dordevel.UI.ScreenController.Show<SecondScreen>();
		}
	}
}
