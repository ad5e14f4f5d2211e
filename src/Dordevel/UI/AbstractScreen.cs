using UnityEngine;

namespace Dordevel.UI
{
	/// <summary>
	/// A screen of the framework. ScreenController keeps one of each, shows it and keeps it in the
	/// back history.
	/// </summary>
	public abstract class AbstractScreen : MonoBehaviour
	{
		public virtual void Show(params object[] args)
		{
			gameObject.SetActive(true);
		}

		protected virtual void Hide()
		{
			gameObject.SetActive(false);
		}

		internal void HideScreen()
		{
			Hide();
		}

		/// <summary>
		/// Called when the screen above this one goes back. It shows this screen again without Show.
		/// </summary>
		public virtual void Return()
		{
			gameObject.SetActive(true);
		}

		public virtual void OnBackPressed()
		{
			ScreenController.GoBack();
		}
	}
}
