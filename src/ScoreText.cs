/*
 * Drives a score label. In the main menu it counts up from 0 to GameManager.score after each
 * interstitial. In game, score events play a sound, set the score, bump the label's scale, and may
 * show a crown with splashes when the saved highscore is passed. While Score.bonusMode is on,
 * Update takes the label over with a 3-2-1-Go countdown and then a bonus timer that emits
 * OnGameOver when it runs out.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ScoreText :
  MonoBehaviour {
  /// <summary>
  /// Public static flag, true only from the end of the countdown until the bonus timer ends.
  /// </summary>
  public static bool bonusModeStarted;
  public bool inMainMenu;
  public GameObject crown;
  public GameObject highscoreSplashPrefab;
  private TypogenicText scoreText;
  /// <summary>
  /// Seconds left on the bonus timer, reset to Constants.BONUS_MODE_DURATION at Start and on each
  /// OnGameStarted.
  /// </summary>
  private float timer;
  /// <summary>
  /// Seconds left in the countdown that runs before the bonus timer, starting at 3.
  /// </summary>
  private float initialTimer;
  private bool timerOn;
  private bool initialTimerOn;
  /// <summary>
  /// Stops the crown and splashes from repeating until RemoveCrown clears this flag.
  /// </summary>
  private bool hypedHighscore;
  /// <summary>
  /// Whole-second countdown value seen on the previous frame; a change plays the countdown sound
  /// and blinks.
  /// </summary>
  private int compareTimer;

  private void Start() {
    this.scoreText = GetComponent<TypogenicText>();
    this.timer = Constants.BONUS_MODE_DURATION;
    this.initialTimer = 3f;
    this.compareTimer = 3;
    Eventz.OnGameOver.Observer += delegate (){
      // Clears the label only if the bonus timer was running, so an ordinary game over leaves the
      // final score shown.
      if (this.timerOn) {
        this.scoreText.Text = string.Empty;
        this.timerOn = false;
      }
    };
    if (this.crown) {
      Eventz.OnNewHighscore.Observer += delegate () {
        this.StartCoroutine(this.RemoveCrown());
      };
    }

    this.scoreText.Text = string.Empty;
    if (this.inMainMenu) {
      Eventz.OnInterstitialDone.Observer += delegate () {
        this.StartCoroutine(this.UpdateTextForMainMenu());
      };
    } else {
      Eventz.OnScore.Observer += delegate () {
        // UpdateText's audioClip codes: 0 is the plain score sound, 1 the perfect shot, 2 the
        // penalty.
        this.StartCoroutine(this.UpdateText(0));
      };
      Eventz.OnPerfectScore.Observer += delegate () {
        this.StartCoroutine(this.UpdateText(1));
      };
      Eventz.OnSpecialScore.Observer += delegate () {
        // Special counts up from score minus 5; penalty passes -2, so it counts down from score
        // plus 2 to the score.
        this.StartCoroutine(this.UpdateText(1, true, 5));
      };
      Eventz.OnPenaltyScore.Observer += delegate () {
        this.StartCoroutine(this.UpdateText(2, true, -2));
      };
      Eventz.OnGameStarted.Observer += delegate () {
        this.scoreText.Text = "0";
        this.timer = Constants.BONUS_MODE_DURATION;
        this.initialTimer = 3f;
        this.compareTimer = 3;
      };
    }
  }

  private void Update() {
    if (!this.inMainMenu) {
      // The branches are tried in order each frame and every one needs a started game, not over,
      // in bonus mode; this first one arms the countdown.
      if (GameManager.gameStarted && !GameManager.gameOver && Score.bonusMode &&
          !this.initialTimerOn && !this.timerOn) {
        this.initialTimerOn = true;
        bonusModeStarted = false;
      } else if (GameManager.gameStarted && !GameManager.gameOver && Score.bonusMode &&
                 this.initialTimerOn && !this.timerOn) {
        // Example: initialTimer 3.0 drops to 2.99, which casts to 2 and differs from compareTimer
        // 3, so the sound and blink fire and the label shows 2. Below 1 it shows "Go!" with the go
        // sound, and below 0 it starts the timer.
        this.initialTimer -= Time.deltaTime;
        if (this.initialTimer < 0f) {
          this.timerOn = true;
          this.initialTimerOn = false;
          bonusModeStarted = true;
          // The first timer display is one below the whole duration: a duration of 30 shows 29.
          this.scoreText.Text = string.Empty + ((int) this.timer - 1);
        } else {
          if (this.compareTimer != (int) this.initialTimer) {
            if (this.initialTimer < 1f) {
              AudioClips.PlayBonusModeGo();
            } else {
              AudioClips.PlayBonusModeCountdown();
            }
            this.StartCoroutine(this.Blink());
          }
          this.compareTimer = (int) this.initialTimer;
          if (this.initialTimer < 1f) {
            this.scoreText.Text = "Go!";
          } else {
            this.scoreText.Text = string.Empty + (int) this.initialTimer;
          }
        }
      } else if (GameManager.gameStarted && !GameManager.gameOver && Score.bonusMode && !this.timerOn) {
        this.timerOn = true;
      } else if (GameManager.gameStarted && !GameManager.gameOver && Score.bonusMode && this.timerOn) {
        this.timer -= Time.deltaTime;
        if (this.timer < 0f) {
          this.timerOn = false;
          bonusModeStarted = false;
          // timerOn is already false, so the OnGameOver observer in Start skips its clearing; the
          // label is blanked on the next line.
          Eventz.OnGameOver.Emit();
          this.scoreText.Text = string.Empty;
        } else {
          // Reads the shown number back from the label to detect a change of whole second, which
          // blinks. The label holds a number here, since it was last set from the timer.
          if (int.Parse(this.scoreText.Text) != (int) this.timer) {
            StartCoroutine(this.Blink());
          }
          this.scoreText.Text = string.Empty + (int) this.timer;
        }
      }
    }
  }

  private IEnumerator UpdateText(int audioClip, bool count = false, int delta = 0) {
    // Yields first, so the work runs on a later frame than the event that started the coroutine.
    yield return new WaitForSeconds(0f);
    // While the bonus timer owns the label, score events change nothing.
    if (!this.timerOn) {
      // Bonus.HIT silences only the plain score sound; the perfect and penalty sounds play
      // regardless.
      if (!Bonus.HIT && audioClip == 0) {
        AudioClips.PlayScoreClip();
      } else if (audioClip == 1) {
        AudioClips.PlayPerfectShotClip();
      } else if (audioClip == 2) {
        AudioClips.PlayPenaltyClip();
      }
      if (count) {
        // Example: a special score bringing the score to 12 tweens from 7 to 12 over 0.5 s,
        // playing a click each time the whole number changes.
        var score = (float) (GameManager.score - delta);
        var currentScore = 0;
        DOTween.To(() => score,
                   (float ns) => {
                     score = ns;
                     this.scoreText.Text = string.Empty + (int) score;
                     if ((int) score != currentScore) {
                       currentScore = (int)score;
                       AudioClips.PlayScoreCountClip();
                     }
                   },
                   GameManager.score, 0.5f).
          SetEase(Ease.Linear).
          OnComplete(() => {
						// Bump: the scale grows by 0.5 in 0.05 s, then shrinks by 0.5 in 0.3 s.
						// The tweens are blendable, so overlapping bumps add together.
						DOTween.Sequence().
            Append(this.transform.DOBlendableScaleBy(new Vector3(.5f, .5f, 0f), 0.05f).SetEase(Ease.OutSine)).
            Append(this.transform.DOBlendableScaleBy(new Vector3(-.5f, -.5f, 0f), 0.3f).SetEase(Ease.OutSine));
            StartCoroutine(this.PulseIfNewHighscore());
          });
      } else {
        this.scoreText.Text = string.Empty + GameManager.score;
        DOTween.Sequence().
          Append(this.transform.DOBlendableScaleBy(new Vector3(.5f, .5f, 0f), 0.05f).SetEase(Ease.OutSine)).
          Append(this.transform.DOBlendableScaleBy(new Vector3(-.5f, -.5f, 0f), 0.3f).SetEase(Ease.OutSine));
        StartCoroutine(this.PulseIfNewHighscore());
      }
    }
  }

  /// <summary>
  /// Same shape as the score bump but only 0.05 in size; used for countdown and timer ticks.
  /// </summary>
  private IEnumerator Blink() {
    yield return new WaitForSeconds(0f);
    DOTween.Sequence().
      Append(this.transform.DOBlendableScaleBy(new Vector3(.05f, .05f, 0f), 0.05f).SetEase(Ease.OutSine)).
      Append(this.transform.DOBlendableScaleBy(new Vector3(-.05f, -.05f, 0f), 0.3f).SetEase(Ease.OutSine));
  }

  private IEnumerator RemoveCrown() {
    // After 0.1 s, hides the crown and clears hypedHighscore so a later run can show it again.
    yield return new WaitForSeconds(0.1f);
    this.crown.SetActive(false);
    this.hypedHighscore = false;
  }

  private IEnumerator PulseIfNewHighscore() {
    // Fires only the first time the current score passes the saved highscore while the flag is
    // clear, and only if a crown is assigned.
    if (GameManager.score > Score.dto.highscore && !this.hypedHighscore && this.crown) {
      this.hypedHighscore = true;
      this.crown.SetActive(true);
      // Three splashes one second apart, each parented to the crown and placed at its centre.
      var splash1 = Instantiate(this.highscoreSplashPrefab, this.transform.position, Quaternion.identity);
      splash1.transform.parent = this.crown.transform;
      splash1.transform.localPosition = Vector3.zero;
      yield return new WaitForSeconds(1f);
      var splash2 = Instantiate(this.highscoreSplashPrefab, this.transform.position, Quaternion.identity);
      splash2.transform.parent = this.crown.transform;
      splash2.transform.localPosition = Vector3.zero;
      yield return new WaitForSeconds(1f);
      var splash3 = Instantiate(this.highscoreSplashPrefab, this.transform.position, Quaternion.identity);
      splash3.transform.parent = this.crown.transform;
      splash3.transform.localPosition = Vector3.zero;
    }
  }

  private IEnumerator UpdateTextForMainMenu() {
    // Shows 0 for half a second, then counts up to GameManager.score over 0.5 s with one click per
    // whole number, ending with a bump.
    this.scoreText.Text = "0";
    yield return new WaitForSeconds(0.5f);
    var score = 0f;
    var currentScore = 0;
    DOTween.To(() => score,
               (float ns) => {
                 score = ns;
                 this.scoreText.Text = string.Empty + ((int) score);
                 if ((int) score > currentScore)
                 {
                   currentScore = (int)score;
                   AudioClips.PlayScoreCountClip();
                 }
               },
               GameManager.score, 0.5f).
      SetEase(Ease.Linear).
      OnComplete(() => {
        DOTween.Sequence().
          Append(this.transform.DOBlendableScaleBy(new Vector3(.5f, .5f, 0f), 0.05f).SetEase(Ease.OutSine)).
          Append(this.transform.DOBlendableScaleBy(new Vector3(-.5f, -.5f, 0f), 0.3f).SetEase(Ease.OutSine));
      });
  }
}
