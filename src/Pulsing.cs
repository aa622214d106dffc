/*
 * Scales its object up and back without end, and restores the starting scale on stop.
 */
using DG.Tweening;
using UnityEngine;

// An endless yoyo scale pulse.
public class Pulsing : MonoBehaviour {

	public float scaleFactor = 1.1f;
	public float duration = 0.5f;

	Tween tween;
	Vector3 baseScale;

	public void StartPulsing() {
		// A second start is ignored, so baseScale keeps the scale from before pulsing began.
		if (tween != null) return;
		baseScale = transform.localScale;
		tween = transform.DOScale(baseScale * scaleFactor, duration).SetLoops(-1, LoopType.Yoyo);
	}

	public void StopPulsing() {
		if (tween == null) return;
		tween.Kill();
		tween = null;
		transform.localScale = baseScale;
	}
}
