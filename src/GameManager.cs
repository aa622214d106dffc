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
		Eventz.OnGameOver.Observer += () => {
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
}
