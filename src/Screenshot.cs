using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class Screenshot {

	public const string PATH = "screenshot.png";
	public static string ABSOLUTE_PATH { get { return Application.persistentDataPath + "/" + PATH; } }

	static Texture2D shot;

	// Captures the screen after delay (on the AudioClips object, which is always in the scene), then calls cb.
	public static void TakeScreenshot(Action cb, float delay) {
		AudioClips._.StartCoroutine(Capture(cb, delay));
	}

	static IEnumerator Capture(Action cb, float delay) {
		yield return new WaitForSeconds(delay);
		shot = new Texture2D(Screen.width, Screen.height);
		shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		shot.Apply();
		cb();
	}

	public static void SaveScreenshot(Action cb) {
		File.WriteAllBytes(ABSOLUTE_PATH, (shot ?? new Texture2D(Screen.width, Screen.height)).EncodeToPNG());
		cb();
	}
}
