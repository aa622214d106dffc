/*
 * Toggles the saved haptic setting and shows an overlay while it is off; Update destroys the
 * object on its first frame.
 */
using DG.Tweening;
using UnityEngine;

public class HapticToggle : Triggerer {

	public GameObject offOverlay;

	private void Start () {
		offOverlay.SetActive(!Score.dto.haptic);
	}

	private void Update() {
		Destroy(this.gameObject);
	}

    public override void Handle ()
    {
		// The overlay is set from the value before it flips, so it becomes active when haptics
		// turn off.
		offOverlay.SetActive(Score.dto.haptic);
		Score.dto.haptic = !Score.dto.haptic;
		Score.Save();
    }

	public override bool IsEnabled()
	{
		return true;
	}

}
