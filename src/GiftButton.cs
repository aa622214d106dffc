/// <summary>
/// Gift button.
/// </summary>
using System;
using DG.Tweening;
using UnityEngine;

public class GiftButton : Triggerer
{
    public TypogenicText timerText;

    /// <summary>
    /// Realtime at which the label next refreshes.
    /// </summary>
    float timerUpdateTime;
    float timeStampUpdate;

    // Reference to fading text prefab.
    public GameObject fadingTextPrefab;

    public Pulsing pulsing;

    /// <summary>
    /// Null when no wiggle is running; Wiggle and StopWiggle rely on this.
    /// </summary>
    private Tween jumpTween;

    void Start () {
        // If a gift is already due at start, the label shows the reward and the button pulses.
        if(IsEnabled()) {
        	timerText.Text = "+" + Constants.BONUS_GIFT;
	        pulsing.StartPulsing();
        }
        // Any earned bonus stops the pulse, including the emit in Handle.
        Eventz.OnEarnBonusScore.Observer += (object amount) => {
        	pulsing.StopPulsing();
        };
    }

    public override void Handle ()
    {
		if(IsEnabled()) {
			// The cooldown grows with each gift taken: 30 min after the first, 90 min after the
			// second, 3 h after the third, 6 h after every later one.
			Score.dto.nGiftsTaken++;
			if(Score.dto.nGiftsTaken == 1) {
				Score.dto.nextGiftTimestamp = DateTime.Now.AddMinutes(30);
				Score.dto.nextGiftTimeSpan = TimeSpan.FromMinutes(30);
			}
			else if(Score.dto.nGiftsTaken == 2) {
				Score.dto.nextGiftTimestamp = DateTime.Now.AddMinutes(90);
				Score.dto.nextGiftTimeSpan = TimeSpan.FromMinutes(90);
			}
			else if(Score.dto.nGiftsTaken == 3) {
				Score.dto.nextGiftTimestamp = DateTime.Now.AddHours(3);
				Score.dto.nextGiftTimeSpan = TimeSpan.FromHours(3);
			}
			else {
				Score.dto.nextGiftTimestamp = DateTime.Now.AddHours(6);
				Score.dto.nextGiftTimeSpan = TimeSpan.FromHours(6);
			}

			Score.dto.bonusScore += Constants.BONUS_GIFT;
	        Score.Save();

			Eventz.OnEarnBonusScore.Emit(Constants.BONUS_GIFT);
	        Instantiate(fadingTextPrefab, transform.position, Quaternion.identity);

            // The notification is scheduled with the same timestamp and span that were just saved.
            NotificationsManager.ScheduleGiftNotification(Score.dto.nextGiftTimestamp, Score.dto.nextGiftTimeSpan);
		}
    }

	public override bool IsEnabled()
	{
		// A gift is due only once the current time is strictly past the stored timestamp.
		return DateTime.Compare(DateTime.Now, Score.dto.nextGiftTimestamp) > 0;
	}

    void Update()
    {
		// Refreshes about every 0.9 s of real time, which is not affected by Time.timeScale.
		if(timerUpdateTime <= Time.realtimeSinceStartup) {
			if(DateTime.Compare(DateTime.Now, Score.dto.nextGiftTimestamp) < 0) {
				TimeSpan ts = Score.dto.nextGiftTimestamp - DateTime.Now;

				string min = ts.Minutes < 10 ? "0" : string.Empty;
				string sec = ts.Seconds < 10 ? "0" : string.Empty;

				// Hours get a fixed leading "0" and minutes and seconds are padded, so 1 h 5 min 7
				// s shows as "01:05:07"; TimeSpan.Hours leaves out whole days.
				timerText.Text = "0" + ts.Hours + ":" + min + ts.Minutes + ":" + sec + ts.Seconds;
			}
			else {
				// Once the gift is due, every refresh shows the reward and calls StartPulsing.
				timerText.Text = "+" + Constants.BONUS_GIFT;
				pulsing.StartPulsing();
			}

			timerUpdateTime = Time.realtimeSinceStartup + 0.9f;
        }
		if(timeStampUpdate <= Time.realtimeSinceStartup) {
			timeStampUpdate = Time.realtimeSinceStartup + 10f;
		}
    }

    void Wiggle() {
        if(ReferenceEquals(jumpTween, null)) {
            // Tilts to 45° in 0.5 s, swings to -45° in 1 s, returns to 0° in 0.5 s, and repeats
            // forever; a new wiggle is built only when none exists.
            jumpTween = DOTween.Sequence()
                               .Append(transform.DORotate(new Vector3(0f, 0f, 45f), 0.5f, RotateMode.Fast).SetEase(Ease.OutSine))
                               .Append(transform.DORotate(new Vector3(0f, 0f, -45f), 1f, RotateMode.Fast).SetEase(Ease.InOutSine))
                               .Append(transform.DORotate(new Vector3(0f, 0f, 0f), 0.5f, RotateMode.Fast).SetEase(Ease.InSine))
                               .SetLoops(-1, LoopType.Restart);
        }
    }

    void StopWiggle() {
        if(!ReferenceEquals(jumpTween, null)) {
            jumpTween.Kill();
        }
        jumpTween = null;
        // A zero-duration rotate snaps the button upright.
        transform.DORotate(new Vector3(0f, 0f, 0f), 0f, RotateMode.Fast);
    }

}
