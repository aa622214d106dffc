/*
 * Keeps the object pinned at its starting position, offset vertically by a shared shake value;
 * Shake tweens that value out to a random ±verticalIntensity in 0.05 s and back to zero over 0.5 s
 * with an elastic ease.
 */
using DG.Tweening;
using UnityEngine;

public class SmoothFollow : MonoBehaviour {

  public Camera cam;

  static float shakeX;
  static float shakeY;

  Vector3 basePos;
  bool moving;

  void Start() {
    basePos = transform.position;
    Eventz.OnGameStarted.Observer += () => transform.position = basePos;
  }

  void LateUpdate() {
    transform.position = basePos + Vector3.up * shakeY;
  }

  public static void Shake(float horizontalIntensity, float verticalIntensity, int feedbackIntensity = 0) {
    float verticalValue = Random.value < .5f ? -verticalIntensity : verticalIntensity;
    DOTween.Sequence()
      .Append(DOTween.To(() => shakeY, ny => shakeY = ny, verticalValue, .05f).SetEase(Ease.OutSine))
      .Append(DOTween.To(() => shakeY, ny => shakeY = ny, 0, .5f).SetEase(Ease.OutElastic));
  }
}
