/*
 * Keeps a bonus score label in step with Score.dto.bonusScore and animates it in response to four
 * events. Each handler waits a frame, then either sets the text directly or counts up with a
 * tween; the mainMenu, unlockableMenu and scoreScreen flags decide which. In gameplay, where no
 * flag is set, updates bump the icon and spawn a splash. In menus, earned points count up and may
 * spawn splashes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BonusText : MonoBehaviour {

	public Transform icon;
	public GameObject hitSplashPrefab;

	public bool mainMenu;
    public bool unlockableMenu;
    public bool scoreScreen;

	private TypogenicText text;

    void Start() {

		text = GetComponent<TypogenicText>();
		text.Text = string.Empty + Score.dto.bonusScore;
	    
		// Each handler casts its payload to int, so emitters must pass an int delta.
		Eventz.OnUpdatedBonusScore.Observer += delegate(object delta) {
			StartCoroutine(UpdateText((int) delta));
		};

        Eventz.OnCountBonusScore.Observer += delegate(object delta) {
            StartCoroutine(CountText((int) delta));
        };

        Eventz.OnEarnBonusScore.Observer += delegate(object delta) {
            StartCoroutine(EarnBonusScore((int)delta));
        };

        Eventz.OnRewardedBonusScore.Observer += delegate(object delta) {
            StartCoroutine(EarnBonusScore((int)delta));
        };
    }

	IEnumerator UpdateText(int delta = 0) {
		// Wait for a frame
		yield return new WaitForSeconds(0f);


		text.Text = string.Empty + Score.dto.bonusScore;

		// Sound and the splash play only in gameplay, and the splash is parented alongside this
		// label.
		if (!mainMenu && !unlockableMenu && !scoreScreen) {
			AudioClips.PlayBonusScoreClip();
			var instance = Instantiate(hitSplashPrefab, icon.position, Quaternion.identity);
			instance.transform.parent = transform.parent;
        }

		DOTween.Sequence()
			.Append(
				icon.DOBlendableScaleBy(new Vector3(0.2f, 0.2f, 0f), 0.01f)
					.SetEase(Ease.Linear)
			)
			.Append(
				icon.DOBlendableScaleBy(new Vector3(0.2f, 0.2f, 0f) * -1, 0.3f)
					.SetEase(Ease.OutSine)
			);
	}

    IEnumerator CountText(int delta) {
		// Wait for a frame
		yield return new WaitForSeconds(0f);

        if (mainMenu || unlockableMenu || scoreScreen) {
			// No animation
            text.Text = string.Empty + Score.dto.bonusScore;
        } else {
			// Custom animation
            int score = Score.dto.bonusScore - delta;
            int currentScore = score;
			DOTween.To(() => score, ns => { 
							score = ns; 
							text.Text = string.Empty + score; 
							if (score != currentScore) {
								currentScore = score;
								AudioClips.PlayScoreCountClip(); 
							}
						}, Score.dto.bonusScore, 0.5f)
				   .SetEase(Ease.Linear);
        }
    }

	IEnumerator EarnBonusScore(int delta) {
		// Wait for a frame
		yield return new WaitForSeconds(0f);

		if (mainMenu || unlockableMenu || scoreScreen) {
			// Custom animation
			int score = Score.dto.bonusScore - delta;
            int currentScore = score;
			DOTween.To(() => score, ns => { 
							score = ns; 
							text.Text = string.Empty + score; 
							// Of the menus, only the main menu plays the tick sound.
							if (score != currentScore  && mainMenu) {
								currentScore = score;
								AudioClips.PlayScoreCountClip(); 
							}
						}, Score.dto.bonusScore, 0.5f)
				   .SetEase(Ease.Linear);

			yield return new WaitForSeconds(0.5f);
			// After the count finishes, three splashes follow one second apart, except in the
			// unlockable menu or when no prefab is set.
			if (!unlockableMenu && hitSplashPrefab) {
				if (mainMenu) AudioClips.PlayBonusScoreClip();
				Instantiate(hitSplashPrefab, icon.position, Quaternion.identity);
				yield return new WaitForSeconds(1f);
				Instantiate(hitSplashPrefab, icon.position, Quaternion.identity);
				yield return new WaitForSeconds(1f);
				Instantiate(hitSplashPrefab, icon.position, Quaternion.identity);
			}
		} else {
			text.Text = string.Empty + Score.dto.bonusScore;
		}
    }
}
