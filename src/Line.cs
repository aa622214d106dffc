/*
 * Keeps a LineRenderer's vertices pinned to transforms every frame, read from a container's
 * children or an explicit list. Start applies sorting, the on flag and an optional endless width
 * pulse; SetOn later toggles drawing.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


[ExecuteInEditMode]
public class Line : MonoBehaviour {

	public LineRenderer line;
	public List<Transform> points;
	public Transform pointsContainer;
	public string sortingLayer;
	public int sortingOrder;
	public bool on = true;

	public bool pulsingWidth;
	public float pulseDelta;
	public float pulseDuration;

	bool usePointsContainer;


	void Start(){
		line.sortingLayerName = sortingLayer;
		line.sortingOrder = sortingOrder;
		// Decided once here, so a container assigned afterwards is ignored.
		usePointsContainer = pointsContainer != null;

		if (pulsingWidth) {
			// Yoyos both ends together between the current width and width plus pulseDelta, e.g.
			// 0.1 to 0.15.
			DOTween.To(()=> line.startWidth, nw => { line.startWidth = nw;line.endWidth = nw; }, line.startWidth+pulseDelta, pulseDuration)
				.SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		}


		line.enabled = on;
	}

	void Update(){
		if (line.enabled) {
			if (usePointsContainer) {
				// Recounted every frame, so added or removed children change the vertex count.
				line.numPositions = pointsContainer.childCount;

				for (int i = 0; i < pointsContainer.childCount; i++) {

					line.SetPosition (i, pointsContainer.GetChild (i).position);
				}
			} else {
				
				line.numPositions = points.Count;

				for (int i = 0; i < points.Count; i++) {
					
					line.SetPosition (i, points[i].position);
				}
			}
		}
	}

	public void SetOn(bool on) {
		this.on = on;
		line.enabled = on;
	}
}
