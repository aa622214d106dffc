/*
 * While the game is not over, a trigger stops the TimerBar. If StopTimer returns true, it emits
 * OnSkipContinue and then OnOffScreen.
 */
using UnityEngine;

public class SkipContinueButton :
  Triggerer {
	public float inDelay;
	public float outDelay;
	public SpriteRenderer rndr;
	public SpriteRenderer bgRndr;
	public TimerBar timer;

	public override void Handle() {
		if (this.IsEnabled() && this.timer.StopTimer()) {
			Eventz.OnSkipContinue.Emit();
			Eventz.OnOffScreen.Emit();
		}
	}

	public override bool IsEnabled() {
		return !GameManager.gameOver;
	}
}
