/*
 * Resets the program to the state of a fresh start and builds the game's scene in code. Load takes
 * a snapshot of every non-constant static field of the game's assembly once, restores those fields
 * on each call, then runs Build between Host's BeginScene and EndScene. Build makes the global
 * managers first, then templates registered through Host.MakePrefab, then the menus. Each menu is
 * a MenuTransition placed around the camera, with Vector3 fields set for each menu event. Small
 * helpers create objects and components and fill in the fields the game reads.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The host's part: builds, in code, the scene the game's Unity scene would hold, from the real classes,
// with their fields wired as the editor would wire them. No art: sprites are blank placeholders.
public static class Scene {

	/// <summary>
	/// Each static field's starting value, keyed by the field. It is filled only on the first Load,
	/// so later changes by the game never reach it.
	/// </summary>
	static Dictionary<FieldInfo, object> initial;

	// Starts the app as a new process would: every static of the game and the stand-ins back to its
	// first value, then the scene is built and loaded (Awake now, Start at the first frame).
	public static void Load() {
		if (initial == null) {
			// Running every class constructor first makes the snapshot hold field initializer
			// values rather than type defaults. Open generic types are left out, since their
			// statics exist only for each constructed type.
			var types = typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToList();
			types.ForEach(t => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle));
			// Literal (const) fields have no storage to reset and are skipped. Each value is
			// copied, so the snapshot never shares a collection with the live field.
			initial = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral).ToDictionary(f => f, f => Copy(f.GetValue(null)));
		}
		// Writable fields get a fresh copy each time. A readonly field cannot be reassigned, so a
		// readonly list or dictionary is emptied and refilled in place from the snapshot; any
		// other readonly field keeps whatever it holds.
		foreach (var (f, v) in initial) {
			if (!f.IsInitOnly) {
				// Copying again keeps the snapshot unchanged when the game later adds to the
				// restored collection.
				f.SetValue(null, Copy(v));
			} else if (f.GetValue(null) is IList list) {
				list.Clear();
				foreach (var x in (IList) v) list.Add(x);
			} else if (f.GetValue(null) is IDictionary dict) {
				dict.Clear();
				// Entries go back as the same key and value objects the snapshot holds; only the
				// container is new.
				foreach (DictionaryEntry e in (IDictionary) v) dict.Add(e.Key, e.Value);
			}
		}
		// Host is reset before any object is made, and every object Build creates falls between
		// BeginScene and EndScene.
		Host.Reset();
		Host.BeginScene();
		Build();
		Host.EndScene();
	}

	// A collection is copied, so that what the game adds to it is not kept for the next start.
	static object Copy(object v) {
		// Arrays are cloned shallowly. Any other non-string collection is rebuilt through its
		// type's constructor that takes an enumerable, so a List<int> holding 1 and 2 becomes a
		// new list holding 1 and 2. Strings, scalars, other objects and null are returned as they
		// are.
		if (v is System.Array a) return a.Clone();
		return v is IEnumerable && !(v is string) ? System.Activator.CreateInstance(v.GetType(), v) : v;
	}

	/// <summary>
	/// The parent is set before the position, so x and y are local to the parent, or world
	/// coordinates when there is none.
	/// </summary>
	static GameObject Go(string name, Transform parent = null, float x = 0f, float y = 0f) {
		var go = new GameObject(name);
		if (parent) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	static T Add<T>(string name, Transform parent = null, float x = 0f, float y = 0f) where T : Component {
		return Go(name, parent, x, y).AddComponent<T>();
	}

	static Sprite Blank() {
		// Every call makes a separate sprite, so no two renderers share one.
		return new UnityEngine.Sprite { name = "blank" };
	}

	static SpriteRenderer Sprite(string name, Transform parent, float x = 0f, float y = 0f) {
		var r = Add<SpriteRenderer>(name, parent, x, y);
		r.sprite = Blank();
		return r;
	}

	/// <summary>
	/// The MeshRenderer goes beside the text because Commands.Show skips objects whose MeshRenderer
	/// is disabled.
	/// </summary>
	static TypogenicText Text(string name, Transform parent, float x = 0f, float y = 0f) {
		var go = Go(name, parent, x, y);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<TypogenicText>();
	}

	static TextMesh Mesh(string name, Transform parent, float x = 0f, float y = 0f) {
		var go = Go(name, parent, x, y);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<TextMesh>();
	}

	/// <summary>
	/// The object's layer is set here as well. Balls use 14, cup rims and casino pegs use 18, and
	/// everything else keeps 0.
	/// </summary>
	static Collider2D Collider(GameObject go, bool trigger, int layer = 0) {
		var c = go.AddComponent<Collider2D>();
		c.isTrigger = trigger;
		go.layer = layer;
		return c;
	}

	// A tappable button: sprite, collider, the Triggerer and the ButtonSprite that calls it.
	static T Button<T>(string name, Transform parent, float x = 0f, float y = 0f) where T : Triggerer {
		// The collider is a trigger, and Commands.Tap refuses the button while it is disabled.
		// ButtonSprite gets the Triggerer as its only target.
		var go = Go(name, parent, x, y);
		go.AddComponent<SpriteRenderer>().sprite = Blank();
		Collider(go, true);
		var t = go.AddComponent<T>();
		go.AddComponent<ButtonSprite>().triggers = new List<Triggerer> { t };
		return t;
	}

	static Pulsing Pulse(GameObject go) {
		return go.AddComponent<Pulsing>();
	}

	/// <summary>
	/// The Line component on the same object gets the LineRenderer and the given transforms as its
	/// points, drawn on the Game sorting layer.
	/// </summary>
	static LineRenderer Line(string name, Transform parent, params Transform[] points) {
		var r = Add<LineRenderer>(name, parent);
		var line = r.gameObject.AddComponent<Line>();
		line.line = r;
		line.points = new List<Transform>(points);
		line.sortingLayer = "Game";
		return r;
	}

	/// <summary>
	/// Returns root so that callers can register and return it in one expression.
	/// </summary>
	static GameObject Prefab(GameObject root) {
		Host.MakePrefab(root);
		return root;
	}

	// A short line flash (Splash) spawned on hits, shots and unlocks.
	static GameObject SplashPrefab(string name) {
		// End sits half a unit above Start in the template's local space.
		var root = Go(name);
		var s = root.AddComponent<Splash>();
		s.line = root.AddComponent<LineRenderer>();
		s.start = Go("Start", root.transform).transform;
		s.end = Go("End", root.transform, 0f, 0.5f).transform;
		return Prefab(root);
	}

	/// <summary>
	/// The flags choose the GiftText variant. Of the four uses, gift, video and uber each set one
	/// flag and the casino text sets none.
	/// </summary>
	static GameObject FadingText(string name, bool bonus, bool video, bool uber) {
		var root = Go(name);
		var t = Text("Text", root.transform);
		var g = root.AddComponent<GiftText>();
		g.text = t;
		g.bonus = bonus;
		g.video = video;
		g.uberBonus = uber;
		return Prefab(root);
	}

	static GameObject ScoreTextPrefab<T>(string name) where T : MonoBehaviour {
		var root = Go(name);
		var t = Text("Text", root.transform);
		var c = root.AddComponent<T>();
		// The text field is found by name through reflection, so T needs a public instance field
		// named text that accepts a TypogenicText, or the call throws.
		typeof(T).GetField("text").SetValue(c, t);
		return Prefab(root);
	}

	/// <summary>
	/// The moves are set on the MenuTransition before the caller adds children under the returned
	/// transform.
	/// </summary>
	static Transform Menu(string name, Vector3 at, System.Action<MenuTransition> moves) {
		var menu = Add<MenuTransition>(name, null, at.x, at.y);
		moves(menu);
		return menu.transform;
	}

	/// <summary>
	/// 20-unit offsets used for menu moves; the themes and casino menus use 40 instead.
	/// </summary>
	static readonly Vector3 L = Vector3.left * 20f, R = Vector3.right * 20f, U = Vector3.up * 20f, D = Vector3.down * 20f;

	static void Build() {
		// Screenshot runs its coroutine on the AudioClips object made here, so that object has to
		// be part of every scene.
		Go("Eventz").AddComponent<Eventz>();
		Go("GameManager").AddComponent<GameManager>();
		var audio = Go("AudioClips").AddComponent<AudioClips>();
		audio.source = audio.gameObject.AddComponent<AudioSource>();
		audio.songSource = audio.gameObject.AddComponent<AudioSource>();
		// The song source gets its own clip. Then every public AudioClip field gets an empty clip
		// named after it, so deathClip becomes death and no effect field is left unset.
		audio.songSource.clip = new AudioClip { name = "IngameSong" };
		foreach (var f in typeof(AudioClips).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			f.SetValue(audio, new AudioClip { name = f.Name.Replace("Clip", string.Empty) });

		// Prefabs: templates outside the scene.
		var splash = SplashPrefab("SplashPrefab");
		// Puff is a second splash template under a different name.
		var puff = SplashPrefab("PuffPrefab");
		var giftText = FadingText("GiftTextPrefab", true, false, false);
		var videoText = FadingText("VideoTextPrefab", false, true, false);
		var uberText = FadingText("UberTextPrefab", false, false, true);
		var perfectText = ScoreTextPrefab<PerfectText>("PerfectTextPrefab");
		var perfectBonusText = ScoreTextPrefab<PerfectBonusText>("PerfectBonusTextPrefab");
		var specialText = ScoreTextPrefab<SpecialScoreText>("SpecialScoreTextPrefab");
		var casinoText = FadingText("CasinoTextPrefab", false, false, false);
		// A background object template with three sprites to choose from.
		var bgObject = Go("BgObjectPrefab");
		var bg = bgObject.AddComponent<BgObject>();
		bg.rndr = bgObject.AddComponent<SpriteRenderer>();
		bg.sprites = new List<Sprite> { Blank(), Blank(), Blank() };
		Prefab(bgObject);
		// The bullet template takes the splash, and the ammo template takes the bullet, so these
		// are made in this order.
		var bullet = BulletPrefab(splash);
		var level = LevelPrefab();
		var ammo = AmmoPrefab(bullet, splash, puff);
		var cup = CupPrefab("Cup", puff, uberText, perfectText, perfectBonusText, specialText, false, false);
		// A cup cluster template: a special cup and a penalty cup under one container, with two
		// positions listed for cups.
		var hell = Go("HellLottaCups");
		var hlc = hell.AddComponent<HellLottaCups>();
		hlc.cupsContainer = Go("Cups", hell.transform).transform;
		hlc.cupPositions = new List<Vector3> { new Vector3(-1f, -1f, 0f), new Vector3(1f, 0f, 0f) };
		// With nested set, these cups do not become templates of their own; they belong to the
		// HellLottaCups template registered just below.
		CupPrefab("SpecialCup", puff, uberText, perfectText, perfectBonusText, specialText, true, false, true).transform.parent = hlc.cupsContainer;
		CupPrefab("PenaltyCup", puff, uberText, perfectText, perfectBonusText, specialText, false, true, true).transform.parent = hlc.cupsContainer;
		Prefab(hell);
		var menuBullet = Go("MainMenuBulletPrefab");
		var mmb = menuBullet.AddComponent<MainMenuBullet>();
		mmb.rndr = menuBullet.AddComponent<SpriteRenderer>();
		mmb.rb = menuBullet.AddComponent<Rigidbody2D>();
		Prefab(menuBullet);

		// Themes come before everything themable.
		var themesMenu = Menu("ThemesMenu", new Vector3(40f, 0f, 0f), m => {
			m.onShowThemesMenu = Vector3.left * 40f;
			m.onHideThemesMenu = Vector3.right * 40f;
			m.onShowCasinoMenuFromUnlockables = U;
			m.onHideCasinoMenu = D;
			m.isUnlockablesMenu = true;
		});
		var themes = Add<ScrollableMenu>("Themes", themesMenu, 0f, -3f).transform;
		// The close button is made before the themes so that each theme can take it as its back
		// button.
		var closeThemes = Button<ThemeSelectionToggle>("CloseThemesButton", themesMenu, 2f, 4.5f);
		closeThemes.hidesThemesMenu = true;
		// Only Classic starts unlocked, at cost 0, and it becomes ThemeManager's initial theme;
		// Night costs 20 and Sunset 40.
		var classic = ThemePrefab("ThemeClassic", themes, -1.5f, 0, true, new Color(0.2f, 0.6f, 0.9f), closeThemes);
		ThemePrefab("ThemeNight", themes, 0f, 20, false, new Color(0.1f, 0.1f, 0.3f), closeThemes);
		ThemePrefab("ThemeSunset", themes, 1.5f, 40, false, new Color(0.9f, 0.4f, 0.2f), closeThemes);
		Go("ThemeManager").AddComponent<ThemeManager>().initialTheme = classic;

		var levelManager = Go("LevelManager").AddComponent<LevelManager>();
		levelManager.levelPrefab = level;
		levelManager.ammoPrefab = ammo;
		levelManager.cupPrefab = cup;
		levelManager.hellLottaCupsPrefabs = new List<GameObject> { hell };
		levelManager.levelContainer = Go("LevelContainer").transform;

		Go("AchievementManager").AddComponent<AchievementManager>();
		Go("HeyzapAdsManager").AddComponent<HeyzapAdsManager>();
		Go("PurchaseManager").AddComponent<PurchaseManager>();
		var loading = Go("LoadingIndicator").AddComponent<LoadingIndicator>();
		loading.containerToToggle = Go("LoadingSpinner", loading.transform).transform;
		// The spinner starts hidden; LoadingIndicator is given this container to toggle.
		loading.containerToToggle.gameObject.SetActive(false);
		Go("ScrollHandler").AddComponent<ScrollHandler>();

		var camGo = Go("Main Camera");
		// The MainCamera tag lets Camera.main find this camera. Commands.Show treats the
		// orthographic size of 5 as half the view height. Commands.Drag turns it into pixels per
		// unit: on a 1000-pixel-high screen, 1000 / 10 = 100.
		camGo.tag = "MainCamera";
		var cam = camGo.AddComponent<Camera>();
		cam.orthographicSize = 5f;
		// A z of -10 puts the camera in front of the scene objects, which sit at z 0.
		camGo.transform.position = new Vector3(0f, 0f, -10f);
		camGo.AddComponent<SmoothFollow>().cam = cam;
		camGo.AddComponent<WaterColor>().material = new Material { name = "WaterColor" };
		camGo.AddComponent<Themable>().cameraColor1 = cam;

		var walls = Go("Walls").AddComponent<WallPlacement>();
		walls.left = Wall("LeftWall", walls.transform, puff);
		walls.right = Wall("RightWall", walls.transform, puff);
		walls.top = Wall("TopWall", walls.transform, puff);

		var background = Sprite("Background", null);
		var mainMenuBg = Sprite("MainMenuBackground", null);
		var scoreBg = Sprite("ScoreScreenBackground", null);
		var randomBg = Go("RandomBgColor").AddComponent<RandomBgColor>();
		// Only the main Background is in the random colour's list; the main menu and score screen
		// backgrounds are set through their own fields.
		randomBg.rndrs = new List<SpriteRenderer> { background };
		randomBg.mainMenuBgRndr = mainMenuBg;
		randomBg.scoreSceenBgRndr = scoreBg;
		randomBg.colors = new List<Color> { new Color(0.95f, 0.9f, 0.8f), new Color(0.8f, 0.9f, 0.95f), new Color(0.9f, 0.95f, 0.8f) };
		// One spawner for each screen; the Ingame spawner has all three flags false.
		foreach (var screen in new[] { "MainMenu", "Unlockables", "ScoreScreen", "Ingame" }) {
			var spawner = Go(screen + "BgSpawner").AddComponent<BgSpawner>();
			spawner.bgObjectPrefab = bgObject;
			spawner.mainMenu = screen == "MainMenu";
			spawner.unlockablesMenu = screen == "Unlockables";
			spawner.scoreScreen = screen == "ScoreScreen";
		}
		Go("MainMenuBulletSpawner").AddComponent<MainMenuBulletSpawner>().bullet = menuBullet;
		Go("Overlay").AddComponent<Overlay>().rndr = Sprite("OverlaySprite", null);
		var fade = Go("FadeOnGameOver").AddComponent<FadeOnGameOver>();
		fade.rndr = fade.gameObject.AddComponent<SpriteRenderer>();
		Go("HapticExample").AddComponent<iOSHapticFeedbackExample>();

		// Main menu.
		var main = Menu("MainMenu", Vector3.zero, m => {
			m.onShowIngameMenu = L;
			m.onShowMainMenu = R;
			m.onShowThemesMenu = U;
			m.onHideThemesMenu = D;
			m.onShowCasinoMenu = U;
			m.onHideCasinoMenu = D;
		});
		var title = Text("TitleText", main, 0f, 3.5f);
		var titleMesh = Mesh("TitleTextMesh", main, 0f, 3.5f);
		// Both text kinds carry the title, and TextChoser is given both of them.
		title.Text = titleMesh.text = "Cup Shot";
		var chooser = Go("TextChoser").AddComponent<TextChoser>();
		chooser.typogenicTexts = new List<TypogenicText> { title };
		chooser.textMeshes = new List<TextMesh> { titleMesh };
		var playButton = Button<PlayButton>("PlayButton", main, 0f, 0f);
		playButton.gameObject.AddComponent<Themable>().spriteColor1 = playButton.GetComponent<SpriteRenderer>();
		Button<SettingsMenuButton>("SettingsButton", main, -2f, -4f);
		Button<LeaderboardButton>("LeaderboardButton", main, -1f, -4f);
		Button<NoAdsButton>("NoAdsButton", main, 1f, -4f);
		var rate = Button<RateButton>("RateButton", main, 2f, -3f);
		rate.showAfterFacebookLike = true;
		var facebook = Button<SocialButton>("FacebookButton", main, 2f, -4f);
		facebook.facebook = facebook.hideAfterAction = true;
		Button<SocialButton>("TwitterButton", main, 0f, -4f).twitter = true;
		Button<Logo>("Logo", main, 0f, 4.5f);
		Button<Logo>("PublisherLogo", main, 0f, -4.7f).publisher = true;
		var link = Button<Link>("WebsiteLink", main, -2f, 4.5f);
		link.urlAndroid = link.urlIos = "https://example.com/games";
		var highscore = Text("HighscoreText", main, 0f, 2.5f).gameObject.AddComponent<HighscoreText>();
		highscore.mainMenu = true;
		highscore.splashPrefab = splash;
		var menuBonus = Text("BonusText", main, 1.5f, 4.5f).gameObject.AddComponent<BonusText>();
		menuBonus.mainMenu = true;
		menuBonus.icon = Sprite("BonusTextIcon", main, 2.2f, 4.5f).transform;
		menuBonus.hitSplashPrefab = splash;
		var themesToggle = Button<ThemeSelectionToggle>("ThemesButton", main, -1.5f, -1.5f);
		themesToggle.pulse = Pulse(themesToggle.gameObject);
		themesToggle.rateButton = rate.transform;
		themesToggle.splashPrefab = splash;
		var gift = Button<GiftButton>("GiftButton", main, 1.5f, -1.5f);
		gift.timerText = Text("GiftTimerText", gift.transform, 0f, -0.5f);
		gift.fadingTextPrefab = giftText;
		gift.pulsing = Pulse(gift.gameObject);
		var unlock = Button<ThemeUnlockButton>("ThemeUnlockButton", main, 1.5f, -2.5f);
		unlock.pulse = Pulse(unlock.gameObject);
		unlock.unlockSplash = splash;
		unlock.unlockPuffPrefab = puff;
		unlock.unlockContainer = Go("UnlockContainer", unlock.transform);
		unlock.unlockedSprite = Sprite("UnlockedBall", unlock.transform);
		unlock.text = Text("UnlockPriceText", unlock.unlockContainer.transform);
		// Placed on the gift button's spot, (1.5, -1.5), and given both the gift button and the
		// unlock button.
		VideoButton("VideoButton", main, 1.5f, -1.5f, videoText, gift.transform, unlock, false);
		BonusMode(main, giftText);

		// In game.
		var ingame = Menu("IngameMenu", R, m => {
			m.onShowIngameMenu = L;
			m.onShowScoreScreen = R;
			m.onHideScoreScreen = L;
		});
		var scoreText = Text("ScoreText", ingame, 0f, 4f).gameObject.AddComponent<ScoreText>();
		scoreText.crown = Sprite("Crown", ingame, 0f, 4.6f).gameObject;
		// The crown starts inactive; ScoreText holds it, and CrownShadow follows its position
		// relative to the score text.
		scoreText.crown.SetActive(false);
		scoreText.highscoreSplashPrefab = splash;
		var bonusIcon = Sprite("BonusIcon", ingame, 2.3f, 4.5f).gameObject.AddComponent<BonusIcon>();
		bonusIcon.ingame = true;
		var ingameBonus = Text("IngameBonusText", ingame, 1.7f, 4.5f).gameObject.AddComponent<BonusText>();
		ingameBonus.icon = bonusIcon.transform;
		ingameBonus.hitSplashPrefab = splash;
		var tutorial = Text("TutorialText", ingame, 0f, -4f);
		tutorial.Text = "Hold and release to shoot";
		tutorial.gameObject.AddComponent<TutorialText>();
		// The intro sits 30 units below the in-game menu, well outside the 5-unit half height of
		// the view.
		var intro = Go("StarWarsIntro", ingame, 0f, -30f);
		intro.AddComponent<StarWarsIntro>();
		Add<FollowTransform>("BonusIconShadow", ingame).toFollow = bonusIcon.transform;
		var relative = Add<PositionRelative>("CrownShadow", ingame);
		relative.p1 = scoreText.crown.transform;
		relative.p2 = scoreText.transform;

		// The remaining menus come from their own builders; Unlockables is placed under the themes
		// menu.
		Continue();
		ScoreScreen(splash, videoText);
		Settings();
		Unlockables(themesMenu, splash, puff, videoText);
		Casino(puff, casinoText);
	}

	static Transform Wall(string name, Transform parent, GameObject puff) {
		var go = Go(name, parent);
		// A solid collider rather than a trigger, so Commands.Hit delivers OnCollisionEnter2D to
		// the wall.
		Collider(go, false);
		go.AddComponent<ScreenWall>().hitPuff = puff;
		return go.transform;
	}

	/// <summary>
	/// The gift and unlock buttons are null for the score screen and unlockables copies, and
	/// inUnlockables is true only for the unlockables copy.
	/// </summary>
	static void VideoButton(string name, Transform parent, float x, float y, GameObject fadingText, Transform gift, ThemeUnlockButton unlock, bool inUnlockables) {
		var video = Button<VideoButton>(name, parent, x, y);
		video.rndrs = new List<SpriteRenderer> { video.GetComponent<SpriteRenderer>() };
		video.text = Text(name + "Text", video.transform);
		video.fadingTextPrefab = fadingText;
		video.giftButton = gift;
		video.unlockButton = unlock;
		video.inUnlockablesMenu = inUnlockables;
	}

	static void BonusMode(Transform main, GameObject giftText) {
		var bar = Add<BonusModeProgress>("BonusModeProgress", main, 0f, -2.8f);
		bar.startpoint = Go("ProgressStart", bar.transform, -1f, 0f).transform;
		bar.endpoint = Go("ProgressEnd", bar.transform, 1f, 0f).transform;
		// The progress point starts at the start point, x -1, at the opposite end from ProgressEnd
		// at x 1.
		bar.progresspoint = Go("ProgressPoint", bar.transform, -1f, 0f).transform;
		bar.text = Mesh("BonusModeProgressText", bar.transform, 0f, 0.3f);
		var button = Button<BonusModeButton>("BonusModeButton", bar.transform, 1.4f, 0f);
		button.rndr = button.GetComponent<SpriteRenderer>();
		button.bgRndr = Sprite("BonusModeButtonBg", button.transform);
		button.text = Mesh("BonusModeButtonText", button.transform);
		button.giftTextPrefab = giftText;
		button.Disable();	// hidden until the bar is full
		bar.bonusModeButton = button;
	}

	static void Continue() {
		// The menu starts 20 units below. Offering a continue moves it up 20 into view, and
		// continuing or skipping moves it down 20 again.
		var menu = Menu("ContinueMenu", D, m => {
			m.onOfferContinue = U;
			m.onContinue = D;
			m.onSkipContinue = D;
		});
		var timer = Add<TimerBar>("TimerBar", menu, 0f, 1f);
		timer.progressLine = Add<LineRenderer>("TimerProgressLine", timer.transform);
		timer.bgLine = Add<LineRenderer>("TimerBgLine", timer.transform);
		timer.start = Go("TimerStart", timer.transform, -1.5f, 0f).transform;
		timer.end = Go("TimerEnd", timer.transform, 1.5f, 0f).transform;
		timer.progress = Go("TimerProgress", timer.transform, 1.5f, 0f).transform;
		var circle = Add<LineRenderer>("TimerCircle", menu, 0f, 2f).gameObject.AddComponent<TimerCircle>();
		circle.segments = 36;
		// A circle of radius 0.5 in 36 segments, two units above the menu's centre.
		circle.xradius = circle.yradius = 0.5f;
		foreach (var name in new[] { "PayContinueButton", "VideoContinueButton" }) {
			// The first letter of the name picks the role: PayContinueButton goes at x -1 with pay
			// set, and VideoContinueButton goes at x 1 with watchVideo set. Both buttons, and the
			// skip button, share one TimerBar.
			var c = Button<ContinueButton>(name, menu, name[0] == 'P' ? -1f : 1f, 0f);
			c.pay = name[0] == 'P';
			c.watchVideo = !c.pay;
			c.text = Text(name + "Text", c.transform);
			c.rndr = c.GetComponent<SpriteRenderer>();
			c.bgRndr = Sprite(name + "Bg", c.transform);
			c.timer = timer;
		}
		var skip = Button<SkipContinueButton>("SkipContinueButton", menu, 0f, -1.5f);
		skip.rndr = skip.GetComponent<SpriteRenderer>();
		skip.bgRndr = Sprite("SkipContinueButtonBg", skip.transform);
		skip.timer = timer;
	}

	static void ScoreScreen(GameObject splash, GameObject videoText) {
		// The score screen starts 20 above and comes into view on a 20-unit downward move.
		var menu = Menu("ScoreScreen", U, m => {
			m.onShowScoreScreen = D;
			m.onHideScoreScreen = U;
			m.onShowMainMenu = U;
			m.onShowCasinoMenu = U;
			m.onHideCasinoMenu = D;
		});
		var score = Text("FinalScoreText", menu, 0f, 3f).gameObject.AddComponent<ScoreText>();
		score.inMainMenu = true;
		var high = Text("FinalHighscoreText", menu, 0f, 2f).gameObject.AddComponent<HighscoreText>();
		high.splashPrefab = splash;
		var bonus = Text("ScoreBonusText", menu, 1.5f, 4.5f).gameObject.AddComponent<BonusText>();
		bonus.scoreScreen = true;
		bonus.hitSplashPrefab = splash;
		bonus.icon = Sprite("ScoreBonusIcon", menu, 2.2f, 4.5f).transform;
		var group = Add<ButtonGroup>("ScoreButtons", menu, 0f, -1f);
		// The buttons are listed below in order, and the group is given a step of 1.2 units along
		// x.
		group.distance = Vector3.right * 1.2f;
		var replay = Button<PlayButton>("ReplayButton", group.transform);
		replay.replay = true;
		var home = Button<HomeButton>("HomeButton", group.transform);
		var share = Button<ShareButton>("ShareButton", group.transform);
		share.isStatic = true;
		share.rndr = share.GetComponent<SpriteRenderer>();
		share.coll = share.GetComponent<Collider2D>();
		share.androidShareSprite = Blank();
		// The border's only point is the share button's own transform.
		share.border = Line("ShareBorder", share.transform, share.transform).GetComponent<Line>();
		var rate = Button<RateButton>("ScoreRateButton", group.transform);
		rate.pulsing = Pulse(rate.gameObject);
		var purchase = Button<PurchaseButton>("PurchaseButton", group.transform);
		purchase.rndrs = new List<Renderer> { purchase.GetComponent<SpriteRenderer>() };
		purchase.ratebutton = rate.gameObject;
		VideoButton("ScoreVideoButton", menu, 0f, -2.5f, videoText, null, null, false);
		group.buttons = new List<Transform> { replay.transform, home.transform,
			share.transform, rate.transform, purchase.transform };
	}

	static void Settings() {
		var menu = Menu("SettingsMenu", D, m => {
			m.onSettingsMenu = U;
			m.onHideSettingsMenu = D;
		});
		Button<SettingsMenuButton>("CloseSettingsButton", menu, 2f, 4.5f).hidesSettingsMenu = true;
		// Each off overlay is a separate sprite under the menu, placed at its toggle's position,
		// not as a child of the toggle.
		Button<AudioToggle>("SoundToggle", menu, -1f, 1f).offOverlay = Sprite("SoundOff", menu, -1f, 1f).gameObject;
		Button<MusicToggle>("MusicToggle", menu, 0f, 1f).offOverlay = Sprite("MusicOff", menu, 0f, 1f).gameObject;
		Button<HapticToggle>("HapticToggle", menu, 1f, 1f).offOverlay = Sprite("HapticOff", menu, 1f, 1f).gameObject;
		Button<RestorePurchasesButton>("RestorePurchasesButton", menu, 0f, -1f);
	}

	/// <summary>
	/// Builds a live theme button under parent; Host.MakePrefab is not called for it.
	/// </summary>
	static Theme ThemePrefab(string name, Transform parent, float x, int cost, bool unlocked, Color color, ThemeSelectionToggle back) {
		var theme = Button<ThemeSelectionButton>(name, parent, x, 0f);
		theme.backButton = back;
		var t = theme.gameObject.AddComponent<Theme>();
		t.cost = cost;
		t.unlocked = unlocked;
		t.costText = Mesh(name + "Cost", theme.transform, 0f, -0.6f);
		t.lockedContainer = Go(name + "Locked", theme.transform);
		t.unlockedContainer = Go(name + "Unlocked", theme.transform);
		t.border = Go(name + "Border", theme.transform).transform;
		// The palette comes from one colour: color2 and color3 through Util.Color with 0.8 and
		// 0.6, then white and black. The bonus palette is the same object.
		t.colors = new Colors { color1 = color, color2 = Util.Color(color, 0.8f), color3 = Util.Color(color, 0.6f), color4 = Color.white, shadowColor = Color.black };
		t.bonusColors = t.colors;
		t.ballSprite = Blank();
		t.ball = Sprite(name + "Ball", t.unlockedContainer.transform);
		var icon = Sprite(name + "Icon", t.unlockedContainer.transform).gameObject.AddComponent<ThemeIconSprite>();
		icon.color1 = true;
		return t;
	}

	static void Unlockables(Transform menu, GameObject splash, GameObject puff, GameObject videoText) {
		var scroll = Add<HorizontalScrollingMenu>("Unlockables", menu, 0f, 0f);
		scroll.unlockablesContainer = scroll.transform;
		scroll.currentUnlockableHighlight = Sprite("UnlockableHighlight", scroll.transform).transform;
		scroll.deltaX = 1.5f;
		scroll.deltaY = 1.5f;
		scroll.unlockSplash = splash;
		scroll.unlockPuffPrefab = puff;
		var select = Button<SelectUnlockableButton>("SelectUnlockableButton", menu, 0f, -4f);
		select.bgRndr = select.GetComponent<SpriteRenderer>();
		select.starRndr = Sprite("SelectUnlockableStar", select.transform);
		select.iconRndr = Sprite("SelectUnlockableIcon", select.transform);
		select.text = Text("SelectUnlockablePrice", select.transform);
		// BallDefault is listed first, so it is the first non-random ball, which Unlockable.Init
		// makes the default when the balls are initialised in this order.
		var names = new[] { "BallDefault", "BallRandom", "Ball2", "Ball3", "Ball4", "Ball5", "BallFacebook", "BallTwitter" };
		foreach (var name in names) {
			var u = Button<Unlockable>(name, scroll.transform);
			u.rndr = u.GetComponent<SpriteRenderer>();
			// isUnlocked is left false here; Unlockable.Init unlocks the default and random balls.
			u.isRandom = name == "BallRandom";
			u.facebook = name == "BallFacebook";
			u.twitter = name == "BallTwitter";
			u.selectButton = select;
		}
		VideoButton("UnlockablesVideoButton", menu, 2f, -4f, videoText, null, null, true);
	}

	static void Casino(GameObject puff, GameObject casinoText) {
		// The casino menu starts 40 below and moves up 40 to show, from the main menu, the score
		// screen or the unlockables.
		var menu = Menu("CasinoMenu", Vector3.down * 40f, m => {
			m.onShowCasinoMenu = Vector3.up * 40f;
			m.onShowCasinoMenuFromUnlockables = Vector3.up * 40f;
			m.onHideCasinoMenu = Vector3.down * 40f;
			m.isCasinoMenu = true;
		});
		var ball = Go("CasinoBall", menu, 1.5f, 3f);
		// On layer 14 like the shot ball. Commands.Ball picks this ball whenever the casino menu
		// is within one unit of y 0.
		ball.layer = 14;
		var cb = ball.AddComponent<CasinoBall>();
		cb.rndr = ball.AddComponent<SpriteRenderer>();
		Collider(ball, false, 14);
		var button = Button<CasinoButton>("CasinoButton", menu, 0f, 0f);
		// The ball's Rigidbody2D is handed to the button rather than to CasinoBall.
		button.ballRb = ball.AddComponent<Rigidbody2D>();
		button.iconRndr = button.GetComponent<SpriteRenderer>();
		button.bgRndr = Sprite("CasinoButtonBg", button.transform);
		// Stars and pegs share eight x positions from -2.1 in steps of 0.6, so i = 7 gives -2.1 +
		// 4.2 = 2.1. Stars at y -3 are triggers; pegs at y 0 are solid, on layer 18.
		for (int i = 0; i < 8; i++) {
			var star = Go("CasinoStar" + (i + 1), menu, -2.1f + i * 0.6f, -3f);
			Collider(star, true);
			var s = star.AddComponent<CasinoBonusStar>();
			s.text = Text("CasinoStar" + (i + 1) + "Text", star.transform);
			s.hitPuffPrefab = puff;
			s.fadingCasinoText = casinoText;
			var peg = Go("CasinoPeg" + (i + 1), menu, -2.1f + i * 0.6f, 0f);
			Collider(peg, false, 18);
		}
		Button<CasinoToggle>("CloseCasinoButton", menu, 2f, 4.5f).hidesCasinoMenu = true;
		// Two CasinoToggle buttons: the close one has hidesCasinoMenu set, the other does not.
		Button<CasinoToggle>("CasinoToggle", menu, -2f, 4.5f);
	}

	static GameObject BulletPrefab(GameObject splash) {
		// The template root sits 0.6 up. The Ball child carries the physics and the collider on
		// layer 14. The trails are its siblings under the root and track it through toFollow, not
		// by parenting.
		var root = Go("BulletPrefab", null, 0f, 0.6f);
		var ball = Go("Ball", root.transform);
		var b = ball.AddComponent<Bullet>();
		b.rndr = ball.AddComponent<SpriteRenderer>();
		b.rb = ball.AddComponent<Rigidbody2D>();
		b.coll = Collider(ball, false, 14);
		b.splashPrefab = splash;
		b.defaultColor = Color.white;
		b.blinkColor = new Color(1f, 0f, 0f);
		b.thickTrail = Go("ThickTrail", root.transform);
		// The thick trail starts inactive.
		b.thickTrail.SetActive(false);
		var trail = Go("BallTrail", root.transform);
		var bt = trail.AddComponent<BallTrail>();
		bt.toFollow = ball.transform;
		bt.trail = trail.AddComponent<TrailRenderer>();
		bt.upper = Go("UpperTrail", root.transform).transform;
		bt.lower = Go("LowerTrail", root.transform).transform;
		bt.upperTrail = bt.upper.gameObject.AddComponent<TrailRenderer>();
		bt.lowerTrail = bt.lower.gameObject.AddComponent<TrailRenderer>();
		bt.distance = 0.2f;
		bt.offset = 0.1f;
		b.trail1 = trail;
		var line = Go("LineTrail", root.transform);
		var lt = line.AddComponent<Trail>();
		lt.toFollow = ball.transform;
		lt.line = line.AddComponent<LineRenderer>();
		lt.distance = 0.1f;
		// The line trail has 8 parts spaced 0.1 apart and follows 0.1 from the ball.
		lt.parts = 8;
		lt.distanceBetweenParts = 0.1f;
		b.trail2 = line;
		var ext = Go("TrailExtension", root.transform);
		var te = ext.AddComponent<TrailRendererExtension>();
		te.trail = ext.AddComponent<TrailRenderer>();
		b.trail3 = ext;
		return Prefab(root);
	}

	static GameObject LevelPrefab() {
		var root = Go("Level");
		// The ramp sits at (-1.5, -3), with its start and end one unit below and above its base. A
		// solid blocker sits 1.1 above, just past the end.
		var ramp = Go("Ramp", root.transform, -1.5f, -3f).AddComponent<Ramp>();
		ramp.startpoint = Go("RampStart", ramp.transform, 0f, -1f).transform;
		ramp.endpoint = Go("RampEnd", ramp.transform, 0f, 1f).transform;
		ramp.basepoint = Go("RampBase", ramp.transform, 0f, 0f).transform;
		var bolt = Go("Bolt", ramp.transform, 0f, 0f);
		ramp.bolt = bolt.AddComponent<Rigidbody2D>();
		ramp.trail = Go("RampTrail", ramp.transform);
		ramp.blocker = Collider(Go("Blocker", ramp.transform, 0f, 1.1f), false);
		Line("RampLine", ramp.transform, ramp.startpoint, ramp.endpoint);
		// A trigger floor 5.5 below the level root, just past the camera's 5-unit half height,
		// carrying GameOverOnHit.
		var floor = Go("Floor", root.transform, 0f, -5.5f);
		Collider(floor, true);
		floor.AddComponent<GameOverOnHit>();
		Go("LevelWalls", root.transform).AddComponent<Rotating>().yoyo = false;
		var blink = Sprite("Arrow", root.transform, -1.5f, -1.5f).gameObject;
		blink.AddComponent<Blinking>().startActive = true;
		blink.AddComponent<FixedRotation>();
		return Prefab(root);
	}

	static GameObject AmmoPrefab(GameObject bullet, GameObject splash, GameObject puff) {
		var root = Go("Ammo");
		var a = root.AddComponent<Ammo>();
		a.bulletPrefab = bullet;
		a.spawnSplashPrefab = splash;
		a.shotPuffPrefab = puff;
		a.bonusBallSpawnPuffPrefab = puff;
		// Two start/end pairs, each one unit tall, at x -2.5 and -2, and three ball slots along y
		// -4.5 spaced 0.5 apart.
		a.s1 = Go("S1", root.transform, -2.5f, -4f).transform;
		a.e1 = Go("E1", root.transform, -2.5f, -3f).transform;
		a.s2 = Go("S2", root.transform, -2f, -4f).transform;
		a.e2 = Go("E2", root.transform, -2f, -3f).transform;
		a.b1Pos = Go("B1Pos", root.transform, -2.5f, -4.5f).transform;
		a.b2Pos = Go("B2Pos", root.transform, -2f, -4.5f).transform;
		a.b3Pos = Go("B3Pos", root.transform, -1.5f, -4.5f).transform;
		var placeholder = Sprite("Placeholder", root.transform, -2.5f, -4.5f);
		placeholder.gameObject.AddComponent<BulletPlaceholder>().rndr = placeholder;
		return Prefab(root);
	}

	// A cup: the scaler moves it in; its Target trigger scores, its Rim (layer 18) spoils a perfect
	// shot, and a Bonus star may sit in it.
	static GameObject CupPrefab(string name, GameObject puff, GameObject uberText, GameObject perfectText, GameObject perfectBonusText,
		GameObject specialText, bool special, bool penalty, bool nested = false) {
		// The cup starts at x 3, to the right of centre. Only special and penalty cups get
		// fixedPos.
		var root = Go(name, null, 3f, 0f);
		var scaler = root.AddComponent<TargetScaler>();
		var body = Go(name + "Body", root.transform);
		scaler.toMove = body.transform;
		scaler.toScale = Go(name + "Shape", body.transform).transform;
		scaler.fixedPos = special || penalty;
		var target = Go(name + "Target", body.transform);
		Collider(target, true);
		var tc = target.AddComponent<TargetCollider>();
		// One line runs from the target to the scaled shape.
		tc.rndrs = new List<LineRenderer> { Line(name + "Line", body.transform, target.transform, scaler.toScale) };
		tc.normalColor = Color.white;
		tc.blinkColor = new Color(1f, 0.9f, 0f);
		tc.perfectTextPrefab = perfectText;
		tc.perfectBonusTextPrefab = perfectBonusText;
		tc.specialScoreTextPrefab = specialText;
		tc.specialText = Text(name + "SpecialText", body.transform, 0f, 0.8f);
		tc.special = special;
		tc.penalty = penalty;
		var rim = Go(name + "Rim", body.transform, 0.5f, 0.3f);
		Collider(rim, false, 18);
		rim.AddComponent<NonTargetTrigger>();
		rim.AddComponent<HalfSplashSpawner>().splashPrefab = puff;
		var star = Go(name + "Bonus", body.transform, 0f, 0.5f);
		Collider(star, true);
		var bonus = star.AddComponent<Bonus>();
		bonus.target = target.transform;
		bonus.hitPuffPrefab = puff;
		bonus.uberBonusFadingText = uberText;
		bonus.trail = star.AddComponent<TrailRenderer>();
		bonus.uberTrail = Add<TrailRenderer>(name + "UberTrail", star.transform);
		// The uber chance comes from the shared constant, 0.1.
		bonus.chanceOfUberBonus = Constants.CHANCE_UBER_BONUS;
		bonus.rndr = Sprite(name + "Star", star.transform).gameObject;
		var uber = Sprite(name + "UberStar", star.transform);
		var us = uber.gameObject.AddComponent<UberBonusSprite>();
		us.rndr = uber;
		us.trail = bonus.uberTrail;
		us.speed = 0.1f;
		us.uberColors = new List<Color> { new Color(1f, 0f, 0f), new Color(1f, 0.9f, 0f), new Color(0f, 1f, 0f) };
		bonus.uberRndr = uber.gameObject;
		bonus.bonusBallRndr = Sprite(name + "BonusBallStar", star.transform).gameObject;
		bonus.pulse = Pulse(star);
		// Nested cups come back without becoming templates, so they stay inside HellLottaCups; a
		// plain cup becomes its own template.
		return nested ? root : Prefab(root);
	}
}
