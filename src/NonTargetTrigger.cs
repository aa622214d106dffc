/*
 * Flags, once per reload, that an object on layer 14 touched this collider or trigger; reload
 * events clear both flags.
 */
using UnityEngine;

public class NonTargetTrigger : MonoBehaviour {
	/// <summary>
	/// This flag is shared by all instances, so the first touch on any one blocks the rest.
	/// </summary>
	public static bool HIT = false;

	private bool hit = false;

	void Start () {
		HIT = false;

		Eventz.OnReloaded.Observer += Reset;
	}

	void OnDestroy () {
		Eventz.OnReloaded.Observer -= Reset;
	}
	
	void Reset () {
		hit = false;
		HIT = false;
	}

	void OnTriggerEnter2D (Collider2D coll) {
		if (!hit && !HIT && coll.gameObject.layer == 14) {
			HIT = true;
			hit = true;
		}
	}

	void OnCollisionEnter2D (Collision2D coll) {
		if (!hit && !HIT && coll.gameObject.layer == 14) {
			HIT = true;
			hit = true;
		}
	}
}
