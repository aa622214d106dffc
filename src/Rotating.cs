/*
 * Starts an endless DOTween rotation on the object's z axis: a sine-eased swing to angle and back,
 * or, with continuous set, a linear spin.
 */
using UnityEngine;
using DG.Tweening;

public class Rotating : MonoBehaviour {

    public bool continuous = false;
    public float angle = 10f;
    public float duration = 2f;
    public bool yoyo = true;
    void Start()
    {
        if (yoyo) {
            transform.DORotate (new Vector3 (0f, 0f, angle), duration).SetEase(Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);
		} else {
            // With both yoyo and continuous false, no tween is created.
            if (continuous)
            {
                transform.DORotate(new Vector3(0f, 0f, angle), duration, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
            }
        }
    }
}
