/*
 * A casino launch button. While the casino menu is open, a kinematic ball swings back and forth;
 * when triggered, the ball is released as a dynamic body carrying the swing's current speed, and
 * the button dims. Update keeps a velocity estimate from the change in position each frame, and
 * Handle hands that estimate to the rigidbody. Both casino-opening events reset the ball, the
 * colours and ready in the same way.
 */
using UnityEngine;
using DG.Tweening;

public class CasinoButton : Triggerer {

	public Rigidbody2D ballRb;
	public SpriteRenderer iconRndr;
	public SpriteRenderer bgRndr;

	/// <summary>
	/// Captured once in Start; the swing runs between this x and its mirror -x.
	/// </summary>
	private Vector3 ballBasePos;
	private Tween ballPendleTween;

	private Vector3 velocity;
	private Vector3 lastPos;

	private bool ready = true;

	private void Start () {
		ballBasePos = ballRb.transform.localPosition;
		Eventz.OnShowCasinoMenu.Observer += () => {
			iconRndr.color = Util.Color(iconRndr.color, 1f);
			bgRndr.color = Util.Color(bgRndr.color, 1f);

			ready = true;
			ballRb.isKinematic = true;
			ballRb.transform.localPosition = ballBasePos;
			// Resetting lastPos stops the first Update after the reset from reading the teleport
			// as a large velocity.
			lastPos = ballBasePos;
			if(!Util.IsNull(ballPendleTween)) {
				ballPendleTween.Kill();
			}
			// The old tween is killed first so two swings never drive the ball; with base x 2 the
			// ball goes from 2 to -2 in 2 s and back, endlessly.
			ballPendleTween = (ballRb.transform.DOLocalMoveX(-ballBasePos.x, 2f, false)
                               .SetEase(Ease.Linear))
                               .SetLoops(-1, LoopType.Yoyo);
		};
		Eventz.OnShowCasinoMenuFromUnlockables.Observer += () => {
			iconRndr.color = Util.Color(iconRndr.color, 1f);
			bgRndr.color = Util.Color(bgRndr.color, 1f);

			ready = true;
			ballRb.isKinematic = true;
			ballRb.transform.localPosition = ballBasePos;
			lastPos = ballBasePos;
			if(!Util.IsNull(ballPendleTween)) {
				ballPendleTween.Kill();
			}
			ballPendleTween = (ballRb.transform.DOLocalMoveX(-ballBasePos.x, 2f, false)
                               .SetEase(Ease.Linear))
                               .SetLoops(-1, LoopType.Yoyo);
		};
	}

	private void Update() {
		// Local units per second: a move of 0.02 in a 0.016 s frame gives 1.25.
		velocity = (ballRb.transform.localPosition - lastPos) / Time.deltaTime;
		lastPos = ballRb.transform.localPosition;
	}

	public override void Handle ()
	{
		// IsEnabled now returns false, so ButtonSprite rejects presses until the menu is opened
		// again.
		ready = false;
		ballPendleTween.Kill();
		ballRb.isKinematic = false;
		ballRb.velocity = velocity;
		iconRndr.color = Util.Color(iconRndr.color, 0.5f);
		bgRndr.color = Util.Color(bgRndr.color, 0.5f);
	}

	public override bool IsEnabled ()
	{
		return ready;
	}
}
