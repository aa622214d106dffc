/*
 * Draws a shrinking elliptical countdown arc while a timer runs; targetAngle is tweened from 0 to
 * 360 over the duration, and the callback fires only if StopTimer was not called first.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class TimerCircle : MonoBehaviour {

  public int segments;
  public float xradius;
  public float yradius;
  LineRenderer line;
  float targetAngle;
  Tween angleTween;
  bool on;

  void Start() {
    line = gameObject.GetComponent<LineRenderer>();
  }

  void Update() {
    if (on) {
      float x, y;
      float z = -1;
      float angle = 360;
      // Points are laid from 360° downward in steps of 360/segments while they stay at or above
      // targetAngle; with 4 segments and a targetAngle of 100 that gives 360, 270 and 180, so 3
      // points.
      for (int i = 0; i < (segments + 1) && angle >= targetAngle; angle -= (360f / segments), i++) {
        line.numPositions = i + 1;
        x = Mathf.Sin(Mathf.Deg2Rad * angle) * xradius;
        y = Mathf.Cos(Mathf.Deg2Rad * angle) * yradius;
        line.SetPosition(i, new Vector3(x, y, z));
      }
    }
  }

  public void StartTimer(float duration, Action cb) {
    on = true;
    targetAngle = 0;
    angleTween = DOTween.To(() => targetAngle, na => targetAngle = na, 360, duration).SetEase(Ease.Linear).OnComplete(() => {
      if (on) {
        on = false;
        cb();
      }
    });
  }

  public bool StopTimer() {
    var wasRunning = on;
    on = false;
    if (!Util.IsNull(angleTween)) angleTween.Kill(false);
    return wasRunning;
  }
}
