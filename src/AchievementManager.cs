/*
 * Connects gameplay events to Google Play Games through Unity's Social API. It signs in once per
 * process, unlocks achievements at score and perfect-shot thresholds, and syncs the high score
 * with the leaderboard. Start subscribes handlers to game-over, theme-unlocked and new-highscore
 * events; each handler checks a persisted flag on Score.dto. Unlock sets and saves that flag, then
 * reports, signing in again first when needed. After a successful sign-in, LoadScore compares the
 * player's leaderboard entry with the local high score.
 */
using System;
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
	/// <summary>
	/// Static, so it survives scene reloads: Login runs only for the first Start in the process,
	/// even if that sign-in fails.
	/// </summary>
	static bool loggedIn;

	void Start()
	{
		
		try
		{
			if (!loggedIn)
			{
				loggedIn = true;
				Login(ProcessAuthentication);
			}


			Eventz.OnGameOver.Observer += () =>
			{
				// Thresholds are checked independently, so a score of 60 with no flags set unlocks
				// achievements 1, 2 and 3 in the same game over.
				if (GameManager.score >= 5 && !Score.dto.achievement1Unlocked)
				{
					Unlock(Constants.ACHIEVEMENT_1, () =>
					{
						Score.dto.achievement1Unlocked = true;
						Score.Save();
					});
				}
				if (GameManager.score >= 25 && !Score.dto.achievement2Unlocked)
				{
					Unlock(Constants.ACHIEVEMENT_2, () =>
					{
						Score.dto.achievement2Unlocked = true;
						Score.Save();
				    });
				}
				if (GameManager.score >= 50 && !Score.dto.achievement3Unlocked)
				{
					Unlock(Constants.ACHIEVEMENT_3, () =>
					{
						Score.dto.achievement3Unlocked = true;
						Score.Save();
				    });
				}
				if (GameManager.score >= 100 && !Score.dto.achievement4Unlocked)
				{
					Unlock(Constants.ACHIEVEMENT_4, () =>
					{
						Score.dto.achievement4Unlocked = true;
						Score.Save();
				    });
				}
				if (GameManager.score >= 200 && !Score.dto.achievement5Unlocked)
				{
					Unlock(Constants.ACHIEVEMENT_5, () =>
					{
						Score.dto.achievement5Unlocked = true;
						Score.Save();
				    });
				}
				if (GameManager.score >= 500 && !Score.dto.achievement6Unlocked)
				{
					Unlock(Constants.ACHIEVEMENT_6, () =>
					{
						Score.dto.achievement6Unlocked = true;
						Score.Save();
				    });
				}

				if (GameManager.perfectShotCounter >= 3 && !Score.dto.achievement7Unlocked)
				{
					Unlock(Constants.ACHIEVEMENT_7, () =>
					{
						Score.dto.achievement7Unlocked = true;
						Score.Save();
				    });
				}
				if (GameManager.perfectShotCounter >= 6 && !Score.dto.achievement8Unlocked)
				{
					Unlock(Constants.ACHIEVEMENT_8, () =>
					{
						Score.dto.achievement8Unlocked = true;
						Score.Save();
				    });
				}
				if (GameManager.perfectShotCounter >= 12 && !Score.dto.achievement9Unlocked)
				{
					Unlock(Constants.ACHIEVEMENT_9, () =>
					{
						Score.dto.achievement9Unlocked = true;
						Score.Save();
				    });
				}
			};
			Eventz.OnThemeUnlocked.Observer += () =>
			{
				if (!Score.dto.achievement10Unlocked)
				{
					Unlock(Constants.ACHIEVEMENT_10, () =>
					{
						Score.dto.achievement10Unlocked = true;
						Score.Save();
					});
				}

			};
			Eventz.OnNewHighscore.Observer += () =>
			{
				ReportScore(Score.dto.highscore);
			};

		}catch(Exception e)
		{
			print(e);
		}

	}

	static void Login(Action<bool> cb)
	{	
		var cfg = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration
			.Builder()
			.Build();
		// The platform is initialized and activated before Authenticate so that Social calls go to
		// Play Games.
		GooglePlayGames.PlayGamesPlatform.InitializeInstance(cfg);	
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(cb);
	}

	public static void ShowAchievements()
	{
		Social.ShowAchievementsUI();
	}

	public static void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}
	
	static void ProcessAuthentication(bool success)
	{
		if (success)
		{
			LoadScore();
		}
		else
		{
			Debug.Log("Could not authenticate for GPGS/GameCenter");
		}
	}

	static void Unlock(string achievementId, Action successCb)
	{
		// When not signed in, the callback runs only after a successful new login; otherwise the
		// flag stays false and the next trigger tries again.
		if (Social.localUser.authenticated)
		{
			successCb();
			// A progress of 100 reports the achievement as fully completed.
			Social.ReportProgress(achievementId, 100, success => { });
		}
		else
		{
			Login(success =>
				{
					if (success && Social.localUser.authenticated)
					{
						successCb();
						Social.ReportProgress(achievementId, 100, reportSuccess => { });
					}
				});
		}
	}

	static void ReportScore(long score)
	{
		Debug.Log("Reporting score " + score + " on leaderboard " + Constants.leaderboardID);
		Social.ReportScore(score, Constants.leaderboardID, success =>
		{
			Debug.Log(success ? "Reported score successfully" : "Failed to report score");
		});
	}

	static void LoadScore()
	{
		print("hieraaa");
		Social.LoadScores(Constants.leaderboardID, scores => 
		{

			if(scores.Length > 0)
			{
				foreach(var score in scores)
				{
					
					if(score.userID == Social.localUser.id)
					{
						int fetchedHighScore = (int) score.value;

						// The larger value wins. For example, a server score of 70 against a local
						// 55 sets the local score to 70, while a server 40 against a local 55
						// reports 55 back. Equal values are only saved.
						if(fetchedHighScore > Score.dto.highscore)
						{
							Score.dto.highscore = fetchedHighScore;
						}
						else if(fetchedHighScore < Score.dto.highscore)
						{
							ReportScore(Score.dto.highscore);
						}
						
						Score.Save();
						
						Eventz.OnFetchedScore.Emit();
					}
				}
			}
		});
	}
}
