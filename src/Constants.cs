/// <summary>
/// Game-wide fixed values: store and service identifiers, shot speed, bonus sizes and chances, and
/// the prices, prizes and timings of continues, gifts, rewarded videos, unlockables and bonus mode.
/// Chances are fractions of one (0.3 and 0.1). Only the continue timer is marked as milliseconds.
/// As const fields these are compiled into each use, and Scene.Load's static reset leaves them out
/// because it skips literal fields.
/// </summary>
public class Constants {

	public const string GAME_NAME = "Sample Game";
	public const string APP_ID = "com.samplegamestudio.game";
	public const string PUBLISHER_URL = "https://www.example.com/publisher";
	public const string WEBSITE_URL = "https://www.example.com";
	public const string HEYZAP_PUBLISHER_ID = "HEYZAP_PUBLISHER_ID";

	public const string leaderboardID = "LEADERBOARD_ID";
	public const string ACHIEVEMENT_1 = "ACHIEVEMENT_1_ID";
	public const string ACHIEVEMENT_2 = "ACHIEVEMENT_2_ID";
	public const string ACHIEVEMENT_3 = "ACHIEVEMENT_3_ID";
	public const string ACHIEVEMENT_4 = "ACHIEVEMENT_4_ID";
	public const string ACHIEVEMENT_5 = "ACHIEVEMENT_5_ID";
	public const string ACHIEVEMENT_6 = "ACHIEVEMENT_6_ID";
	public const string ACHIEVEMENT_7 = "ACHIEVEMENT_7_ID";
	public const string ACHIEVEMENT_8 = "ACHIEVEMENT_8_ID";
	public const string ACHIEVEMENT_9 = "ACHIEVEMENT_9_ID";
	public const string ACHIEVEMENT_10 = "ACHIEVEMENT_10_ID";

	public const float SHOT_SPEED = 10f;
	public const int PERFECT_BONUS = 1;
	public const int UBER_BONUS = 5;
	public const float CHANCE_BONUS = 0.3f;
	public const float CHANCE_UBER_BONUS = 0.1f;

	public const int MIN_CONTINUE_SCORE = 5;
	public const int CONTINUE_PRIZE = 20;
	public const int CONTINUE_TIMER_DURATION = 5000;	// milliseconds

	public const int BONUS_GIFT = 25;
	public const int REWARDED_VIDEO_BONUS = 100;
	public const int UNLOCKABLE_PRICE = 100;
	public const int BONUS_MODE_CUMULATIVE_SCORE = 100;
	public const float BONUS_MODE_DURATION = 30f;
}
