/*
 * Keeps a palette-driven background color in static fields. Start applies the first color to the
 * sprites and the camera. Showing the ingame menu or hiding the score screen reapplies the current
 * color, and a new ball tints the score-screen background. Game over tints the main-menu
 * background, then advances to the next palette entry, wrapping to the start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class RandomBgColor : MonoBehaviour {
	public static Color currentColor;
	public List<SpriteRenderer> rndrs;
	public SpriteRenderer mainMenuBgRndr;
	public SpriteRenderer scoreSceenBgRndr;
	public List<Color> colors;

	private static int currentColorIndex = 0;

	void Start () {
		currentColor = colors [0];

		rndrs.ForEach ((SpriteRenderer rndr) => {
			rndr.DOColor (currentColor, 0.5f).SetEase(Ease.Linear);
		});
		Camera.main.backgroundColor = currentColor;

		Eventz.OnShowIngameMenu.Observer += () => {
			StartCoroutine (SetColor (0.0f));
		};
		Eventz.OnNewBall.Observer += () => {
			StartCoroutine (SetScoreScreenColor (0.0f));
		};
		Eventz.OnHideScoreScreen.Observer += () => {
			StartCoroutine (SetColor(0.0f));
		};
		Eventz.OnGameOver.Observer += () => {
			StartCoroutine (SetMainMenuColor (0.0f));
		};
	}

	IEnumerator SetColor (float delay) {
		yield return new WaitForSeconds (delay);
		
		rndrs.ForEach ((SpriteRenderer rndr) => {
			rndr.DOColor (currentColor, 0.0f).SetEase(Ease.Linear);
		});
		Camera.main.backgroundColor = currentColor;
	}

	IEnumerator SetMainMenuColor (float delay) {
		yield return new WaitForSeconds (delay);
		
		mainMenuBgRndr.DOColor (currentColor, 0.0f).SetEase(Ease.Linear);

		// The index is static, so the rotation carries across instances; with 3 colors it runs 1,
		// 2, 0.
		currentColorIndex++;
		if (currentColorIndex >= colors.Count) {
			currentColorIndex = 0;
		}
		currentColor = colors [currentColorIndex];
	}

	IEnumerator SetScoreScreenColor (float delay) {
		yield return new WaitForSeconds (delay);

		scoreSceenBgRndr.DOColor (currentColor, 0.0f).SetEase(Ease.Linear);
	}
}
