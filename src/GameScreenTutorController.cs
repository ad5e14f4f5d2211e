/*
 * Shows and hides five tutorial panels. Each panel is a CanvasGroup: all are deactivated in Awake,
 * showing activates one and fades it from alpha 0 to 1 over one second, and cancelling deactivates
 * it at once. Only the node tip is delayed, through Invoke.
 */
using DG.Tweening;
using UnityEngine;

public class GameScreenTutorController : MonoBehaviour
{
    public CanvasGroup NodeTip;
    public CanvasGroup PlayTip;
    public CanvasGroup CameraTip;
    public CanvasGroup DestroyTip;
    public CanvasGroup HintTip;

    void Awake() {
        CancelTip(NodeTip);
        CancelTip(PlayTip);
        CancelTip(CameraTip);
        CancelTip(DestroyTip);
        CancelTip(HintTip);
    }

    public void ShowNodeTip() {
        // The panel appears after the 2-second Invoke plus the tween's own 2-second delay, and is
        // fully visible about 5 seconds after the call.
        Invoke("ShowNodeTipInt", 2f);
    }

    private void ShowNodeTipInt() {
        ShowTip(NodeTip, 2f);
    }

    public void CancelNodeTip() {
        CancelTip(NodeTip);
        // Drops the pending ShowNodeTipInt so a cancelled tip does not reappear later.
        // CancelInvoke with no arguments cancels every pending Invoke on this component.
        CancelInvoke();
    }

    public void ShowPlayTip() {
        ShowTip(PlayTip);
    }

    public void ShowDestroyTip() {
        ShowTip(DestroyTip);
    }

    public void ShowHintTip() {
        ShowTip(HintTip);
    }

    public void CancelPlayTip() {
        CancelTip(PlayTip);
    }

    public void ShowCameraTip() {
        ShowTip(CameraTip);
    }

    public void CancelCameraTip() {
        CancelTip(CameraTip);
    }

    public void CancelDestroyTip() {
        CancelTip(DestroyTip);
    }

    public void CancelHintTip() {
        CancelTip(HintTip);
    }

    private void ShowTip(CanvasGroup canvasGroup, float delay = 0) {
        canvasGroup.gameObject.SetActive(true);
        // Resetting alpha first makes each repeat show fade in from fully transparent.
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1, 1).SetDelay(delay).Play();
    }

    private void CancelTip(CanvasGroup canvasGroup) {
        canvasGroup.gameObject.SetActive(false);
    }


 
}
