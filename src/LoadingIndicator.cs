/*
 * A single-instance loading overlay reached through static calls, which need Start to have set
 * instance. Show sets ON, which ButtonSprite checks in order to reject presses, then mutes audio,
 * pauses the in-game song and shows the container. Hide undoes each of these. The timed overload
 * hides the overlay after a delay and then runs the callback.
 */
using UnityEngine;
using System;
using System.Collections;

public class LoadingIndicator : MonoBehaviour {

	public static bool ON;

	public Transform containerToToggle;

	private static LoadingIndicator instance = null;

	private void Start () {
		instance = this;
	}

	public static void Show() {
		ON = true;
		AudioClips.AUDIO_ON = false;
		AudioClips.PauseIngameSong();
		instance.containerToToggle.gameObject.SetActive(true);
	}

	public static void Show(float hideAfterSeconds, Action cb) {
		ON = true;
		AudioClips.AUDIO_ON = false;
		AudioClips.PauseIngameSong();
		instance.containerToToggle.gameObject.SetActive(true);
		instance.StartCoroutine(instance.HideAfterSeconds(hideAfterSeconds, cb));
	}

	private IEnumerator HideAfterSeconds(float hideAfterSeconds, Action cb) {
		yield return new WaitForSeconds(hideAfterSeconds);
		Hide();
		// The callback is optional and runs after Hide, so the overlay is already gone.
		if(!Util.IsNull(cb)) {
			cb();
		}
	}

	public static void Hide() {
		ON = false;
		AudioClips.AUDIO_ON = true;
		AudioClips.PlayIngameSong();
		instance.containerToToggle.gameObject.SetActive(false);
	}
}
