/*
 * After 0.2 s, places the ball at x = ±4 with a random y in -4..0. It then gives a random upward
 * impulse, with the horizontal part scaled by Util.Sign(x), and a random unlocked sprite.
 */
using UnityEngine;
using System.Collections;

public class MainMenuBullet : MonoBehaviour {

	public SpriteRenderer rndr;
	public Rigidbody2D rb;

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds (0.2f);
		float x = Util.CoinFlip () ? -4 : 4;
		float y = UnityEngine.Random.Range (-4f, 0f);
		transform.position = new Vector3 (x, y, transform.position.z);
		rb.AddForce (new Vector2 (Random.Range (-60f, -30f)*Util.Sign(x), Random.Range (120f, 180f)), ForceMode2D.Impulse);
		rndr.sprite = Util.PickRandom (Unlockable.unlockedUnlockables).rndr.sprite;
	}
}
