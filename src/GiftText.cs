/*
 * Shows "+" with the gift constant chosen by the first true flag: bonus, video, then uber. It then
 * drifts up by distance while fading out over duration.
 */
using UnityEngine;
using DG.Tweening;

public class GiftText : MonoBehaviour {

	public TypogenicText text;
	public bool bonus;
	public bool video;
	public bool uberBonus;
	public float duration = 3f;
	public float distance = 2f;

	// Use this for initialization
	void Start () {
		if (bonus)
			text.Text = "+" + Constants.BONUS_GIFT;
		else if (video)
			text.Text = "+" + Constants.REWARDED_VIDEO_BONUS;
		else if (uberBonus)
			text.Text = "+" + Constants.UBER_BONUS;
		
		transform.DOBlendableMoveBy (Vector3.up*distance, duration);
		text.GetComponent<MeshRenderer> ().material.DOFade (0, duration);
	}
}
