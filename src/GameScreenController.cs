using Dordevel.UI;
using UnityEngine;

/// <summary>
/// The level's screen: it starts the scene's LevelController. Its plain view writes what the
/// player would see to the log.
/// </summary>
public class GameScreenController : AbstractScreen
{
	private LevelInfo levelInfo;

	private CameraController mainCamera;

	/// <summary>
	/// args[0] is the LevelInfo to play.
	/// </summary>
	public override void Show(params object[] args)
	{
		base.Show(args);
		levelInfo = (LevelInfo)args[0];
		Debug.Log("Level " + levelInfo.name);
		Object.FindObjectOfType<LevelController>().Init(this, levelInfo);
	}

	public void ConnectWithGameObjects(CameraController mainCamera, TrolleyController trolley)
	{
		this.mainCamera = mainCamera;
	}

	public void OnSucceed(int stars)
	{
		mainCamera.SetCameraTo(levelInfo.FinalCameraPosition, levelInfo.FinalCameraRotation);
		Debug.Log("Level completed with " + stars + " stars");
	}

	public void ShowMessage(string text, bool autoHide, int delay, bool animated)
	{
		Debug.Log(text);
	}

	public void OnTrolleyFails()
	{
		Debug.Log("The trolley left the track");
	}

	public void OnLevelConnected()
	{
		Debug.Log("Track connected to the end station");
	}

	public void ResetControls()
	{
		Debug.Log("Track cleared");
	}
}
