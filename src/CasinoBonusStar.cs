/*
 * A casino bonus star that shows a value drawn at random from a shared pool each time a casino
 * menu opens, and awards that value on its first 2D trigger contact. The pool and the HIT flag are
 * static, so all stars share one pool and only the first star hit in a round pays out. After the
 * award it waits two seconds, then emits the event that hides the casino menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class CasinoBonusStar : MonoBehaviour {

	public TypogenicText text;
	public GameObject hitPuffPrefab;
	public GameObject fadingCasinoText;

	private static List<int> values;

	private static bool HIT = false;

	private int val;

	private void Start () {
		Eventz.OnShowCasinoMenu.Observer += Init;
		Eventz.OnShowCasinoMenuFromUnlockables.Observer += Init;
	}

	private void Init () {
		// The pool is rebuilt, and HIT cleared, only when the pool is missing or empty.
		if(Util.IsNull(values) || values.Count == 0) {
			HIT = false;
			values = new List<int>() { 1, 20, 100, 1, 15, 20, 25, 50 };
		}
		val = Util.TakeRandom(values);
		text.Text = ""+val;
	}

	private void OnTriggerEnter2D(Collider2D coll) {
		// Because HIT is static, later contacts on this star or any other star are ignored until
		// Init resets the flag.
		if(!HIT) {
			HIT = true;
			StartCoroutine(Hit());
			SmoothFollow.Shake(0f, 0.2f, 2);
		}
	}

	private IEnumerator Hit() {
		AudioClips.PlayBonusScoreImpactClip();
		Instantiate(hitPuffPrefab, transform.position, Quaternion.identity);


	    DOTween.Sequence()
	    .Append(
              transform.DOScale(1.2f, 0.01f).SetEase(Ease.Linear)
	    )
	    .Append(
              transform.DOScale(1f, 0.3f).SetEase(Ease.OutSine)
	    );

		// Only a positive value is added to the saved bonus score and shown as floating text.
		if(val > 0) {
			Score.dto.bonusScore += val;
			Score.Save();
			Eventz.OnRewardedBonusScore.Emit(val);

			GameObject fadedCasinoText = Instantiate(fadingCasinoText, transform.position, Quaternion.identity);
			fadedCasinoText.GetComponentsInChildren<TypogenicText>()[0].Text = ""+val;
		}
		// The two-second wait leaves time for the puff and text before the menu hides.
		yield return new WaitForSeconds(2f);
		Eventz.OnHideCasinoMenu.Emit();
	}

}
