/*
 * Places a support and shows its moving part only when the support stands above height 5, pinning
 * that part at world height -0.7.
 */
using UnityEngine;

public class SupportController : MonoBehaviour
{
	[SerializeField]
	private Transform Moving;

	private void Start()
	{
		Place(transform.position);
	}

	public void Place(Vector3 pos)
	{
		transform.position = pos;
		if (Moving != null)
		{
			Moving.gameObject.SetActive(transform.position.y > 5f);
			Moving.transform.position = new Vector3(Moving.transform.position.x, -0.7f, Moving.transform.position.z);
		}
	}
}
