using UnityEngine;

/// <summary>
/// The parks and the prefabs that levels are built from.
/// </summary>
public class ResourceLoader : MonoBehaviour
{
	public ParkInfo[] Parks;

	public CameraController MainCameraPrefab;

	public GameObject TrolleyPrefab;

	public GameObject StarPrefab;

	public RollercoasterNode[] HintPrefabs;

	public ParkInfo[] GetParksCollection()
	{
		return Parks;
	}

	public CameraController GetMainCameraPrefab()
	{
		return MainCameraPrefab;
	}
}
