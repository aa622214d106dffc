/*
 * Drives the app through a Play session with command strings (tap, hold, hit, drag, wait) and
 * checks the bonus economy through Score.dto: stars caught in cups, the bonus-mode gift, the timed
 * gift, the casino after a rewarded video, ball unlockables and colour themes. Several tests set a
 * starting balance by writing score.json into the play's save folder and restarting. The helpers
 * read sprites, label text and colours off scene objects found by name through Commands.Find. The
 * seed given to Play fixes which star the first cups hold.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Bonus stars, the bonus-mode gift, the timed gift, the video casino, unlockable balls and colour themes.
public class BonusTests {

	// A save file holding these fields, loaded by a restart of the app.
	static void Saved(Play play, string json) {
		// The file has to be written before Restart, since the restart is what reads it back into
		// Score.dto.
		File.WriteAllText(Path.Combine(play.save, "score.json"), json);
		play.Restart();
	}

	static Sprite SpriteOf(string name) {
		return Commands.Find(name).GetComponent<SpriteRenderer>().sprite;
	}

	static Sprite BulletSprite() {
		// The sprite sits on a child of the current ball, hence GetComponentInChildren; the
		// unlockable tests compare it with the menu's ball sprites.
		return LevelManager._.ammo.currentBall.GetComponentInChildren<Bullet>().rndr.sprite;
	}

	static string Text(string name) {
		return Commands.Find(name).GetComponent<TypogenicText>().Text;
	}

	// The colour of a themable part.
	static Color Colour() {
		// PlayButton's sprite colour stands in for the whole theme: the theme tests compare it
		// before and after switching.
		return Commands.Find("PlayButton").GetComponent<SpriteRenderer>().color;
	}

	// Shoots through the cup's star into the cup.
	static void ShootThroughStar(Play play) {
		// Holding the lever for half a second fires; reporting contact with the star collider
		// CupBonus before the cup itself is what makes the shot pass through the star.
		play.Run("hold 0.5", "wait 0.5", "hit CupBonus", "wait 1", "hit CupTarget", "wait 2");
	}

	[Fact]
	public void BonusStarInACupPaysAPointAnUberStarPaysMoreABonusBallStarAddsABall() {
		using (var play = new Play(3)) {	// seed 3: a plain star in the first cup
			play.StartGame();
			ShootThroughStar(play);
			Assert.Equal(1, Score.dto.bonusScore);
			Assert.Equal("1", Text("IngameBonusText"));
			// Restarting after the catch shows that bonusScore was saved, not only held in memory.
			play.Restart();
			Assert.Equal(1, Score.dto.bonusScore);
		}
		using (var play = new Play(2)) {	// seed 2: an uber star in the first cup
			play.StartGame();
			ShootThroughStar(play);
			Assert.Equal(Constants.UBER_BONUS, Score.dto.bonusScore);
		}
		using (var play = new Play(24)) {	// seed 24: a miss, then the second cup holds a bonus-ball star
			play.StartGame();
			// The miss takes balls from 3 to 2 and the scored cup brings the second cup; catching
			// its bonus-ball star takes balls from 2 back to 3.
			play.Shoot("Floor");
			play.Shoot("CupTarget");
			Assert.Equal(2, LevelManager.balls);
			ShootThroughStar(play);
			Assert.Equal(3, LevelManager.balls);
		}
	}

	[Fact]
	public void BonusModeGiftFillsWithPlayedScoreThenGivesTheGiftOnce() {
		using var play = new Play();
		// One point short of the threshold, so the button starts inert; the perfect shot below
		// scores 2 and takes the cumulative score one past the threshold.
		Saved(play, "{\"cumulativeScore\":" + (Constants.BONUS_MODE_CUMULATIVE_SCORE - 1) + "}");
		Assert.Contains("BonusModeButton does not take touches", play.Run("tap BonusModeButton"));
		play.StartGame();
		play.Shoot("CupTarget");
		for (int i = 0; i < 3; i++) play.Shoot("Floor");
		// Three misses at score 2 end the game with no continue, and Home returns to the menu
		// where the filled button can be tapped.
		play.Run("wait 1", "tap HomeButton", "wait 2");
		// Filling the meter alone pays nothing; the gift comes only with the tap.
		Assert.Equal(0, Score.dto.bonusScore);
		play.Run("tap BonusModeButton", "wait 1");
		Assert.Equal(Constants.BONUS_GIFT, Score.dto.bonusScore);
		// The progress text restarts from 0, although the game took the total one point past the
		// threshold.
		Assert.Equal("0/" + Constants.BONUS_MODE_CUMULATIVE_SCORE, Commands.Find("BonusModeProgressText").GetComponent<TextMesh>().text);
		Assert.Contains("BonusModeButton does not take touches", play.Run("tap BonusModeButton"));
		Assert.Equal(Constants.BONUS_GIFT, Score.dto.bonusScore);
	}

	[Fact]
	public void TimedGiftPaysThenCountsDownLongerEachTimeAndSchedulesANotification() {
		using var play = new Play();
		// Each gift sets the next wait: 30 min, 90 min, 3 h, 6 h; the repeated last entry checks
		// that the wait stops growing at 6 h.
		var spans = new[] { TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(90), TimeSpan.FromHours(3), TimeSpan.FromHours(6), TimeSpan.FromHours(6) };
		for (int i = 0; i < spans.Length; i++) {
			var output = play.Run("tap GiftButton", "wait 1");
			Assert.Equal(Constants.BONUS_GIFT * (i + 1), Score.dto.bonusScore);
			Assert.Equal(spans[i], Score.dto.nextGiftTimeSpan);
			// The deadline must lie within one minute below now plus the span, which leaves room
			// for the time the commands take to run.
			Assert.InRange(Score.dto.nextGiftTimestamp - DateTime.Now, spans[i] - TimeSpan.FromMinutes(1), spans[i]);
			Assert.Contains("[notification]", output);
			// One second after the first gift the countdown already reads 29 minutes and some
			// seconds.
			if (i == 0) Assert.StartsWith("00:29:", Text("GiftTimerText"));
			// Moving the deadline into the past lets the next tap find the gift ready without
			// waiting out the span.
			Score.dto.nextGiftTimestamp = DateTime.Now.AddSeconds(-1);	// the wait has passed
		}
		play.Restart();
		Assert.Equal(spans.Length, Score.dto.nGiftsTaken);
	}

	[Fact]
	public void TimedGiftBeforeItIsReadyGivesNothing() {
		using var play = new Play();
		play.Run("tap GiftButton", "wait 1");
		// This tap comes while the 30-minute wait runs: there is no second payment, the count
		// stays at 1 and no new notification is scheduled.
		var output = play.Run("tap GiftButton", "wait 1");
		Assert.Equal(Constants.BONUS_GIFT, Score.dto.bonusScore);
		Assert.Equal(1, Score.dto.nGiftsTaken);
		Assert.DoesNotContain("[notification]", output);
	}

	[Fact]
	public void RewardedVideoOpensTheCasinoWhoseStarPaysItsValueAndCloses() {
		using var play = new Play();	// no game played yet: the video is offered
		Assert.Contains("[ad] rewarded video shown", play.Run("tap VideoButton", "wait 2"));
		// The payout is read from the star's label before it is hit, so the check holds for
		// whatever value the casino drew.
		var value = int.Parse(Text("CasinoStar3Text"));
		play.Run("tap CasinoButton", "wait 1", "hit CasinoStar3", "wait 3");
		Assert.Equal(value, Score.dto.bonusScore);
		// The casino menu counts as closed once it has moved more than one unit off y = 0.
		Assert.True(Mathf.Abs(Commands.Find("CasinoMenu").transform.position.y) > 1f);
	}

	[Fact]
	public void UnlockableBallsAreChosenBoughtAndUsedByNewBullets() {
		using var play = new Play();
		// Enough for two unlockables plus 50: the first buy leaves price + 50, and the later
		// random unlock leaves 50.
		Saved(play, "{\"bonusScore\":" + (Constants.UNLOCKABLE_PRICE * 2 + 50) + "}");
		play.Run("tap ThemesButton", "wait 1");
		var menu = Commands.Find("Unlockables").transform;
		var y = menu.position.y;
		// A drag scrolls the unlockables menu, which shows as a change in its y.
		play.Run("drag 2");
		Assert.NotEqual(y, menu.position.y);
		// The select button is pressed once to buy Ball2 and once more before closing; the next
		// game's bullet then wears Ball2's sprite.
		play.Run("tap Ball2", "tap SelectUnlockableButton", "wait 1");
		Assert.Equal(Constants.UNLOCKABLE_PRICE + 50, Score.dto.bonusScore);
		play.Run("tap SelectUnlockableButton", "wait 1", "tap CloseThemesButton", "wait 1");
		play.StartGame();
		Assert.Equal(SpriteOf("Ball2"), BulletSprite());

		play.Restart();
		Assert.Equal(new[] { 2 }, Score.dto.unlockedUnlockables);
		// ThemeUnlockButton spends one price on an unlock drawn at random, so the test reads the
		// second id back instead of naming it.
		play.Run("tap ThemeUnlockButton", "wait 3");
		Assert.Equal(50, Score.dto.bonusScore);
		Assert.Equal(2, Score.dto.unlockedUnlockables.Count);
		// The pool a random ball may be drawn from: the default ball, Ball2 and the newly unlocked
		// ball.
		var unlocked = new[] { "BallDefault", "Ball2", "Ball" + Score.dto.unlockedUnlockables[1] }.Select(SpriteOf).ToList();
		play.Run("tap ThemesButton", "wait 1", "tap BallRandom", "tap SelectUnlockableButton", "wait 1");
		// Choosing BallRandom is stored as selection 1.
		Assert.Equal(1, Score.dto.selectedUnlockable);
		play.StartGame();
		Assert.Contains(BulletSprite(), unlocked);
		Assert.NotEqual(SpriteOf("BallRandom"), BulletSprite());
	}

	[Fact]
	public void ColourThemeIsUnlockedForItsCostChosenAndSaved() {
		using var play = new Play();
		// ThemeNight costs 20, so 30 points leave 10.
		Saved(play, "{\"bonusScore\":30}");
		var classic = Colour();
		play.Run("tap ThemesButton", "wait 1", "tap ThemeNight", "wait 2");
		Assert.Equal(10, Score.dto.bonusScore);
		var night = Colour();
		Assert.NotEqual(classic, night);
		play.Restart();
		Assert.Equal(night, Colour());
		play.Run("tap ThemesButton", "wait 1", "tap ThemeClassic", "wait 1");
		Assert.Equal(classic, Colour());
		// Going back to ThemeNight after ThemeClassic costs nothing, because it is unlocked only
		// once; the balance stays at 10.
		play.Run("tap ThemesButton", "wait 1", "tap ThemeNight", "wait 1");
		Assert.Equal(night, Colour());
		Assert.Equal(10, Score.dto.bonusScore);
	}

	[Fact]
	public void UnlockWithoutEnoughPointsIsRefused() {
		using var play = new Play();
		Saved(play, "{\"bonusScore\":10}");
		var classic = Colour();
		play.Run("tap ThemesButton", "wait 1", "tap Ball2");
		Assert.False(Commands.Find("SelectUnlockableButton").GetComponent<SelectUnlockableButton>().IsEnabled());
		// Pressing the disabled button and tapping ThemeNight change nothing: the balance, the
		// owned list and the colour all stay as they were.
		play.Run("tap SelectUnlockableButton", "tap ThemeNight", "wait 2");
		Assert.Equal(10, Score.dto.bonusScore);
		Assert.Empty(Score.dto.unlockedUnlockables);
		Assert.Equal(classic, Colour());
		// After a restart ThemeNight is still refused, so the failed unlock left nothing saved.
		play.Restart();
		play.Run("tap ThemesButton", "wait 1", "tap ThemeNight", "wait 2");
		Assert.Equal(classic, Colour());
	}
}
