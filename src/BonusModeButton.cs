/*
 * A gift button. When pressed, it adds BONUS_GIFT to the saved bonus score, resets the cumulative
 * score, announces the gift amount and hides itself. BonusModeProgress calls Enable once its bar
 * fills.
 */
using UnityEngine;

public class BonusModeButton : Triggerer {

	public SpriteRenderer rndr;
	public SpriteRenderer bgRndr;
	public TextMesh text;
    public GameObject giftTextPrefab;

    public override void Handle() {
        
        if (IsEnabled()) {
			Score.dto.bonusScore += Constants.BONUS_GIFT;
			Score.dto.cumulativeScore = 0;
			Score.Save();
			Eventz.OnUpdatedBonusScore.Emit(Constants.BONUS_GIFT);
            // IsEnabled always returns true, so disabling the collider is what stops repeat
            // presses.
            Disable();

            Instantiate(giftTextPrefab, giftTextPrefab.transform.position, Quaternion.identity);
		}
    }

	public void Disable() {
		GetComponent<Collider2D>().enabled = false;
		rndr.enabled = false;
		bgRndr.enabled = false;
		text.text = string.Empty;
	}

    public override bool IsEnabled() {
        return true;
    }

	public void Enable() {
		rndr.enabled = true;
		bgRndr.enabled = true;
		GetComponent<Collider2D>().enabled = true;
		text.text = "+" + Constants.BONUS_GIFT + "";
	}

}
