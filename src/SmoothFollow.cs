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

  public static void Shake(float horizontalIntensity, float verticalIntensity, int feebackIntensity = 0) {
    float horizontalValue = Random.value < .5f ? -verticalIntensity : verticalIntensity;
    DOTween.Sequence()
      .Append(DOTween.To(() => shakeY, ny => shakeY = ny, horizontalValue, .05f).SetEase(Ease.OutSine))
      .Append(DOTween.To(() => shakeY, ny => shakeY = ny, 0, .5f).SetEase(Ease.OutElastic));
  }
}
