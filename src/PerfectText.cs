/*
 * Pops in a randomly chosen localized perfect-shot phrase at spawn, then fades its material out.
 * The phrase goes to the TypogenicText if set, otherwise to the TextMesh.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class PerfectText : MonoBehaviour {
	public TypogenicText text;
	public TextMesh textMesh;

	IEnumerator Start () {
		string key = Util.PickRandom<string> ( new List<string> { "PERFECT_SHOT_TEXT_1", "PERFECT_SHOT_TEXT_2", "PERFECT_SHOT_TEXT_3", "PERFECT_SHOT_TEXT_4", "PERFECT_SHOT_TEXT_5", "PERFECT_SHOT_TEXT_6" } );

		if (text) {
			text.Text = I18N.Get(key);
		} else if (textMesh) {
			textMesh.text = I18N.Get(key);
		}

		transform.DOScale (new Vector3 (0.1f, 0.1f, 1.0f), 0.3f).SetEase (Ease.OutBack, 4.0f);

		// Lets the 0.3 s pop-in finish before the 0.3 s fade starts.
		yield return new WaitForSeconds(0.3f);
		
		if (text) {
			text.GetComponent<MeshRenderer>().material.DOFade (0.0f, 0.3f);
		} else if (textMesh) {
			textMesh.GetComponent<MeshRenderer>().material.DOFade (0.0f, 0.3f);
		}
	}
}
