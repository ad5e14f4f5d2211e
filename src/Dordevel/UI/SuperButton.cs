/*
 * Panel with no logic of its own, shown by MainMenuScreen whenever that screen shows.
 */
using UnityEngine;
using Dordevel.UI;

namespace Dordevel.UI
{
	public class SuperButton : AbstractPanel
	{
		public SuperButton() : base()
		{
		}

		public override void Show (params object[] args)
		{
			base.Show(args);
		}
	}
}
