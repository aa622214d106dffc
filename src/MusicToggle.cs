/*
 * Flips the saved music flag on each trigger, saves it, shows the off overlay only while music is
 * off, and emits an event for the new state.
 */
using UnityEngine;

public class MusicToggle :
	Triggerer {
	public GameObject offOverlay;

	private void Start() {
		this.offOverlay.SetActive(!Score.dto.music);
	}

	public override void Handle() {
		// The overlay is set from the old value before the flip, so it ends up active exactly when
		// music is now off.
		this.offOverlay.SetActive(Score.dto.music);
		Score.dto.music = !Score.dto.music;
		Score.Save();
		if (Score.dto.music) {
			Eventz.OnEnabledMusic.Emit();
		} else {
			Eventz.OnDisabledMusic.Emit();
		}
	}

	public override bool IsEnabled() {
		return true;
	}
}
