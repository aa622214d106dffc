/*
 * Drives a round through Eventz: OnPrepareGame resets the score and starts play, going off screen
 * while playing fires OnGameOver, and that handler tallies, saves and shows the score screen.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public static bool gameOver;
	public static bool gameStarted;
	public static int score;
	public static int perfectShotCounter;
    public static bool appJustStarted = true;
    public static bool appAlreadyStarted = false;

	/// <summary>
	/// Statics outlive scene reloads, so appJustStarted stays true only on the first Awake in the
	/// app's life and turns false on every later one.
	/// </summary>
	void Awake() {
        Application.targetFrameRate = 60;
        if (!appAlreadyStarted)
        {
            appAlreadyStarted = true;
        }
        else {
            appJustStarted = false;
        }
	}
	
	void Start() {
		Eventz.OnPrepareGame.Observer += StartGame;
		Eventz.OnOffScreen.Observer += () => { if (GameManager.gameStarted) Eventz.OnGameOver.Emit(); };
		Eventz.OnGameOver.Observer += () => {
			// The gameStarted check keeps a repeated OnGameOver from adding the score twice.
			if (GameManager.gameStarted) Tally();
			GameManager.gameStarted = false;
			GameManager.gameOver = true;
			Score.Save();
			Eventz.OnShowScoreScreen.Emit ();
		};
    }

	void StartGame() {
		GameManager.score = 0;
		Eventz.OnGameStarted.Emit();
		GameManager.gameStarted = true;
		GameManager.gameOver = false;
	}	

	// Once a game, at its end.
	void Tally() {
		Score.newHighscore = score > Score.dto.highscore;
		if (Score.newHighscore) {
			Score.dto.highscore = score;
			Eventz.OnNewHighscore.Emit();
		}
		Score.dto.cumulativeScore += score;
		Eventz.OnUpdatedScore.Emit();
	}
}
