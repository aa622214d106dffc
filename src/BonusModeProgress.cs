/*
 * Shows progress toward the bonus gift as a text and as a marker placed between two points. It
 * redraws after every score update and after a gift is claimed. Reaching the target resets the
 * saved cumulative score and shows the gift button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BonusModeProgress : MonoBehaviour {

	public BonusModeButton bonusModeButton;
	public Transform progresspoint;
	public Transform startpoint;
	public Transform endpoint;
	public TextMesh text;
	private static float progress;

	void Start() {

		text.text = string.Empty + Score.dto.cumulativeScore + "/" + Constants.BONUS_MODE_CUMULATIVE_SCORE;

		Eventz.OnUpdatedScore.Observer += delegate {
			StartCoroutine(UpdateProgressBar());
		};

        Eventz.OnUpdatedBonusScore.Observer += delegate (object amount){
			// Only the gift amount triggers a redraw, and the cast needs an int payload.
			if ((int) amount == Constants.BONUS_GIFT) {
				StartCoroutine(UpdateProgressBar());
            }
        };
	}

	IEnumerator UpdateProgressBar() {
		// Wait for a frame
		yield return new WaitForSeconds(0f);

		text.text = string.Empty + Score.dto.cumulativeScore + "/" + Constants.BONUS_MODE_CUMULATIVE_SCORE;
		// The button is hidden on every redraw and shown again only when the bar is full.
		bonusModeButton.Disable();

		// Example with a target of 100: a cumulative score of 75 gives 0.75, which puts the marker
		// three quarters of the way along; a score of 130 is clamped to 1.
		progress = (float) Score.dto.cumulativeScore / Constants.BONUS_MODE_CUMULATIVE_SCORE;

		if (Score.dto.cumulativeScore == 0f) {
			progress = 0f;
		} else if (progress >= 1f) {
			progress = 1f;
			Score.dto.cumulativeScore = 0;
			Score.Save();
			bonusModeButton.Enable();
		}

		progresspoint.position = startpoint.position + (endpoint.position - startpoint.position) * progress;
	}

}
