/*
 * Animates a collectible star that bobs and spins in an endless back-and-forth loop. Each star
 * starts at a random angle, so stars move out of step. On collection the star swaps in a particle
 * burst and destroys itself half a second later.
 */
using DG.Tweening;
using UnityEngine;

public class StarController : MonoBehaviour
{
	public Transform Holder;

	public MeshRenderer Star;

	public ParticleSystem Particles;

	public Material Normal;

	public Material Collected;

	private bool isCollected;
	public bool IsCollected
	{
		get
		{
			return isCollected;
		}
		set
		{
			// The material follows the flag, so setting it also updates the look.
			Star.material = (value ? Collected : Normal);
			isCollected = value;
		}
	}

	private Sequence tween;

	private float offset;

	private void Awake()
	{
		Star.gameObject.SetActive(true);
		Particles.gameObject.SetActive(false);
		offset = Random.Range(0f, 360f);
		Holder.localEulerAngles = new Vector3(0f, offset, 0f);
		tween = DOTween.Sequence();
		tween.Append(Holder.DOLocalMoveY(0.5f, 2f));
		tween.Join(Holder.DOLocalRotate(new Vector3(0f, 360f + offset, 0f), 2f, RotateMode.LocalAxisAdd));
		// A loop count of -1 repeats forever, and Yoyo plays each cycle backwards, so the holder
		// rises to local height 0.5 and returns.
		tween.SetLoops(-1, LoopType.Yoyo);
		tween.Play();
	}

	/// <summary>
	/// Returns true only when the star is not already marked collected, and marks it. The mesh is
	/// hidden either way.
	/// </summary>
	public bool Collect()
	{
		Star.gameObject.SetActive(false);
		if (IsCollected)
		{
			return false;
		}
		IsCollected = true;
		if (tween != null)
		{
			// The looping sequence is stopped before the object is destroyed.
			tween.Kill();
		}
		Star.gameObject.SetActive(false);
		Particles.gameObject.SetActive(true);
		Particles.Clear();
		Particles.Play();
		Destroy(gameObject, 0.5f);
		return true;
	}
}
