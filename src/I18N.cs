/*
 * Looks up display texts by key and formats them with arguments. Each read of _ builds a fresh
 * object, whose flags record whether the device language is one of eight listed languages.
 */
using System.Collections.Generic;
using UnityEngine;

// Texts by key; only an English table so far. The flags tell which system language is set.
public class I18N {

	/// <summary>
	/// Not cached: every access queries Application.systemLanguage again and allocates a new
	/// object.
	/// </summary>
	public static I18N _ { get { return new I18N(Application.systemLanguage); } }

	public bool korean, japanese, chineseSimplified, chineseTraditional, russian, turkish, vietnamese, thai;

	static readonly Dictionary<string, string> english = new Dictionary<string, string> {
		{ "PERFECT_SHOT_TEXT_1", "Perfect!" },
		{ "PERFECT_SHOT_TEXT_2", "Swish!" },
		{ "PERFECT_SHOT_TEXT_3", "Nice!" },
		{ "PERFECT_SHOT_TEXT_4", "Awesome!" },
		{ "PERFECT_SHOT_TEXT_5", "Amazing!" },
		{ "PERFECT_SHOT_TEXT_6", "Clean!" },
		{ "TWEET_HIGHSCORE", "I scored {0} points! Can you beat that?" }
	};

	I18N(SystemLanguage language) {
		korean = language == SystemLanguage.Korean;
		japanese = language == SystemLanguage.Japanese;
		chineseSimplified = language == SystemLanguage.ChineseSimplified;
		chineseTraditional = language == SystemLanguage.ChineseTraditional;
		russian = language == SystemLanguage.Russian;
		turkish = language == SystemLanguage.Turkish;
		vietnamese = language == SystemLanguage.Vietnamese;
		thai = language == SystemLanguage.Thai;
	}

	public static string Get(string key, params object[] args) {
		return string.Format(english[key], args);
	}
}
