/*
 * Every frame, including in edit mode, places this object at p2 plus 0.0831×factor of the way
 * toward p1, plus offset.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class PositionRelative : MonoBehaviour {
	public Transform p1;
	public Transform p2;
	public float factor = 1.0f;
	public Vector3 offset = new Vector3 ();

	void Start () {

	}

	void Update () {
		transform.position = p2.position + (p1.position - p2.position) * 0.0831f * factor + offset;
	}
}
