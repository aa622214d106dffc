/*
 * Slides the cup group in from 6 units right with an OutBack ease. When there is more than one
 * cup, it shuffles cupPositions and assigns one position per child, so the list needs at least
 * childCount entries. On a score it waits 0.75 s and slides 6 units right again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class HellLottaCups : MonoBehaviour {

	public List<Vector3> cupPositions;

	public Transform cupsContainer;

	// Use this for initialization
	void Start () {
		transform.localPosition = Vector3.right * 6;
		transform.DOLocalMove (Vector3.zero, 0.5f).SetEase (Ease.OutBack);
		AudioClips.PlayCupIncomingClip ();
		Eventz.OnScore.Observer += MoveOut;

		if (cupsContainer.childCount > 1) {
			cupPositions = Util.Shuffle (cupPositions);
			
			for (int i = 0; i < cupsContainer.childCount; i++) {
				cupsContainer.GetChild (i).localPosition = cupPositions [i];
			}
		}
	}

	void OnDestroy() {
		Eventz.OnScore.Observer -= MoveOut;
	}

	void MoveOut() {
		StartCoroutine (_MoveOut (Bonus.HIT ? 0.75f : 0.75f));
	}

	IEnumerator _MoveOut (float delay) {
		yield return new WaitForSeconds (delay);
		transform.DOLocalMove (transform.localPosition+Vector3.right * 6, 0.5f).SetEase (Ease.InBack, 1f);
	}
}
