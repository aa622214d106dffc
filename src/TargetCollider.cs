/*
 * Scores a hit when something enters this target's trigger, at most once per target, and once
 * across all targets through the static HIT flag, which Start clears. Special targets add 5,
 * penalty targets subtract 2 with a floor at zero, and ordinary ones add 1. An ordinary hit with
 * no NonTargetTrigger contact also earns PERFECT_BONUS half a second later. The line renderers
 * then blink back to the normal color.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TargetCollider : MonoBehaviour {
	public static Transform HIT_CUP = null;
	public static bool HIT = false;

	public List<LineRenderer> rndrs;
	public Color normalColor;
	public Color blinkColor;
	public GameObject perfectTextPrefab;
	public GameObject perfectBonusTextPrefab;
	public GameObject specialScoreTextPrefab;
	public TypogenicText specialText;
	public bool special = false;
	public bool penalty = false;

	private bool hit = false;
	private bool perfectBonus = false;

	private static int perfectBonusCounter = 0;
    
    IEnumerator Start () {
		HIT = false;
		perfectBonus = false;
		// Waits before showing the label; special takes precedence over penalty.
		yield return new WaitForSeconds(0.2f);

		if (special) {
			specialText.Text = "+5";
		} else if (penalty) {
			specialText.Text = "-2";
		}
	}

	void OnTriggerEnter2D (Collider2D coll) {
		if (!hit && !HIT) {
			HIT = true;
			hit = true;

			Screenshot.TakeScreenshot (() => {

			}, 0.8f);
            
			// The bonus popup spawns now, while the bonus score is added only after the blink in
			// Hit.
			if (!NonTargetTrigger.HIT && !special && !penalty) {
				Instantiate(perfectBonusTextPrefab, transform.position + Vector3.up * 1.1f, Quaternion.identity);
				perfectBonus = true;
			}

			StartCoroutine(Hit());
		}
	}
	
	IEnumerator Hit () {
		HIT_CUP = transform.parent;

        Bonus.AVAILABLE = false;

        if (special) {
			GameManager.score += 5;
			Eventz.OnSpecialScore.Emit();

			GameObject spc = Instantiate(specialScoreTextPrefab, transform.position + Vector3.up * 1.1f, Quaternion.identity);
			spc.GetComponent<SpecialScoreText>().SetText("+5");

			specialText.Text = string.Empty;
			special = false;
		}
		else if (penalty) {
			if (GameManager.score > 0) {
				// A score of 1 becomes 0, not -1; a score of 0 is left untouched.
				GameManager.score = Mathf.Max(GameManager.score - 2, 0);
			}
			Eventz.OnPenaltyScore.Emit();

			GameObject spc = Instantiate(specialScoreTextPrefab, transform.position + Vector3.up * 1.1f, Quaternion.identity);
			spc.GetComponent<SpecialScoreText>().SetText("-2");

			specialText.Text = string.Empty;
			penalty = false;

		} else {
			GameManager.score += 1;
		}
		Eventz.OnScore.Emit();

        if (!Bonus.HIT)
			SmoothFollow.Shake (0.0f, 0.075f, 1);
		
		Color c = blinkColor;
		DOTween.To (()=> c, (Color nc) => {
			c = nc;

			foreach (LineRenderer rndr in rndrs) {
				rndr.startColor = c;
				rndr.endColor = rndr.startColor;
			}
		}, normalColor, 0.5f).SetEase(Ease.OutSine);

		yield return new WaitForSeconds(0.5f);

		// Hit has already cleared special and penalty, so only perfectBonus decides here; any
		// other hit resets the streak counter.
		if (perfectBonus && !special && !penalty) {
			GameManager.score += Constants.PERFECT_BONUS;
			perfectBonus = false;

			Eventz.OnPerfectScore.Emit();

			GameManager.perfectShotCounter++;
		} else {
			GameManager.perfectShotCounter = 0;
		}
	}
}
