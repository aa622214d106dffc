/*
 * Shows a caller-supplied string with a quick grow-and-shrink punch, then fades it out half a
 * second later. SetText starts the animation. Only one of TypogenicText or TextMesh is used,
 * TypogenicText first.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SpecialScoreText : MonoBehaviour {
	public TypogenicText text;
	public TextMesh textMesh;

	public void SetText (string textToShow) {
		StartCoroutine (Animate (textToShow));
	}

	IEnumerator Animate (string textToShow) {
		if (text) {
			text.Text = textToShow;

			DOTween.Sequence ()
			.Append (text.transform.DOScale (new Vector3 (2.0f, 2.0f, 1.0f), 0.1f).SetEase (Ease.OutSine))
			.Append (text.transform.DOScale (new Vector3 (1.0f, 1.0f, 1.0f), 0.4f).SetEase (Ease.OutSine));

		} else if (textMesh) {
			textMesh.text = textToShow;

			// TextMesh scales are a tenth of the TypogenicText ones, matching a 0.1 rest scale.
			DOTween.Sequence ()
				.Append (textMesh.transform.DOScale (new Vector3 (0.2f, 0.2f, 1.0f), 0.1f).SetEase (Ease.OutSine))
				.Append (textMesh.transform.DOScale (new Vector3 (0.1f, 0.1f, 1.0f), 0.4f).SetEase (Ease.OutSine));
		}

		yield return new WaitForSeconds(0.5f);

		if (text) {
			text.GetComponent<MeshRenderer> ().material.DOFade (0.0f, 0.3f).SetEase (Ease.OutSine);
			
		} else if (textMesh) {
			textMesh.GetComponent<MeshRenderer> ().material.DOFade (0.0f, 0.3f).SetEase (Ease.OutSine);
		}
	}
}
