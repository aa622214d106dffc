/*
 * Plays a three-stage popup when spawned. A random localized perfect-shot phrase pops in, then the
 * text switches to the bonus amount with a scale punch, and finally the material fades out. Either
 * a TypogenicText or a TextMesh drives it, TypogenicText first. The TextMesh path uses scales ten
 * times smaller.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class PerfectBonusText : MonoBehaviour {
	public TypogenicText text;
	public TextMesh textMesh;

	IEnumerator Start () {
		string key = Util.PickRandom<string> ( new List<string> { "PERFECT_SHOT_TEXT_1", "PERFECT_SHOT_TEXT_2", "PERFECT_SHOT_TEXT_3", "PERFECT_SHOT_TEXT_4", "PERFECT_SHOT_TEXT_5", "PERFECT_SHOT_TEXT_6" } );

		if (text) {
			text.Text = I18N.Get (key);

			transform.DOScale (new Vector3 (1.0f, 1.0f, 1.0f), 0.5f).SetEase (Ease.OutBack, 4.0f);
		} else if (textMesh) {
			textMesh.text = I18N.Get (key);

			transform.DOScale (new Vector3 (0.1f, 0.1f, 1.0f), 0.5f).SetEase (Ease.OutBack, 4.0f);
		}

		yield return new WaitForSeconds(0.5f);

		if (text) {
			// Shows PERFECT_BONUS plus one, so a bonus of 2 reads "+3".
			text.Text = "+" + (Constants.PERFECT_BONUS + 1);

			DOTween.Sequence ()
			.Append (transform.DOScale (new Vector3 (2.0f, 2.0f, 1.0f), 0.1f).SetEase (Ease.OutSine))
			.Append (transform.DOScale (new Vector3 (1.0f, 1.0f, 1.0f), 0.4f).SetEase (Ease.OutSine));

		} else if (textMesh) {
			textMesh.text = "+" + (Constants.PERFECT_BONUS + 1);

			DOTween.Sequence ()
			.Append (transform.DOScale (new Vector3 (0.2f, 0.2f, 1.0f), 0.1f).SetEase (Ease.OutSine))
			.Append (transform.DOScale (new Vector3 (0.1f, 0.1f, 1.0f), 0.4f).SetEase (Ease.OutSine));
		}

		// Waits out the 0.1 s grow and the 0.4 s shrink before the fade starts.
		yield return new WaitForSeconds(0.5f);

		if (text) {
			text.GetComponent<MeshRenderer> ().material.DOFade (0.0f, 0.3f).SetEase (Ease.OutSine);

		} else if (textMesh) {
			textMesh.GetComponent<MeshRenderer> ().material.DOFade (0.0f, 0.3f).SetEase (Ease.OutSine);
		}
	}
}
