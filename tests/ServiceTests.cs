/*
 * Drives the running game through Play's typed commands and checks the tagged lines it prints,
 * such as "[url]", "[ad]" or "[gpgs]". Tests also read static game state (Score.dto,
 * GameManager.score) and the gpgs.json record in the save folder. Restart builds a new Commands on
 * the same save folder, which is how a test shows that a setting or flag was saved. The tests
 * share static state and the process console, so they depend on the parallelization being turned
 * off in RuleTests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

// Settings, the store, games services, share, links, ads, languages and the haptic example.
public class ServiceTests {

	const string STORE_URL = "https://play.google.com/store/apps/details?id=" + Constants.APP_ID;

	// What a direct call (not a user command) prints.
	static string Out(Action call) {
		// Play has already redirected the console, so output from a direct call lands in this
		// writer; the finally puts Play's writer back even if the call throws.
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { call(); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	// A whole game: each shot's hits ("CupRim CupTarget": over the rim into the cup), then three misses,
	// a continue offer skipped; ends on the score screen.
	static string Game(Play play, params string[] shots) {
		var output = play.StartGame();
		// Three Floor misses are added after the given shots to end the game, so Game(play,
		// "CupTarget") fires four shots.
		foreach (var shot in shots.Concat(new[] { "Floor", "Floor", "Floor" }))
			output += play.Run(new[] { "hold 0.5", "wait 0.5" }.Concat(shot.Split(' ').Select(h => "hit " + h)).Append("wait 2").ToArray());
		// The continue offer is skipped only when the score reached the minimum for a continue.
		if (GameManager.score >= Constants.MIN_CONTINUE_SCORE) output += play.Run("tap SkipContinueButton");
		return output + play.Run("wait 3");
	}

	static float Y(string name) {
		// Menus are compared by world height: 0 means on screen and -20 means moved away.
		return Commands.Find(name).transform.position.y;
	}

	static JsonElement Gpgs(Play play, string part) {
		// The games-services record is read again from disk on each call, so it reflects the
		// latest writes.
		return JsonDocument.Parse(File.ReadAllText(Path.Combine(play.save, "gpgs.json"))).RootElement.GetProperty(part);
	}

	[Fact]
	public void SettingsOpenAndCloseAndTheSavedSoundAndMusicTogglesAreObeyed() {
		using var play = new Play();
		play.Run("tap SettingsButton", "wait 1");
		Assert.Equal(0f, Y("SettingsMenu"), 1);
		play.Run("tap SoundToggle", "tap MusicToggle", "tap CloseSettingsButton", "wait 1");
		Assert.Equal(-20f, Y("SettingsMenu"), 1);

		// After the restart the saved toggles apply: a scoring shot and a miss print no sound
		// line, and turning music back on plays the song.
		var quiet = play.Restart() + play.StartGame() + play.Shoot("CupTarget") + play.Shoot("Floor");
		Assert.False(Score.dto.audio);
		Assert.False(Score.dto.music);
		Assert.DoesNotContain("[sound]", quiet);
		Assert.Contains("[sound] IngameSong", play.Run("tap MusicToggle"));
	}

	[Fact]
	public void NoAdsPurchaseFailsUnpaidAndRestoreFindsNothing() {
		using var play = new Play();
		// No real purchase ever completes, so the buy fails and a restore finds nothing to
		// restore.
		Assert.Contains("[purchase] " + PurchaseManager.NO_ADS_PRODUCT_ID + " failed", play.Run("tap NoAdsButton"));
		Assert.Contains("[purchase] restore finished", play.Run("tap SettingsButton", "wait 1", "tap RestorePurchasesButton", "wait 1"));
		play.Restart();
		Assert.False(Score.dto.noads);
		// A UnityEngine.Object converts to true only while it exists, so this checks that the
		// button is still present.
		Assert.True(Commands.Find("NoAdsButton"));
	}

	[Fact]
	public void SignInAtStartReportsTheNewHighscoreAndTheLeaderboardButtonShowsIt() {
		using var play = new Play();
		Assert.True(Social.localUser.authenticated);
		Game(play, "CupTarget");	// a perfect shot: 2
		Assert.Equal(2, Score.dto.highscore);
		// A highscore of 2 does not reach the first achievement.
		Assert.False(Score.dto.achievement1Unlocked);
		Assert.Contains("[gpgs] leaderboards: " + Constants.leaderboardID + " 2", play.Run("tap HomeButton", "wait 2", "tap LeaderboardButton"));
	}

	[Fact]
	public void ShareOnTheScoreScreenSharesTheScoreTextStoreUrlAndScreenshot() {
		using var play = new Play();
		Game(play, "CupTarget");
		var share = play.Run("tap ShareButton", "wait 1");
		// The shared text is the localized highscore message with the score, followed by the store
		// link, and the same link is also sent as the url.
		Assert.Contains("[share] text: " + I18N.Get("TWEET_HIGHSCORE", "2") + " " + STORE_URL + " | url: " + STORE_URL, share);
		Assert.Contains("I scored 2 points", share);
		var image = Path.Combine(play.save, Screenshot.PATH);
		// The printed path joins with "/", while the existence check uses Path.Combine.
		Assert.Contains("image: " + play.save + "/" + Screenshot.PATH, share);
		Assert.True(File.Exists(image));
	}

	[Fact]
	public void LinksOpenTheirUrlsAndTheFacebookLikeBringsTheRateButton() {
		using var play = new Play();
		var rate = Commands.Find("RateButton").transform;
		var rateAway = rate.localPosition.x;
		var facebook = play.Run("tap FacebookButton", "wait 0.1");
		Assert.Contains("[android] android.net.Uri.parse(fb://page/", facebook);
		Assert.False(Commands.Find("FacebookButton"));
		// The like removes its own button and moves the rate button 1000 units left.
		Assert.Equal(rateAway - 1000f, rate.localPosition.x, 1);
		Assert.True(Score.dto.likedOnFacebook);
		Assert.Contains("[url] " + STORE_URL, play.Run("tap RateButton", "wait 0.3"));
		Assert.Contains("[android] android.net.Uri.parse(twitter://user", play.Run("tap TwitterButton"));
		// The trailing newline makes sure the printed link ends at the website address.
		Assert.Contains("[url] " + Constants.WEBSITE_URL + Environment.NewLine, play.Run("tap Logo"));
		Assert.Contains("[url] " + Constants.PUBLISHER_URL, play.Run("tap PublisherLogo"));
		Assert.Contains("[url] https://example.com/games", play.Run("tap WebsiteLink"));
	}

	[Fact]
	public void AdsShowTheBannerAndTheHeyzapTestSuite() {
		using var play = new Play();
		// The banner is shown at startup, and only Restart returns startup output.
		Assert.Contains("[ad] banner shown", play.Restart());
		Assert.Contains("[ad] mediation test suite shown", Out(() => AdsManager.instance.ShowTestSuite()));
	}

	[Fact]
	public void TheSystemLanguageChoosesTheTitleTextRenderer() {
		try {
			// The language is read when the game starts, and the finally clears it so later tests
			// start with the default.
			Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", "Korean");
			using var play = new Play();
			Assert.True(I18N._.korean);
			Assert.False(Commands.Find("TitleText"));
			Assert.True(Commands.Find("TitleTextMesh"));
			Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", "English");
			play.Restart();
			Assert.False(I18N._.korean);
			Assert.True(Commands.Find("TitleText"));
			Assert.False(Commands.Find("TitleTextMesh"));
		} finally {
			Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", null);
		}
	}

	[Fact]
	public void HapticExampleButtonsTriggerEachFeedbackType() {
		using var play = new Play();
		// Each feedback type has a button named "Trigger " plus the type name.
		foreach (var type in Enum.GetNames(typeof(iOSHapticFeedback.iOSFeedbackType)))
			Assert.Contains("[haptic] " + type, play.Run("tap Trigger " + type));
	}

	// Branches.

	[Fact]
	public void AGameEndingAtFiveUnlocksTheFirstAchievementOnly() {
		using var play = new Play();
		Game(play, "CupTarget", "CupTarget", "CupRim CupTarget");	// 2 + 2 + 1; the rim ends the perfect run below 3
		Assert.Equal(5, GameManager.score);
		play.Restart();
		Assert.True(Score.dto.achievement1Unlocked);
		Assert.False(Score.dto.achievement2Unlocked || Score.dto.achievement7Unlocked);
		// The achievements object in gpgs.json holds only the first achievement's key.
		Assert.Equal(new[] { Constants.ACHIEVEMENT_1 }, Gpgs(play, "achievements").EnumerateObject().Select(a => a.Name));
	}

	[Fact]
	public void ALeaderboardScoreAboveTheHighscoreRaisesItAndOneBelowGetsTheHighscoreReported() {
		using var play = new Play();
		var record = Path.Combine(play.save, "gpgs.json");
		// A leaderboard score of 1500 saved before startup is higher than the local highscore, so
		// the game adopts it.
		File.WriteAllText(record, "{\"leaderboards\":{\"" + Constants.leaderboardID + "\":1500}}");
		play.Restart();
		Assert.Equal(1500, Score.dto.highscore);
		Assert.Contains("HighscoreText: 1500", play.Run("wait 0.1", "show"));

		// At startup a leaderboard score of 3 is below the saved 1500, so the highscore stays 1500
		// and 1500 is written back to the record.
		File.WriteAllText(record, "{\"leaderboards\":{\"" + Constants.leaderboardID + "\":3}}");
		play.Restart();
		Assert.Equal(1500, Score.dto.highscore);
		Assert.Equal(1500, Gpgs(play, "leaderboards").GetProperty(Constants.leaderboardID).GetInt32());
	}

	[Fact]
	public void ACompletedNoAdsPurchaseSavesNoadsAndEndsTheAds() {
		using var play = new Play();
		// The store listener is called directly, and the banner is removed at once.
		Assert.Contains("[ad] banner removed", play.BuyNoAds());
		play.Run("wait 0.1");
		Assert.False(Commands.Find("NoAdsButton"));
		// With no shots the game is just three misses and a score of 0, so no continue offer
		// appears.
		var game = Game(play);
		Assert.True(GameManager.gameOver);
		Assert.DoesNotContain("[ad] interstitial", game);
		Assert.DoesNotContain("[ad] banner", play.Restart());
		Assert.True(Score.dto.noads);
	}
}
