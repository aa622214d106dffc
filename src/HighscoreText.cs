/*
 * Shows the saved highscore and rereads it when a score is fetched or an interstitial finishes. On
 * a new highscore, after a delay, it pulses its scale and spawns three splashes one second apart.
 * Only the main-menu instance plays a sound.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class HighscoreText : MonoBehaviour {

	public bool mainMenu;
	public GameObject splashPrefab;
	private TypogenicText text;

	private Tween pulsing;

	private void Start () {
		text = GetComponent<TypogenicText> ();
		text.Text = ""+Score.dto.highscore;
		StartCoroutine(UpdateText());

		Eventz.OnFetchedScore.Observer += () =>  {
			StartCoroutine(UpdateText());
		};

		Eventz.OnInterstitialDone.Observer += () =>  {
			StartCoroutine(UpdateText());
		};

		Eventz.OnNewHighscore.Observer += () => {
			StartCoroutine(Pulse());
		};
	}

	private IEnumerator UpdateText() {
		if(!ReferenceEquals(pulsing, null)) {
			pulsing.Kill();
			pulsing = null;
		}
		// The highscore is read after the yield, at least a frame after the event that started the
		// coroutine.
		yield return new WaitForSeconds(0f);
		text.Text = ""+Score.dto.highscore;
	}

	private IEnumerator Pulse() {
		yield return new WaitForSeconds(0f);
		yield return new WaitForSeconds(1.5f);


		// UpdateText kills any earlier pulse synchronously before its first yield, so the pulse
		// assigned on the next line is the one left running.
		StartCoroutine(UpdateText());
		// Grows by 0.0175 over 0.5 s and shrinks back, looping until the next UpdateText kills it.
		pulsing = transform.DOBlendableScaleBy(new Vector3(0.0175f, 0.0175f, 0f), 0.5f).SetEase(Ease.OutSine).SetLoops(-1, LoopType.Yoyo);

		GameObject splash1 = Instantiate(splashPrefab, transform.position, Quaternion.identity);
		// Each splash is parented and centred so it stays on the text.
		splash1.transform.parent = transform;
		splash1.transform.localPosition = Vector3.zero;
		if(mainMenu)
			AudioClips.PlayHighscoreClip();
		
		yield return new WaitForSeconds(1f);

		GameObject splash2 = Instantiate(splashPrefab, transform.position, Quaternion.identity);
		splash2.transform.parent = transform;
		splash2.transform.localPosition = Vector3.zero;

		yield return new WaitForSeconds(1f);

		GameObject splash3 = Instantiate(splashPrefab, transform.position, Quaternion.identity);
		splash3.transform.parent = transform;
		splash3.transform.localPosition = Vector3.zero;
	}
}
