/*
 * Handles the ball reaching this trigger. It takes a ball if more than one remain. Otherwise it
 * offers one continue when the score allows, and failing that emits OnOffScreen after 0.55 s.
 * Entering after a bonus hit counts as a score instead of a loss.
 */
using UnityEngine;
using System.Collections;

public class GameOverOnHit : MonoBehaviour {

	public static bool HIT;
	public static bool OFFERED_CONTINUE;
	static bool offeredContinue;

	// Use this for initialization
	void Start () {
		HIT = false;
		offeredContinue = false;
		Eventz.OnShot.Observer += delegate {
			HIT = false;
		};
		Eventz.OnGameOver.Observer += delegate {
			HIT = true;
		};
		Eventz.OnContinue.Observer +=  delegate {
			OFFERED_CONTINUE = false;
			HIT = false;
		};

		Eventz.OnSkipContinue.Observer +=  delegate {
			OFFERED_CONTINUE = false;
			HIT = false;
		};
	}

	void OnTriggerEnter2D (Collider2D collider) {
		// The HIT, target-hit and game-over flags make one entry per shot count.
		if (!HIT && !TargetCollider.HIT && !Bonus.HIT && !GameManager.gameOver) {
			HIT = true;
			AudioClips.PlayDeathClip ();
			SmoothFollow.Shake (0, 0.5f);
			
			if (LevelManager.balls > 1) {
				LevelManager.balls--;
				Eventz.OnNewBall.Emit ();
			} else if (GameManager.score >= Constants.MIN_CONTINUE_SCORE && !OFFERED_CONTINUE && !offeredContinue) {
				OFFERED_CONTINUE = true;
				offeredContinue = true;
				Eventz.OnOfferContinue.Emit ();
			} else {
				OFFERED_CONTINUE = false;
				StartCoroutine (EmitOffScreen ());
			}
		} else if (!HIT && !TargetCollider.HIT && Bonus.HIT && !GameManager.gameOver) {
			Eventz.OnScore.Emit ();
		}
	}

	IEnumerator EmitOffScreen() {
		yield return new WaitForSeconds (0.55f);
		Eventz.OnOffScreen.Emit ();
	}
}
