// Stand-in for the native share sheet plugin (NativeShare): prints what would be shared.
using System;

public static class NativeShare {
	public static void ShareScreenshotWithText(string text, string url, string subject) {
		Console.WriteLine("[share] text: " + text + " | url: " + url + " | subject: " + subject + " | image: " + Screenshot.ABSOLUTE_PATH);
	}
}
