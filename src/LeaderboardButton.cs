/*
 * An always-enabled trigger that opens the leaderboard through AchievementManager.
 */
using DG.Tweening;
using UnityEngine;

public class LeaderboardButton : Triggerer {

    public override void Handle ()
    {
        AchievementManager.ShowLeaderboard();
    }

	public override bool IsEnabled()
	{
		return true;
	}

}
