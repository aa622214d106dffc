/*
 * Plays whole games through the Play driver and checks the core loop against GameManager,
 * LevelManager and Score.dto: the menu on opening, a level with three balls, the lever shot,
 * perfect and rim scoring, misses, continues, special cups, the game-over screen and what a
 * restart keeps. Assertions mostly look for substrings in the app's console output, which holds
 * "show" dumps of labels as "Name: value" and tagged lines such as [sound] and [ad]. Shared
 * helpers reach the score of 5 that allows a continue, spend the three balls and spot the continue
 * offer.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game's own path: open, play, shoot, score, miss, continue, game over, and what a restart keeps.
public class GameTests {

	static GameObject Find(string name) {
		return Commands.Find(name);
	}

	static GameObject Ball() {
		return LevelManager._.ammo.currentBall;
	}

	// Two perfect shots (2 each) and a rim shot (1): score 5, the least that earns a continue (cups stay plain up to 5).
	static void ScoreFive(Play play, string start = "PlayButton") {
		// The start parameter lets the same run begin from ReplayButton on the game-over screen
		// instead of the menu's PlayButton.
		play.Run("tap " + start, "wait 2");
		play.Shoot("CupTarget");
		play.Shoot("CupTarget");
		// Reporting CupRim before CupTarget makes this a rim shot, which scores 1 without the
		// perfect bonus.
		play.Run("hold 0.5", "wait 0.5", "hit CupRim", "hit CupTarget", "wait 2");
		Assert.Equal(5, GameManager.score);
	}

	static string MissAll(Play play) {
		// Three misses spend all three balls; the combined output is returned so that callers can
		// look for the continue offer.
		return play.Shoot("Floor") + play.Shoot("Floor") + play.Shoot("Floor");
	}

	static bool Offered(string shown) {
		// An offer is recognised in a show dump by the pay button's label showing the continue
		// price.
		return shown.Contains("PayContinueButtonText: " + Constants.CONTINUE_PRIZE);
	}

	[Fact]
	public void OpeningTheGameLoadsTheSaveAppliesTheThemeAndRunsTheMainMenu() {
		using var play = new Play();
		Score.dto.highscore = 9;
		Score.dto.bonusScore = 30;
		Score.dto.nameOfSelectedTheme = "ThemeNight";
		// Score.Save writes the edited fields before Restart reloads them, so the test sees what
		// opening the app does with a saved file.
		Score.Save();
		var shown = play.Restart() + play.Run("wait 4.5", "show");
		Assert.Contains("HighscoreText: 9", shown);
		Assert.Contains("BonusText: 30", shown);
		Assert.Equal(Find("ThemeNight").GetComponent<Theme>().colors.color1, Find("PlayButton").GetComponent<SpriteRenderer>().color);
		// The menu's background pieces are counted by their BgObject component, among active
		// objects only.
		Assert.Equal(10, Host.SceneObjects.Count(g => g.GetComponent<BgObject>() && g.activeInHierarchy));
		var balls = Host.SceneObjects.Select(g => g.GetComponent<MainMenuBullet>()).Where(b => b).ToList();
		Assert.Equal(2, balls.Count);
		// Each menu ball must be launched upward with a vertical speed of at least 120.
		Assert.All(balls, b => Assert.True(b.rb.velocity.y >= 120f));
	}

	[Fact]
	public void PlayingBringsTheLevelThreeBallsAndACupAndReloadsTheFirstBall() {
		using var play = new Play();
		var reloaded = 0;
		// The observer is added before StartGame so that the reload made as the level starts is
		// counted.
		Eventz.OnReloaded.Observer += () => reloaded++;
		var shown = play.StartGame() + play.Run("show");
		Assert.True(GameManager.gameStarted);
		Assert.Contains("ScoreText: 0", shown);
		Assert.Contains("score 0, balls 3", shown);
		Assert.NotNull(Find("Floor"));
		Assert.NotNull(Find("CupTarget"));
		Assert.Equal(1, reloaded);
		Assert.True(Ball().GetComponentInChildren<Bullet>().inLever);
		Assert.True(LevelManager._.ammo.b1 && LevelManager._.ammo.b2);
	}

	[Fact]
	public void ShootingFiresTheLeverAndSpeedFollowsThePull() {
		using var play = new Play();
		play.StartGame();
		var shots = 0;
		Eventz.OnShot.Observer += () => shots++;
		var bolt = Find("Bolt").transform;
		// The bolt's way up in the first frame after the release: the shot's speed.
		float Shot(string seconds) {
			var output = play.Run("press", "wait " + seconds, "release");
			var y = bolt.position.y;
			play.Run("wait 0.02");
			var step = bolt.position.y - y;
			// Ramp.SHOT is still false 0.02 s after the release and true 0.5 s later.
			Assert.False(Ramp.SHOT);
			output += play.Run("wait 0.5");
			Assert.True(Ramp.SHOT);
			Assert.Contains("[sound] turnLeft", output);
			// Each shot ends in the floor and then waits long enough for the next ball to be
			// ready.
			play.Run("hit Floor", "wait 1.5");
			return step;
		}
		var slow = Shot("0.1");
		Assert.Equal(1, shots);
		var fast = Shot("0.8");
		Assert.Equal(2, shots);
		// A 0.8 s pull must give at least 30% more bolt travel in the first frame than a 0.1 s
		// pull; both steps go into the failure message.
		Assert.True(fast > slow * 1.3f, slow + " then " + fast);
	}

	[Fact]
	public void ScoringAPerfectShotAddsTheBonusReplacesTheBallAndBringsANewCup() {
		using var play = new Play();
		play.StartGame();
		var cup = Find("CupTarget");
		var ball = Ball();
		var shown = play.Shoot("CupTarget") + play.Run("show");
		// 1 for the cup plus PERFECT_BONUS for a clean shot.
		Assert.Equal(1 + Constants.PERFECT_BONUS, GameManager.score);
		Assert.Contains("ScoreText: " + GameManager.score, shown);
		Assert.NotNull(Find("Crown"));
		// The scored cup compares equal to null once destroyed, and a new CupTarget exists.
		Assert.True(cup == null && Find("CupTarget"));
		// Scoring costs no ball, and the fired ball is gone and replaced by a fresh one in the
		// lever.
		Assert.Equal(3, LevelManager.balls);
		Assert.True(ball == null && Ball().GetComponentInChildren<Bullet>().inLever);
	}

	[Fact]
	public void MissingCostsABallAndTheLastMissWithoutAContinueEndsTheGame() {
		using var play = new Play();
		play.StartGame();
		var ball = Ball();
		var output = play.Shoot("Floor");
		Assert.Contains("[sound] death", output);
		Assert.Equal(2, LevelManager.balls);
		// After a miss the current ball is a different object, already in the lever.
		Assert.True(Ball() != ball && Ball().GetComponentInChildren<Bullet>().inLever);
		var shown = play.Shoot("Floor") + play.Shoot("Floor") + play.Run("wait 1", "show");
		Assert.True(GameManager.gameOver);
		// A score of 0 is below the 5 a continue needs, so none is offered.
		Assert.False(Offered(shown));
		Assert.Contains("FinalScoreText: 0", shown);
	}

	[Fact]
	public void ContinuingByPayingGivesThreeNewBallsAndSkippingEndsTheGame() {
		using var play = new Play();
		// The gift supplies the points that pay for the continue below.
		play.Run("tap GiftButton");
		ScoreFive(play);
		Assert.True(Offered(MissAll(play) + play.Run("show")));
		Assert.False(GameManager.gameOver);
		play.Run("tap PayContinueButton", "wait 1.5");
		// The paid continue takes CONTINUE_PRIZE from the gift's points and restores three balls.
		Assert.Equal(Constants.BONUS_GIFT - Constants.CONTINUE_PRIZE, Score.dto.bonusScore);
		Assert.Equal(3, LevelManager.balls);
		play.Shoot("CupTarget");
		// The score carries across the continue: 5 plus a perfect shot's 1 + PERFECT_BONUS.
		Assert.Equal(5 + 1 + Constants.PERFECT_BONUS, GameManager.score);

		// With the continue spent, three more misses end this game; ReplayButton then starts a new
		// game, where a continue is offered again.
		MissAll(play);
		play.Run("wait 2");
		ScoreFive(play, "ReplayButton");
		Assert.True(Offered(MissAll(play) + play.Run("show")));
		play.Run("tap SkipContinueButton");
		Assert.True(GameManager.gameOver);
		// Skipping ends the game at once, and the final screen shows the 5 scored before the
		// misses.
		Assert.Contains("FinalScoreText: 5", play.Run("wait 1.5", "show"));
	}

	[Fact]
	public void TheLastBallOffersAContinueOnlyOnceAGame() {
		using var play = new Play();
		ScoreFive(play);
		Assert.True(Offered(MissAll(play) + play.Run("show")));
		// This continue is paid for by watching a rewarded video instead of with points.
		Assert.Contains("[ad] rewarded video shown", play.Run("tap VideoContinueButton", "wait 1.5"));
		Assert.Equal(3, LevelManager.balls);
		// Running out a second time in the same game brings no offer and ends it.
		Assert.False(Offered(MissAll(play) + play.Run("wait 1", "show")));
		Assert.True(GameManager.gameOver);
	}

	[Fact]
	public void PayingForAContinueWithoutEnoughPointsDoesNothingAndTheTimerEndsTheGame() {
		using var play = new Play();
		ScoreFive(play);
		MissAll(play);
		// With no gift taken there are 0 points, so the pay tap is ignored; the count reads 1, not
		// 0, while the offer is pending.
		play.Run("tap PayContinueButton", "wait 1");
		Assert.Equal(1, LevelManager.balls);
		Assert.Equal(0, Score.dto.bonusScore);
		Assert.False(GameManager.gameOver);
		// CONTINUE_TIMER_DURATION is divided by 1000 to give the seconds the wait command takes;
		// once it runs out the game ends and the highscore of 5 is saved.
		play.Run("wait " + Constants.CONTINUE_TIMER_DURATION / 1000f);
		Assert.True(GameManager.gameOver);
		Assert.Equal(5, Score.dto.highscore);
	}

	[Fact]
	public void ARimShotScoresWithoutThePerfectBonusAndTheNextBallCanBePerfectAgain() {
		using var play = new Play();
		play.StartGame();
		// A rim contact followed by the floor is a miss, and the next shot still scores a full 1 +
		// PERFECT_BONUS.
		play.Run("hold 0.5", "wait 0.5", "hit CupRim", "hit Floor", "wait 2");
		play.Shoot("CupTarget");
		Assert.Equal(1 + Constants.PERFECT_BONUS, GameManager.score);
		// Rim then cup adds only 1 and plays no perfectShot sound.
		var output = play.Run("hold 0.5", "wait 0.5", "hit CupRim", "hit CupTarget", "wait 2");
		Assert.Equal(2 + Constants.PERFECT_BONUS, GameManager.score);
		Assert.DoesNotContain("[sound] perfectShot", output);
	}

	[Fact]
	public void ASpecialCupAddsFiveAndAPenaltyCupTakesTwo() {
		// Seed 22: after three perfect shots (score 6, over 5) the several cups come in, and again after the special one.
		using var play = new Play(22);
		play.StartGame();
		for (int i = 0; i < 3; i++) play.Shoot("CupTarget");
		Assert.Equal(6, GameManager.score);
		// The special and penalty cups add 5 and take 2 whatever the perfect bonus would be: 6 to
		// 11 to 9.
		play.Shoot("SpecialCupTarget");
		Assert.Equal(6 + 5, GameManager.score);
		play.Shoot("PenaltyCupTarget");
		Assert.Equal(6 + 5 - 2, GameManager.score);
	}

	[Fact]
	public void GameOverShowsTheScoreScreenTalliesTheScoreAndOffersReplayAndHome() {
		using var play = new Play();
		// One perfect shot and three misses make 2, which in the first game is both a new
		// highscore and the whole cumulative score.
		var first = play.StartGame() + play.Shoot("CupTarget") + MissAll(play) + play.Run("wait 1", "show");
		Assert.True(Score.newHighscore);
		Assert.Equal(2, Score.dto.highscore);
		Assert.Equal(2, Score.dto.cumulativeScore);
		Assert.Contains("Reporting score 2", first);
		Assert.Contains("[sound] highscore", first);
		Assert.Contains("[ad] interstitial shown", first);
		Assert.Contains("FinalScoreText: 2", first);
		Assert.Contains("FinalHighscoreText: 2", first);

		// No-ads is bought before the replay, and the second game also sets no highscore; its
		// output then holds neither the score report nor the interstitial.
		play.BuyNoAds();
		play.Run("tap ReplayButton", "wait 2");
		Assert.Equal(0, GameManager.score);
		Assert.Equal(3, LevelManager.balls);
		// A rim shot scores 1, below the highscore of 2, while the cumulative score grows 2 + 1 =
		// 3.
		var second = play.Run("hold 0.5", "wait 0.5", "hit CupRim", "hit CupTarget", "wait 2") + MissAll(play) + play.Run("wait 1", "show");
		Assert.False(Score.newHighscore);
		Assert.Equal(2, Score.dto.highscore);
		Assert.Equal(3, Score.dto.cumulativeScore);
		Assert.DoesNotContain("Reporting score", second);
		Assert.DoesNotContain("[ad] interstitial", second);
		Assert.Contains("FinalScoreText: 1", second);

		// Home returns to the menu, whose dump shows the highscore and no longer the final-score
		// label.
		var home = play.Run("tap HomeButton", "wait 1", "show");
		Assert.Contains("HighscoreText: 2", home);
		Assert.DoesNotContain("FinalScoreText", home);
	}

	[Fact]
	public void TheEndOfGameTallyCountsOnceAGame() {
		using var play = new Play();
		play.StartGame();
		play.Shoot("CupTarget");
		MissAll(play);
		Assert.Equal(2, Score.dto.cumulativeScore);
		// Emitting the off-screen and game-over events again after the game has ended must not
		// count it twice: the cumulative score and highscore stay at 2.
		Eventz.OnOffScreen.Emit();
		Eventz.OnGameOver.Emit();
		play.Run("wait 2");
		Assert.Equal(2, Score.dto.cumulativeScore);
		Assert.Equal(2, Score.dto.highscore);
	}

	[Fact]
	public void ProgressAndThemeStateSurviveARestart() {
		using var play = new Play();
		// Takes the gift, buys ThemeNight for 20 and closes the menu, then plays one game that
		// scores 2.
		play.Run("tap GiftButton", "tap ThemesButton", "wait 1", "tap ThemeNight", "wait 2", "tap CloseThemesButton", "wait 1");
		play.StartGame();
		play.Shoot("CupTarget");
		MissAll(play);
		play.Run("wait 1");
		play.Restart();
		Assert.Equal(2, Score.dto.highscore);
		Assert.Equal(2, Score.dto.cumulativeScore);
		Assert.Equal(1, Score.dto.nGameSessions);
		Assert.Equal(1, Score.dto.nGiftsTaken);
		// BONUS_GIFT less the 20 paid for ThemeNight.
		Assert.Equal(Constants.BONUS_GIFT - 20, Score.dto.bonusScore);
		Assert.Equal("ThemeNight", Score.dto.nameOfSelectedTheme);
		var night = Find("ThemeNight").GetComponent<Theme>();
		Assert.True(night.state.unlocked);
		Assert.Equal(night.colors.color1, Find("PlayButton").GetComponent<SpriteRenderer>().color);
		// The gift button is still disabled after the restart, so its wait was saved.
		Assert.False(Find("GiftButton").GetComponent<GiftButton>().IsEnabled());
	}
}
