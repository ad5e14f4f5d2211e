namespace Dordevel.UI
{
	/// <summary>
	/// Shows over the current screen without hiding it, and goes into the back history.
	/// </summary>
	public abstract class AbstractPopup : AbstractScreen
	{
	}
}
