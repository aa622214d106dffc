/*
 * Gives the ball the sprite of the selected unlockable, or of a random unlocked one when the
 * selection is random. It then scales the ball in and shows it. While the ball sits in the lever,
 * a score moves it out with the hit cup and then destroys it. Collisions with layer 18 play a
 * sound and a splash once per collider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Bullet : MonoBehaviour {

	public SpriteRenderer rndr;
	public Color defaultColor;
	public Color blinkColor;

	public GameObject splashPrefab;

	public GameObject thickTrail;
	public GameObject trail1;
	public GameObject trail2;
	public GameObject trail3;

	public Rigidbody2D rb;
	public Collider2D coll;

	public bool inLever;

	bool hit;

	private List<Collider2D> hitColliders;

	// Use this for initialization
	void Start () {
		hitColliders = new List<Collider2D>();

		if (Unlockable.currentUnlockable) { 
			if (Unlockable.currentUnlockable.isRandom) {
				rndr.sprite = Util.PickRandom (Unlockable.unlockedUnlockables).rndr.sprite;
			} else {
				rndr.sprite = Unlockable.currentUnlockable.rndr.sprite;
			}
		} else {
			rndr.sprite = Unlockable.defaultUnlockable.rndr.sprite;
		}

		// The renderer is turned on only after the scale-in completes.
		transform.DOScale (1f, 0.25f).SetEase(Ease.OutBack, 3f).OnComplete(() => {
			rndr.enabled = true;
		});
		// The unsubscription in OnDestroy keeps OnScore from calling into a destroyed ball.
		Eventz.OnScore.Observer += MoveOut;
	}

	void OnDestroy() {
		Eventz.OnScore.Observer -= MoveOut;
	}

	void MoveOut() {
		if (inLever)
			StartCoroutine (_MoveOut (0));
	}

	IEnumerator _MoveOut (float delay) {
		trail1.gameObject.SetActive(false);
		trail2.gameObject.SetActive(false);
		trail3.gameObject.SetActive(false);
		// The ball's container is reparented under the hit cup so it moves along with that cup.
		transform.parent.parent = TargetCollider.HIT_CUP;
		yield return new WaitForSeconds (0.3f);
		// After 0.3 s the physics stop, and after 1.25 s more the whole container is destroyed.
		rb.simulated = false;
		rb.isKinematic = true;
		rb.velocity = Vector2.zero;
		coll.enabled = false;
		yield return new WaitForSeconds (1.25f);
		Destroy (transform.parent.gameObject);
	}

	void OnCollisionEnter2D(Collision2D coll) {
		// Recording each collider means repeated contacts with the same object stay silent.
		if (coll.gameObject.layer == 18 && !hitColliders.Contains(coll.collider)) {
			hitColliders.Add(coll.collider);
			AudioClips.PlayImpactClip ();
			Instantiate (splashPrefab, Util.V3Z(coll.contacts[0].point, transform.position.z), Quaternion.identity);
		}
	}

	IEnumerator Blink() {
		rndr.color = blinkColor;
		yield return new WaitForSeconds (0.1f);
		rndr.color = defaultColor;
	}
}
