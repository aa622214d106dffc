/*
 * Fades the sprite to 0.784 alpha while the score screen shows, and back to transparent on hide,
 * on main menu and at Start.
 */
using UnityEngine;
using DG.Tweening;

public class FadeOnGameOver : MonoBehaviour {

	public SpriteRenderer rndr;

	void Start () {
		Eventz.OnShowScoreScreen.Observer += FadeIn;
		Eventz.OnHideScoreScreen.Observer += FadeOut;
		Eventz.OnShowMainMenu.Observer += FadeOut;

		FadeOut ();
	}

	void FadeIn() {
		rndr.material.DOFade (0.784f, .5f).SetEase (Ease.Linear);
	}

	void FadeOut() {
		rndr.material.DOFade (0f, .5f).SetEase (Ease.Linear);
	}
}
