/*
 * Plays the game's sound effects as one-shots on a shared source and runs an in-game song on a
 * second source. Static wrappers pick a clip from the single registered instance through a
 * selector, so callers need no reference to the object. The song starts or pauses when the music
 * events fire, and again at Start.
 */
using System;
using UnityEngine;

// The game's sounds, on one object in the scene. No clip plays while sound is off (Score.dto.audio) or AUDIO_ON is false;
// the in-game song (songSource's clip) follows Score.dto.music.
public class AudioClips : MonoBehaviour {

	public static bool AUDIO_ON = true;
	/// <summary>
	/// Set in Awake; until then, or once the object is destroyed (Unity's null check on the
	/// component), every static entry point returns without effect.
	/// </summary>
	public static AudioClips _;

	public AudioSource source, songSource;
	public AudioClip cupIncomingClip, impactClip, wallImpactClip, deathClip, reloadClip, newBallsClip, turnLeftClip,
		scoreClip, perfectShotClip, penaltyClip, scoreCountClip, highscoreClip, bonusScoreClip, bonusScoreImpactClip,
		bonusModeGoClip, bonusModeCountdownClip, themeUnlockClip, unlockClip, buttonClip;

	void Awake() {
		_ = this;
	}

	void Start() {
		Eventz.OnEnabledMusic.Observer += PlayIngameSong;
		Eventz.OnDisabledMusic.Observer += PauseIngameSong;
		PlayIngameSong();
	}

	/// <summary>
	/// The selector runs only after the guards pass, against the current instance. Pitch is set on
	/// the shared source by every call, with a default of 1, so one clip's pitch does not carry
	/// over to the next clip played through this method.
	/// </summary>
	static void Play(Func<AudioClips, AudioClip> clip, float pitch = 1f) {
		if (!_ || !AUDIO_ON || !Score.dto.audio) return;
		_.source.pitch = pitch;
		_.source.PlayOneShot(clip(_));
	}

	public static void PlayIngameSong() {
		// The isPlaying check means an extra enable event does not call Play on a song already
		// playing.
		if (!_ || !AUDIO_ON || !Score.dto.music || _.songSource.isPlaying) return;
		_.songSource.Play();
	}

	public static void PauseIngameSong() {
		// Pauses regardless of AUDIO_ON or the music setting; the only guard is that the instance
		// exists.
		if (_) _.songSource.Pause();
	}

	public static void PlayCupIncomingClip() { Play(a => a.cupIncomingClip); }
	public static void PlayImpactClip() { Play(a => a.impactClip); }
	public static void PlayWallImpactClip() { Play(a => a.wallImpactClip); }
	public static void PlayDeathClip() { Play(a => a.deathClip); }
	public static void PlayReloadClip() { Play(a => a.reloadClip); }
	/// <summary>
	/// The only effect whose pitch the caller chooses.
	/// </summary>
	public static void PlayNewBallsClip(float pitch) { Play(a => a.newBallsClip, pitch); }
	public static void PlayTurnLeftClip() { Play(a => a.turnLeftClip); }
	public static void PlayScoreClip() { Play(a => a.scoreClip); }
	public static void PlayPerfectShotClip() { Play(a => a.perfectShotClip); }
	public static void PlayPenaltyClip() { Play(a => a.penaltyClip); }
	public static void PlayScoreCountClip() { Play(a => a.scoreCountClip); }
	public static void PlayHighscoreClip() { Play(a => a.highscoreClip); }
	public static void PlayBonusScoreClip() { Play(a => a.bonusScoreClip); }
	public static void PlayBonusScoreImpactClip() { Play(a => a.bonusScoreImpactClip); }
	public static void PlayBonusModeGo() { Play(a => a.bonusModeGoClip); }
	public static void PlayBonusModeCountdown() { Play(a => a.bonusModeCountdownClip); }
	public static void PlayThemeUnlockClip() { Play(a => a.themeUnlockClip); }
	public static void PlayUnlockClip() { Play(a => a.unlockClip); }
	public static void PlayButtonClip() { Play(a => a.buttonClip); }
}
