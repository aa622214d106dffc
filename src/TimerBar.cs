/*
 * Draws a countdown bar as two lines from start, the background line running to end and the
 * progress line to a moving marker, all refreshed every frame. StartTimer slides the marker
 * linearly to start; the callback runs only if the timer was not stopped, and StopTimer kills the
 * tween without completing it and reports whether it was running.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class TimerBar : MonoBehaviour {

  public LineRenderer progressLine, bgLine;
  public Transform start, end, progress;

  Tween progressTween;
  bool on;

  void Start() {
    progressLine.numPositions = 2;
    bgLine.numPositions = 2;
  }

  void Update() {
    bgLine.SetPosition(0, start.position);
    bgLine.SetPosition(1, end.position);
    progressLine.SetPosition(0, start.position);
    progressLine.SetPosition(1, progress.position);
  }

  public void PrepareStart() {
    progress.localPosition = end.localPosition;
  }

  public void StartTimer(float duration, Action cb) {
    on = true;
    progressTween = progress.DOLocalMove(start.localPosition, duration).SetEase(Ease.Linear).OnComplete(() => {
      progress.localPosition = end.localPosition;
      if (on) {
        on = false;
        cb();
      }
    });
  }

  public bool StopTimer() {
    var wasRunning = on;
    on = false;
    if (!Util.IsNull(progressTween)) progressTween.Kill(false);
    return wasRunning;
  }
}
