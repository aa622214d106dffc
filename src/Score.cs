using System;
using System.Collections.Generic;
using UnityEngine;

// The saved progress.
public class Score {

	const string FILENAME = "score.json";

	public static bool bonusMode;
	public static bool newHighscore;

	static ScoreDTO loaded;

	public static ScoreDTO dto {
		get {
			if (loaded == null) Load();
			return loaded;
		}
	}

	// (Re)reads the progress from persistentDataPath; defaults when there is none.
	public static void Load() {
		loaded = Serializer.Load<ScoreDTO>(Application.persistentDataPath + "/" + FILENAME) ?? new ScoreDTO();
	}

	public static void Save() {
		Serializer.Save(dto, Application.persistentDataPath + "/" + FILENAME);
	}

	[Serializable]
	public class ScoreDTO {
		public int bonusScore, highscore, cumulativeScore, nGameSessions, nGiftsTaken;
		public DateTime nextGiftTimestamp;	// default lies in the past: the gift is ready
		public TimeSpan nextGiftTimeSpan;
		public bool audio = true, music = true, haptic = true;
		public bool noads, likedOnFacebook;
		public string nameOfSelectedTheme;
		public List<int> unlockedUnlockables = new List<int>();
		public int selectedUnlockable = -1;	// index of the chosen ball, -1: the default one
		public bool achievement1Unlocked, achievement2Unlocked, achievement3Unlocked, achievement4Unlocked, achievement5Unlocked,
			achievement6Unlocked, achievement7Unlocked, achievement8Unlocked, achievement9Unlocked, achievement10Unlocked;
	}
}
