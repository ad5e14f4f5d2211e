/*
 * Moves the object this component sits on, a camera holder, toward a target point every
 * LateUpdate, while the child Camera slides toward a local offset straight back along Z. The
 * holder also turns slowly around its up axis. CenterCameraTo and AttachCameraTo choose the
 * target. DetachAndMove, Rotate and OffsetY let input take over position, rotation and height.
 * SetCameraTo sets forcePosition, which freezes all of this until CenterCameraTo clears it. Init
 * must run first, because LateUpdate does nothing while gameScreenController is null.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	GameScreenController gameScreenController;

    Camera camera;

    /// <summary>
    /// Point the holder moves to when there is no targetTransform: the average of the positions
    /// passed to CenterCameraTo.
    /// </summary>
    Vector3 target;
    /// <summary>
    /// Local position the camera eases toward inside the holder; its Z is minus the distance chosen
    /// in CenterCameraTo.
    /// </summary>
    Vector3 targetCameraShift;
    Quaternion targetAngle;
    Transform targetTransform; 
    float offsetY;
    bool detachedFromTransform = false;
    bool detachedRotation = false;
    bool forcePosition = false;
    Vector3 detachedCameraPosition;

    Transform cameraHolderTransform;
    Transform cameraTransform;

    /// <summary>
    /// Caches the Transform on first use so later calls skip the component lookup.
    /// </summary>
    Transform GetTransform() { 
        return cameraHolderTransform ?? (cameraHolderTransform = transform); 
    }

    Transform GetCameraTransform() {
        // Needs camera, so it only works after Init has run GetComponentInChildren.
        return cameraTransform ?? (cameraTransform = camera.transform);
    }

    public Camera GetCamera()
    {
        return camera;
    }

    public void Init (GameScreenController gameScreenController) {
		this.gameScreenController = gameScreenController;
        targetAngle = GetTransform().rotation;
        detachedRotation = false;
        offsetY = 0;

        camera = GetComponentInChildren<Camera>();
    }

    /// <summary>
    /// Moves the camera directly rather than the holder; forcePosition then makes LateUpdate,
    /// DetachAndMove and Rotate return early.
    /// </summary>
    public void SetCameraTo(Vector3 position, Vector3 rotation) {
        forcePosition = true;
        GetCameraTransform().position = position;
        GetCameraTransform().eulerAngles = rotation;
    }

    public void AttachCameraTo(Transform t) {
        CenterCameraTo(new Transform[] { t });
        // Set after CenterCameraTo, because that call resets targetTransform to null.
        targetTransform = t;
    }

    /// <summary>
    /// Example: transforms at (0,0,0) and (20,0,0) give target (10,0,0). Their distance of 20 beats
    /// the floor of 15, so the shift is (0,0,-20). A single transform keeps the distance at 15 and
    /// keeps the current targetAngle.
    /// </summary>
    public void CenterCameraTo(Transform[] transforms) {
        float maxDistance = 15f;
        Vector3 pos = Vector3.zero;
        for (int q = 0; q < transforms.Length; q++) {
            pos += transforms[q].position;
            for (int i = 0; i < transforms.Length; i++) {
                float distance = (transforms[q].position - transforms[i].position).magnitude;
                if (distance > maxDistance) {
                    maxDistance = distance;
                }
            }
        }

        targetTransform = null;
        target = pos / transforms.Length;
        targetCameraShift = new Vector3(0, 0, -maxDistance);
        detachedFromTransform = false;
        forcePosition = false;
        offsetY = 0;

        if (transforms.Length > 1) {
            targetAngle = Quaternion.identity;
        }
    }

    void LateUpdate() {
		if (gameScreenController == null) {
			return;
		}

        if (forcePosition) {
            return;
        }

        if (detachedFromTransform) {
            // Each frame covers 10% of the remaining gap. offsetY is added on top of the dragged
            // position.
            GetTransform().position = Vector3.Lerp(GetTransform().position, detachedCameraPosition + new Vector3(0, offsetY, 0), 0.1f); 
        } else {
            GetTransform().position = Vector3.Lerp(GetTransform().position, targetTransform == null ? target + new Vector3(0, offsetY, 0) : targetTransform.position + new Vector3(0, offsetY, 0), 0.1f); 
        }
        GetCameraTransform().localPosition = Vector3.Lerp(GetCameraTransform().localPosition, targetCameraShift, 0.1f);
        if (!detachedRotation) {
            // Spins the target 10 degrees per second while the rotation is not taken over by
            // Rotate.
            targetAngle = targetAngle * Quaternion.AngleAxis(10 * Time.deltaTime, Vector3.up);
        } 
        GetTransform().rotation = Quaternion.Lerp(GetTransform().rotation, targetAngle, 0.2f); 
    }

    public void DetachAndMove(Vector2 delta) {
        if (forcePosition) {
            return;
        }
        detachedFromTransform = true;
        // offsetY is taken off here because LateUpdate adds it back. The drag delta is scaled by
        // 1/10 and turned by the holder's rotation plus 225 degrees of yaw, then moved in the
        // horizontal plane.
        detachedCameraPosition = GetTransform().position
                                - new Vector3(0, offsetY, 0)
                                + (GetTransform().rotation * Quaternion.Euler(0, 225, 0) * (new Vector3(delta.x, 0, delta.y) / 10));
    }

    public void Rotate(Quaternion rotation) {
        if (forcePosition) {
            return;
        }
        detachedRotation = true;
        // Builds on the current rotation, not the previous target. Auto-spin stays off until Init
        // resets detachedRotation.
        targetAngle = GetTransform().rotation * rotation;
    }

    public void OffsetY(float value) {
        // Example: offsetY 18 plus 5 clamps to 20, and -8 minus 5 clamps to -10.
        offsetY = Mathf.Clamp(offsetY + value, -10, 20);
    }

    public void SetEnabled(bool enabled) {
        gameObject.SetActive(enabled);
    }

    public bool IsEnabled() {
        
        return gameObject.activeSelf;
    }
}
