using UnityEngine;

/// <summary>
/// Gives the game's services. It sits on the kept "Game" object.
/// </summary>
public class ServiceLocator : MonoBehaviour
{
	public static ServiceLocator Instance { get; private set; }

	public ResourceLoader ResourceLoader;

	public PopupController PopupController;

	private void Awake()
	{
		Instance = this;
	}
}
