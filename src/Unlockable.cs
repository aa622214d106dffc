using System.Collections.Generic;
using UnityEngine;

// A ball of the themes menu. The default and the random ball are always unlocked and never saved as unlocked.
public class Unlockable : Triggerer {

	public static Unlockable currentUnlockable, defaultUnlockable;
	public static List<Unlockable> unlockedUnlockables = new List<Unlockable>();	// real balls only, never the random one
	static Unlockable offered;

	public SpriteRenderer rndr;
	public SelectUnlockableButton selectButton;
	public bool isRandom, facebook, twitter;
	public bool isUnlocked;
	public int index;

	// HorizontalScrollingMenu calls this on every ball in order, index 0 first.
	public void Init() {
		if (index == 0) {
			currentUnlockable = defaultUnlockable = offered = null;
			unlockedUnlockables = new List<Unlockable>();
			Eventz.OnThemeUnlocked.Observer += BuyOffered;
		}
		if (!isRandom && !defaultUnlockable) defaultUnlockable = this;
		if (isRandom || this == defaultUnlockable) isUnlocked = true;
		if (isUnlocked && !isRandom) unlockedUnlockables.Add(this);
		if (index == Score.dto.selectedUnlockable || !currentUnlockable && this == defaultUnlockable) currentUnlockable = this;
	}

	public override void Handle() {
		if (!isUnlocked && facebook) SocialButton.OpenFacebookPage();
		if (!isUnlocked && twitter) SocialButton.OpenTwitterPage();
		if (!isUnlocked && (facebook || twitter)) Unlock();
		if (isUnlocked) {
			offered = null;
			Choose();
		} else {
			offered = this;
			if (Score.dto.bonusScore >= Constants.UNLOCKABLE_PRICE) selectButton.SetUnlock();
			else selectButton.SetDisabled();
		}
	}

	public override bool IsEnabled() {
		return true;
	}

	// Unlocks for the price without choosing it.
	public Sprite UnlockSilent() {
		Pay();
		Unlock();
		return rndr.sprite;
	}

	// The select button's unlock; a colour theme's unlock emits the same event while Theme.doneUnlocking is false.
	static void BuyOffered() {
		if (!offered || !Theme.doneUnlocking) return;
		offered.Pay();
		offered.Unlock();
		offered.Choose();
		offered = null;
	}

	void Pay() {
		Score.dto.bonusScore -= Constants.UNLOCKABLE_PRICE;
		Eventz.OnUpdatedBonusScore.Emit(-Constants.UNLOCKABLE_PRICE);
	}

	void Unlock() {
		isUnlocked = true;
		unlockedUnlockables.Add(this);
		Score.dto.unlockedUnlockables.Add(index);
		Score.Save();
	}

	void Choose() {
		currentUnlockable = this;
		Score.dto.selectedUnlockable = index;
		Score.Save();
		selectButton.SetSelect();
	}
}
