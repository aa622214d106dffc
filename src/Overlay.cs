/*
 * Fades a sprite's alpha to 120/255 over half a second when the score screen or the continue offer
 * appears, and back to zero over a quarter second on hide, main menu, in-game menu or continue
 * events.
 */
using DG.Tweening;
using UnityEngine;

public class Overlay :
	MonoBehaviour {
	public SpriteRenderer rndr;

	private void Start() {
		Eventz.OnShowScoreScreen.Observer += this.Show;
		Eventz.OnHideScoreScreen.Observer += this.Hide;
		Eventz.OnShowMainMenu.Observer += this.Hide;
		Eventz.OnShowIngameMenu.Observer += this.Hide;
		Eventz.OnOfferContinue.Observer += this.Show;
		Eventz.OnContinue.Observer += this.Hide;
	}

	private void Show() {
		// Each fade starts from the alpha currently on the renderer and rewrites only the alpha on
		// every step, keeping the colour's other channels.
		var alpha = this.rndr.color.a;
		DOTween.To(() => alpha,
										 (float na) => {
											 alpha = na;
											 this.rndr.color = Util.Color(this.rndr.color, alpha);
										 },
										 120f / 255f, 0.5f).SetEase(Ease.Linear);
	}

	private void Hide() {
		var alpha = this.rndr.color.a;
		DOTween.To(() => alpha,
										 (float na) => {
											 alpha = na;
											 this.rndr.color = Util.Color(this.rndr.color, alpha);
										 },
										 0f, 0.25f).SetEase(Ease.Linear);
	}
}
