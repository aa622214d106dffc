/*
 * Holds the current theme in a static field shared by all callers. Each Awake resets it to
 * initialTheme, and SetCurrentTheme replaces it.
 */
using UnityEngine;

public class ThemeManager : MonoBehaviour {

    public Theme initialTheme;
    private static Theme currentTheme;

	void Awake() {
	    currentTheme = initialTheme;
	}

    public static Theme GetCurrentTheme() {
        return currentTheme;
    }

    public static void SetCurrentTheme(Theme theme) {
        currentTheme = theme;
    }

}
