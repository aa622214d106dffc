/*
 * A theme button with three exclusive modes set by SetSelect, SetUnlock and SetDisabled, starting
 * in Select. In Select it shows the icon, and a trigger emits theme-selected, then
 * hide-themes-menu. In Unlock it shows a star and Constants.UNLOCKABLE_PRICE at full opacity, and
 * a trigger emits OnThemeUnlocked when the saved bonus score covers the price. In Disabled it
 * shows the same price at half opacity and cannot be triggered.
 */
using DG.Tweening;
using UnityEngine;

public class SelectUnlockableButton :
	Triggerer {
	public SpriteRenderer bgRndr;

	public SpriteRenderer starRndr;

	public SpriteRenderer iconRndr;

	public TypogenicText text;
	private bool isSelect;
	private bool isUnlock;
	private bool isDisabled;

	private void Start() {
		this.SetSelect();

		// A disabled button switches to Unlock as soon as a bonus score update makes the price
		// affordable; the delta argument is not read.
		Eventz.OnUpdatedBonusScore.Observer += (object delta) => {
			if (this.isDisabled && Score.dto.bonusScore >= Constants.UNLOCKABLE_PRICE) {
				this.SetUnlock();
			}
		};
	}

	public override void Handle() {
		if (this.isSelect) {
			Eventz.OnThemeSelected.Emit();
			Eventz.OnHideThemesMenu.Emit();
		} else if (this.isUnlock && Score.dto.bonusScore >= Constants.UNLOCKABLE_PRICE) {
			Eventz.OnThemeUnlocked.Emit();
		}
	}

	public override bool IsEnabled() {
		return !this.isDisabled;
	}

	public void SetSelect() {
		this.isSelect = true;
		this.isUnlock = false;
		this.isDisabled = false;
		this.bgRndr.color = Util.Color(this.bgRndr.color, 1f);
		this.iconRndr.enabled = true;
		this.text.GetComponent<MeshRenderer>().enabled = false;
		this.starRndr.enabled = false;
	}

	public void SetUnlock() {
		this.isSelect = false;
		this.isUnlock = true;
		this.isDisabled = false;
		this.bgRndr.color = Util.Color(this.bgRndr.color, 1f);
		this.iconRndr.enabled = false;
		this.starRndr.enabled = true;
		this.text.GetComponent<MeshRenderer>().enabled = true;
		this.text.Text = string.Empty + Constants.UNLOCKABLE_PRICE;
		// DOFade with zero duration sets the text material's alpha at once.
		this.text.GetComponent<MeshRenderer>().material.DOFade(1f, 0f);
		this.starRndr.color = Util.Color(this.starRndr.color, 1f);
	}

	public void SetDisabled() {
		this.isSelect = false;
		this.isUnlock = false;
		this.isDisabled = true;
		this.iconRndr.enabled = false;
		this.starRndr.enabled = true;
		this.text.GetComponent<MeshRenderer>().enabled = true;
		this.bgRndr.color = Util.Color(this.bgRndr.color, 0.5f);
		this.starRndr.color = Util.Color(this.starRndr.color, 0.5f);
		this.text.Text = string.Empty + Constants.UNLOCKABLE_PRICE;
		this.text.GetComponent<MeshRenderer>().material.DOFade(0.5f, 0f);
	}
}
