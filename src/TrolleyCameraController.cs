/*
 * Follows a target after movement each frame: position is copied exactly, while rotation eases 20
 * percent of the remaining way per frame to smooth turns.
 */
using UnityEngine;

public class TrolleyCameraController : MonoBehaviour
{
	private Transform target;

	private void LateUpdate()
	{
		if (target != null)
		{
			transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, 0.2f);
			transform.position = target.position;
		}
	}

	public void SetTargetTransform(Transform transform)
	{
		target = transform;
		// Snaps to the target at once so the first frame does not start from the prefab position.
		base.transform.position = target.position;
	}

	public void SetCameraEnabled(bool enabled)
	{
		gameObject.SetActive(enabled);
	}

	public bool IsCameraEnabled()
	{
		return gameObject.activeSelf;
	}
}
