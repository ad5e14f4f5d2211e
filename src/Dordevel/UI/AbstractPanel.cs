namespace Dordevel.UI
{
	/// <summary>
	/// Shows over the current screen without hiding it and stays out of the back history.
	/// </summary>
	public abstract class AbstractPanel : AbstractScreen
	{
	}
}
