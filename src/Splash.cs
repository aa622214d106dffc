/*
 * Animates a two-point line that streaks from start to end. The leading point (endPos) and the
 * trailing point (startPos) are 0–1 fractions along the segment; they are tweened in turn and
 * applied every Update. Optionally, the width starts five times thicker and eases back, or shrinks
 * to zero, over the full duration.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Splash : MonoBehaviour {
	public LineRenderer line;
	public Transform start;
	public Transform end;
	public float duration = 0.4f;
	public string sortingLayer = "Game";
	public int sortingOrder = 50;
	public bool startThick = false;
	public bool getThinner = false;

	float startPos = 0.0f;
	float endPos = 0.0f;

	void Start () {
		line.sortingLayerName = sortingLayer;
		line.sortingOrder = sortingOrder;

		// Both points begin at start, so the line has zero length until endPos moves.
		line.numPositions = 2;
		line.SetPosition (0, start.position);
		line.SetPosition (1, start.position);

		line.enabled = true;

		startPos = 0.0f;
		endPos = 0.0f;

		StartCoroutine (Move ());
	}

	IEnumerator Move () {
		DOTween.To (()=> endPos, (float np)=> {endPos = np;}, 1.0f, duration / 2.0f).SetEase(Ease.OutSine);

		if (startThick) {
			float w = line.startWidth;

			line.startWidth = line.startWidth * 5.0f;
			line.endWidth = line.startWidth;

			DOTween.To (()=> line.startWidth, (float np) => {line.startWidth = np; line.endWidth = np;}, w, duration).SetEase(Ease.Linear);

		} else if (getThinner) {
			float w = line.startWidth;

			DOTween.To (()=> line.startWidth, (float np) => {line.startWidth = np; line.endWidth = np;}, 0.0f, duration).SetEase(Ease.Linear);

		}

		// The tail moves only after the head arrives; each takes half of duration.
		yield return new WaitForSeconds(duration / 2.0f);

		DOTween.To (()=> startPos, (float np)=> {startPos = np;}, 1.0f, duration / 2.0f).SetEase(Ease.OutSine);
	}

	void Update () {
		line.SetPosition (0, start.position + (end.position - start.position) * startPos);
		line.SetPosition (1, start.position + (end.position - start.position) * endPos);
	}
}
