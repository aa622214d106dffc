/*
 * Slides a menu container by a set offset for each game event, so each menu's inspector vectors
 * decide where it moves on each event. Every move sets the static TRANSITION_DONE to false, tweens
 * for 0.5 s, and sets the flag back to true after 0.6 s. ButtonSprite ignores input while the flag
 * is false, so any menu in motion blocks every button.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MenuTransition : MonoBehaviour {

	public Vector3 onShowMainMenu;
	public Vector3 onShowIngameMenu;
	public Vector3 onGameOver;
	
	public Vector3 onSettingsMenu;
	public Vector3 onHideSettingsMenu;

	public Vector3 onRestartGame;
	public Vector3 onShowScoreScreen;
	public Vector3 onHideScoreScreen;

	public Vector3 onShowThemesMenu;
	public Vector3 onHideThemesMenu;

	public Vector3 onOfferContinue;
	public Vector3 onContinue;
	public Vector3 onSkipContinue;

	public Vector3 onShowCasinoMenu;
	public Vector3 onShowCasinoMenuFromUnlockables;
	public Vector3 onHideCasinoMenu;

	public bool isUnlockablesMenu;
	public bool isCasinoMenu;

	private void Start () {
		Eventz.OnShowMainMenu.Observer += () => {
			Move(onShowMainMenu);
		};
		Eventz.OnShowIngameMenu.Observer += () => {
			Move(onShowIngameMenu);
		};
		Eventz.OnInterstitialDone.Observer += () => {
			Move(onGameOver);
		};
		Eventz.OnSettingsMenu.Observer += () => {
			Move(onSettingsMenu);
		};
		Eventz.OnHideSettingsMenu.Observer += () => {
			Move(onHideSettingsMenu);
		};
		Eventz.OnRestartGame.Observer += () => {
			Move(onRestartGame);
		};
		Eventz.OnShowScoreScreen.Observer += () => {
			Move(onShowScoreScreen);
		};
		Eventz.OnHideScoreScreen.Observer += () => {
			Move(onHideScoreScreen);
		};
		Eventz.OnShowThemesMenu.Observer += () => {
			Move(onShowThemesMenu);
		};
		Eventz.OnHideThemesMenu.Observer += () => {
			Move(onHideThemesMenu);
		};
		Eventz.OnOfferContinue.Observer += () => {
			Move(onOfferContinue);
		};
		Eventz.OnContinue.Observer += () => {
			Move(onContinue);
		};
		Eventz.OnSkipContinue.Observer += () => {
			Move(onSkipContinue);
		};
		Eventz.OnShowCasinoMenu.Observer += () => {
			Move(onShowCasinoMenu);
		};
		Eventz.OnShowCasinoMenuFromUnlockables.Observer += () => {
			Move(onShowCasinoMenuFromUnlockables);
		};
		Eventz.OnHideCasinoMenu.Observer += () => {
			// && binds tighter than ||, so the casino menu always moves, the unlockables menu
			// moves only when the video was clicked from it, and any other menu moves only when it
			// was not; for example, a plain menu stays put when clickedFromUnlockablesMenu is
			// true.
			if(isUnlockablesMenu && VideoButton.clickedFromUnlockablesMenu || (!isUnlockablesMenu && !VideoButton.clickedFromUnlockablesMenu || isCasinoMenu)) {
				Move(onHideCasinoMenu);
			}
		};
	}

	private void Move(Vector3 delta) {
		TRANSITION_DONE = false;
		// A blendable move adds the delta to the current position, so the vectors are relative
		// offsets, and tweens that overlap add together.
		transform.DOBlendableMoveBy(delta, .5f, false).SetEase(Ease.InOutSine);
		StartCoroutine(_Move());
	}

	private IEnumerator _Move() {
		// The 0.6 s wait outlasts the 0.5 s tween, so the flag clears only after the slide has
		// finished.
		yield return new WaitForSeconds(0.6f);
		TRANSITION_DONE = true;
	}

	public static bool TRANSITION_DONE = true;
}
