/*
 * A menu ball that waits a second and then picks its sprite by the same rule as Bullet. It plays
 * an impact sound on its first contact with each layer-18 collider. Showing the casino menu by
 * either route clears the record, so the sounds play again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CasinoBall : MonoBehaviour {

	public SpriteRenderer rndr;

	private List<Collider2D> hitColliders = new List<Collider2D>();

    IEnumerator Start() {
        yield return new WaitForSeconds(1f);

        if (Unlockable.currentUnlockable) { 
			if (Unlockable.currentUnlockable.isRandom) {
				rndr.sprite = Util.PickRandom (Unlockable.unlockedUnlockables).rndr.sprite;
			} else {
				rndr.sprite = Unlockable.currentUnlockable.rndr.sprite;
			}
		} else {
			rndr.sprite = Unlockable.defaultUnlockable.rndr.sprite;
		}

		Eventz.OnShowCasinoMenu.Observer += () => {
			hitColliders = new List<Collider2D>();
		};

		Eventz.OnShowCasinoMenuFromUnlockables.Observer += () => {
			hitColliders = new List<Collider2D>();
		};
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.layer == 18 && !hitColliders.Contains(coll.collider)) {
			hitColliders.Add(coll.collider);
			AudioClips.PlayImpactClip ();
		}
	}
}
