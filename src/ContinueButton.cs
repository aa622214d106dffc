/*
 * One of two continue offers after a game over. The watchVideo variant starts a countdown when a
 * continue is offered and shows an ad when pressed. The pay variant shows the price, dims itself
 * when the bonus score cannot cover it, and spends the price to continue. Handle acts only when
 * timer.StopTimer returns true, and the subscriptions made in Start are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ContinueButton : Triggerer {

	public bool watchVideo;
	public bool pay;

	public TypogenicText text;
	public float inDelay;
	public float outDelay;

	public SpriteRenderer rndr;
	public SpriteRenderer bgRndr;

	public TimerBar timer;

	private void Start () {
		if(watchVideo) {
			Eventz.OnOfferContinue.Observer += FadeIn;
		}
		else if(pay) {

			text.Text = ""+Constants.CONTINUE_PRIZE;

			Eventz.OnOfferContinue.Observer += CheckBonusScore;
		}
	}

	private void OnDestroy() {
		if(watchVideo) {
			Eventz.OnOfferContinue.Observer -= FadeIn;
		}
		else if(pay) {
			Eventz.OnOfferContinue.Observer -= CheckBonusScore;
		}
	}

	public override void Handle ()
	{
		if(IsEnabled()) {
			if(!timer.StopTimer())
				return;

			if(watchVideo) {
				AdsManager.ShowContinueAd();
			}
			else if(pay) {
				// The balance is checked again before the price is deducted and saved.
				if(Score.dto.bonusScore >= Constants.CONTINUE_PRIZE) {
					Score.dto.bonusScore -= Constants.CONTINUE_PRIZE;
					Score.Save();
					Eventz.OnCountBonusScore.Emit(-Constants.CONTINUE_PRIZE);
					Eventz.OnContinue.Emit();
				}
			}
		}
	}

	public override bool IsEnabled ()
	{
		// Reads as (pay and affordable) ? !gameOver : (watchVideo ? !gameOver : false); for
		// example, a pay button with bonus 50 against a price of 100 is disabled.
		return pay && Score.dto.bonusScore >= Constants.CONTINUE_PRIZE ? !GameManager.gameOver : watchVideo ? !GameManager.gameOver : false;
	}

	private void CheckBonusScore() {
		if(Score.dto.bonusScore < Constants.CONTINUE_PRIZE) {
			rndr.color = Util.Color(rndr.color, 0.5f);
			bgRndr.color = Util.Color(bgRndr.color, 0.5f);
			// A zero duration applies the alpha at once.
			text.GetComponent<Renderer>().material.DOFade(0.5f, 0f);
		}
		else {
			rndr.color = Util.Color(rndr.color, 1f);
			bgRndr.color = Util.Color(bgRndr.color, 1f);
			text.GetComponent<Renderer>().material.DOFade(1f, 0f);
		}
	}

	private void FadeIn() {
		StartCoroutine(_FadeIn());
	}
	private IEnumerator _FadeIn() {
		timer.PrepareStart();
		yield return new WaitForSeconds(inDelay);
		// The duration constant is divided by 1000, so it is treated as milliseconds; when the
		// timer runs out, the continue is skipped.
		timer.StartTimer(Constants.CONTINUE_TIMER_DURATION/1000f, delegate {
			Eventz.OnSkipContinue.Emit();
			Eventz.OnOffScreen.Emit();
		});
	}


}
