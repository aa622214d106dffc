/*
 * Runs an endless blink loop on a sprite by driving its material's shader properties and its scale
 * with DOTween tweens. Start caches the renderer, sets the blink colour and starts the loop if
 * startActive is set. OnEnable restarts the loop on later activations, because deactivating a
 * GameObject stops its coroutines. Each call to Blink starts another independent loop.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Blinking : MonoBehaviour {

    public float delay;
    public bool startActive = true;
    public float additionalDuration;
	public bool pulsing;
    public bool twoStripes;
    public bool singleBlink;
    public bool doubleBlink;
    public bool smoothBlink;
    public Color color;
    private SpriteRenderer rndr;
    private Material mat;


    void Start() {
        rndr = GetComponent<SpriteRenderer>();
        rndr.material.SetColor("_BlinkColor", color);

        if (twoStripes) {
            rndr.material.DOFloat(1f, "_TwoStripesBlink", 0f);
        }

        if (startActive) Blink();
    }

    void OnEnable() {
        if (rndr && startActive) Blink();
    }

    public void Blink() {
        StartCoroutine(_Blink());
    }

    IEnumerator _Blink() {
        // The delay applies once, before the first cycle only.
        yield return new WaitForSeconds(delay);

        while (true) {
			// Usual Blink Mode

            rndr.material.DOFloat(1.1f, "_BlinkX", 0f);
            rndr.material.DOFloat(-1.1f, "_BlinkX", 0.4f)
                .SetEase(Ease.Linear);
            // Timeline of each cycle: the sweep runs for 0.4 s, and the pulse grows at 0.05 s over
            // 0.02 s and shrinks from 0.07 s over 0.3 s. The waits add up to 0.4 s, so any extra
            // flash starts as the sweep ends.
            yield return new WaitForSeconds(0.05f);
            if (pulsing) {
                rndr.transform.DOBlendableScaleBy(new Vector3(0.2f, 0.2f, 0f), 0.02f);
            }
            yield return new WaitForSeconds(0.02f);
            if (pulsing) {
                rndr.transform.DOBlendableScaleBy(new Vector3(-0.2f, -0.2f, 0f), 0.3f);
            }
            yield return new WaitForSeconds(0.33f);

            // At most one extra flash runs, chosen in the order single, smooth, double. They add
            // 0.04 s, 1 s or 0.12 s to the cycle before the pause of 1.5 s plus
            // additionalDuration.
            if (singleBlink) {
                rndr.material.DOFloat(1f, "_FullBlink", 0f);
                yield return new WaitForSeconds(0.04f);
                rndr.material.DOFloat(0f, "_FullBlink", 0f);
            } else if (smoothBlink) {
                rndr.material.DOFloat(1f, "_SmoothBlink", 0f);
                rndr.material.DOFloat(0f, "_SmoothBlink", 1f);
                yield return new WaitForSeconds(1f);
            } else if (doubleBlink) {
                rndr.material.DOFloat(1f, "_FullBlink", 0f);
                yield return new WaitForSeconds(0.04f);
                rndr.material.DOFloat(0f, "_FullBlink", 0f);
                yield return new WaitForSeconds(0.04f);
                rndr.material.DOFloat(1f, "_FullBlink", 0f);
                yield return new WaitForSeconds(0.04f);
                rndr.material.DOFloat(0f, "_FullBlink", 0f);
            }

            yield return new WaitForSeconds(1.5f + additionalDuration);
        }
    }
}
