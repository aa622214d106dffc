/*
 * A button that flips the saved audio flag, shows offOverlay while audio is off, and plays a click
 * when audio comes back on.
 */
using UnityEngine;

public class AudioToggle : Triggerer {

    public GameObject offOverlay;

    void Start() {
		offOverlay.SetActive(!Score.dto.audio);
    }

	public override void Handle() {
		offOverlay.SetActive(Score.dto.audio);
		Score.dto.audio = !Score.dto.audio;
        if (Score.dto.audio) AudioClips.PlayButtonClip();
		Score.Save();
    }

    public override bool IsEnabled() {
        return true;
    }
}
