/*
 * Places the object once at the target plus offset; it does not follow later movement.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {

	public Transform toFollow;
	public Vector3 offset;

	// Use this for initialization
	void Start () {
		transform.position = toFollow.position + offset;
	}
}
