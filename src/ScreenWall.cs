/*
 * Whenever something collides with this wall, an impact sound plays and a hitPuff copy spawns
 * unrotated.
 */
using UnityEngine;

public class ScreenWall : MonoBehaviour {
	public GameObject hitPuff;
	
	void OnCollisionEnter2D(Collision2D coll) {
		AudioClips.PlayWallImpactClip();
		// Only the first contact point is used, passed to Util.V3Z with this wall's z.
		Instantiate(hitPuff,Util.V3Z(coll.contacts[0].point,transform.position.z),Quaternion.identity);
	}
}
