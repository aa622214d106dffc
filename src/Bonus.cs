/*
 * Decides at Start whether this cup gets a bonus pickup, and if it does not, the object destroys
 * itself. The static COUNTER allows one bonus per cup, and LevelManager resets it for each new
 * cup. A bonus is forced when the previous one was missed or after three cups without one. A
 * spawned bonus becomes one of three kinds: normal, uber (extra score) or bonus ball. On its first
 * trigger it restores its trails, adds to and saves the score, and tweens toward the bonus icon or
 * the ammo spawn point. It then emits events and destroys itself.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Bonus : MonoBehaviour
{
	/// <summary>
	/// Starts true so the first cup is not forced to show a bonus. It is set false on spawn and
	/// true on hit.
	/// </summary>
	private static bool lastBonusHit = true;
	public static bool HIT;
	public static bool AVAILABLE;
	public static int COUNTER;
	private static int nCupsWithoutBonus = 0;
	public Transform target;
	public GameObject hitPuffPrefab;
	public GameObject uberBonusFadingText;
	public TrailRenderer trail;
	public TrailRenderer uberTrail;
	public float chanceOfUberBonus;
	public GameObject rndr;
	public GameObject uberRndr;
	public GameObject bonusBallRndr;
	public Pulsing pulse;
	float trailTime;
	bool uberBonus;
	bool bonusBall;

	void Start ()
	{
		HIT = false;
		AVAILABLE = false;
		// Example: a bonus spawned on the last cup but was not hit, so lastBonusHit is false and
		// this cup shows one regardless of the random roll.
		if (COUNTER == 0 && (Random.value <= Constants.CHANCE_BONUS || !lastBonusHit || nCupsWithoutBonus >= 3)) {
			AVAILABLE = true;
			COUNTER++;
			nCupsWithoutBonus = 0;
			lastBonusHit = false;
			transform.position = target.position + Vector3.up * 0.5f;
			// The trail stays invisible, with zero time and zero alpha, until the hit restores the
			// stored time and full alpha.
			trailTime = trail.time;
			trail.time = 0;
			trail.material.DOFade (0, 0);

			if (Random.value <= Constants.CHANCE_UBER_BONUS) {
				Destroy (rndr.gameObject);

				uberTrail.time = 0;
				uberTrail.material.DOFade (0, 0);

				pulse.StartPulsing ();

				// A bonus ball is only possible with fewer than 3 balls, and then at half the uber
				// chance. Otherwise an uber roll always becomes an uber bonus.
				if (Random.value <= 0.5f && LevelManager.balls < 3) {
					bonusBall = true;
					Destroy (uberRndr);
				} else {
					uberBonus = true;
					Destroy (bonusBallRndr);
				}
			} else {
				Destroy (uberRndr);
				Destroy (bonusBallRndr);
				Destroy (uberTrail.gameObject);
			}
		} else {
			nCupsWithoutBonus++;
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		// HIT makes only the first trigger count. GameOverOnHit reads it to treat a later fall as
		// a score.
		if (!HIT) {
			HIT = true;
			lastBonusHit = true;

			trail.time = trailTime;
			trail.material.DOFade (1f, 0);

			if (uberBonus || bonusBall) {
				uberTrail.time = trailTime;
				uberTrail.material.DOFade (1f, 0);
			}
			StartCoroutine (Hit ());
			SmoothFollow.Shake (0, .2f);
		}
	}

	IEnumerator Hit ()
	{
		var curPos = transform.position;
		if (uberBonus) {
			Score.dto.bonusScore += Constants.UBER_BONUS;
		} else {
			Score.dto.bonusScore++;
		}
		Score.Save ();

		AudioClips.PlayBonusScoreImpactClip ();

		Instantiate (hitPuffPrefab, curPos, Quaternion.identity);

		var s = DOTween.Sequence ();
		// A quick punch to 1.2 scale, then a 0.3 s ease back to 1.
		s.Append (transform.DOScale (120f/100f, .01f).SetEase (Ease.Linear));
		s.Append (transform.DOScale (100f/100f, .3f).SetEase (Ease.OutSine));

		yield return new WaitForSeconds (.01f);

		var targetPos = BonusIcon._.transform.position;
		if (bonusBall) {
			targetPos = LevelManager._.ammo.GetBonusBallSpawnPos ();
			// This makes LevelManager.Reload wait an extra 0.35 s, the length of the bonus ball's
			// flight below.
			LevelManager.ADD_BONUS_BALL = true;
		}

		bool coinFlip = Util.CoinFlip();
		if (uberBonus) {
			var s1 = DOTween.Sequence ();
			// Each axis moves in two halves, OutBack then InBack. The coin flip swaps the
			// overshoot amounts so the path differs between hits. The blendable x and y moves add
			// up to the full displacement.
			s1.Append (transform.DOBlendableMoveBy (new Vector3 ((targetPos.x - curPos.x) * 0.5f, 0, 0), 0.35f).SetEase (Ease.OutBack, coinFlip ? 3f : 1f));
			s1.Append (transform.DOBlendableMoveBy (new Vector3 ((targetPos.x - curPos.x) * 0.5f, 0, 0), 0.35f).SetEase (Ease.InBack, coinFlip ? 1f : 2f));

			var s2 = DOTween.Sequence ();
			s2.Append (transform.DOBlendableMoveBy (new Vector3 (0, (targetPos.y - curPos.y) * 0.5f, 0), 0.35f).SetEase (Ease.OutBack, coinFlip ? 1f : 3f));
			s2.Append (transform.DOBlendableMoveBy (new Vector3 (0, (targetPos.y - curPos.y) * 0.5f, 0), 0.35f).SetEase (Ease.InBack, coinFlip ? 2f : 1f));
			// Both sequences last 0.7 s, so the callback on s2 alone fires on arrival.
			s2.AppendCallback (delegate() {
				AudioClips.PlayBonusScoreClip ();
				Instantiate (uberBonusFadingText, targetPos, Quaternion.identity);
				Eventz.OnCountBonusScore.Emit (Constants.UBER_BONUS);
				Destroy (gameObject);
			});
		} else if (bonusBall) {
			// Separate x and y tweens with opposite sine eases give a curved path, and the coin
			// flip picks which axis leads.
			transform.DOBlendableMoveBy (new Vector3 (targetPos.x - curPos.x, 0, 0), 0.35f).SetEase (coinFlip ? Ease.InSine : Ease.OutSine);
			transform.DOBlendableMoveBy (new Vector3 (0, targetPos.y - curPos.y, 0), 0.35f).SetEase (coinFlip ? Ease.OutSine : Ease.InSine).OnComplete (delegate() {
				AudioClips.PlayBonusScoreClip ();
				Instantiate (hitPuffPrefab, targetPos, Quaternion.identity);
				Destroy (gameObject);
			});
		} else {
			transform.DOBlendableMoveBy (new Vector3 (targetPos.x - curPos.x, 0, 0), 0.5f).SetEase (coinFlip ? Ease.InSine : Ease.OutSine);
			transform.DOBlendableMoveBy (new Vector3 (0, targetPos.y - curPos.y, 0), 0.5f).SetEase (coinFlip ? Ease.OutSine : Ease.InSine).OnComplete (delegate() {
				Eventz.OnUpdatedBonusScore.Emit (1);
				Destroy (gameObject);
			});
		}
	}
}
