/*
 * Drives a pull-back-and-release launcher. While the mouse button or Space is held, FixedUpdate
 * slides the bolt down toward startpoint. On release, Update switches to resetting, and
 * FixedUpdate drives the bolt back up at a speed scaled by how far it was pulled. Passing endpoint
 * fires the shot: SHOT is set, OnShot is emitted, the bolt eases to basepoint, the parent kicks
 * and the blocker is enabled. Reload, continue and game-over events rearm it through Reset.
 */
using UnityEngine;
using DG.Tweening;

public class Ramp : MonoBehaviour {
	public Rigidbody2D bolt;
	public float acceleration = 0.001f;
	public Transform startpoint;
	public Transform endpoint;
    public Transform basepoint;
    public GameObject trail;
    public Collider2D blocker;

	/// <summary>
	/// Stays true from the frame the shot fires until the next Reset.
	/// </summary>
	public static bool SHOT = false;

	private bool ready = false;
	private bool shooting = false;
	private bool resetting = false;
	private float startSpeed;
	Vector2 downDirection;
	Vector2 upDirection;

	void Start () {
		startSpeed = Constants.SHOT_SPEED;
		
		// Both directions are fixed from the bolt's starting position, so moving the points later
		// does not change them.
		downDirection = ((Vector2)bolt.transform.position - (Vector2)startpoint.transform.position).normalized;
		upDirection = ((Vector2)endpoint.transform.position - (Vector2)bolt.transform.position).normalized;
		
		Eventz.OnReloaded.Observer += Reset;
		Eventz.OnContinue.Observer += Reset;
		Eventz.OnGameOver.Observer += Reset;

		Eventz.OnPrepareGame.Observer += () => { resetting = false; };
		Eventz.OnContinue.Observer += () => { resetting = false; };
	}
	
	void OnDestroy () {
		Eventz.OnReloaded.Observer -= Reset;
		Eventz.OnContinue.Observer -= Reset;
		Eventz.OnGameOver.Observer -= Reset;
	}
	
	void Reset () {
		SHOT = false;
		resetting = false;
		ready = true;
        if (blocker)
            blocker.enabled = false;
    }
	
	void Update () {
		if (Input.GetMouseButton(0) || Input.GetKey(KeyCode.Space)) {
			if (ready && !shooting && !resetting && !GameManager.gameOver && !GameOverOnHit.OFFERED_CONTINUE && !LoadingIndicator.ON && MenuTransition.TRANSITION_DONE) {
				shooting = true;
			}
		}

		if (!Input.GetMouseButton(0) && !Input.GetKey(KeyCode.Space) && shooting && !resetting) {
			shooting = false;

			float totalLength = Vector3.Distance (startpoint.position, endpoint.position);
			float currentLength = Vector3.Distance (bolt.position, endpoint.position);

			// Scales return speed by pull distance. On a 6-unit ramp, a bolt 6 units from endpoint
			// returns at full SHOT_SPEED, and one 3 units away returns at half.
			startSpeed = Constants.SHOT_SPEED * currentLength / totalLength;
			
            resetting = true;
            ready = false;

            AudioClips.PlayTurnLeftClip();
		}
	}

	void FixedUpdate () {
		if (shooting && !GameManager.gameOver && !GameOverOnHit.OFFERED_CONTINUE) {
			float speed = 0.020f;
			
			Vector2 newPosition = (Vector2)bolt.position - downDirection * speed;
			Vector2 dir = newPosition - new Vector2(startpoint.position.x, startpoint.position.y);
	
			// Clamps the bolt at startpoint once the step would take it below that point's y.
			if (dir.y < 0.0f) {
				newPosition = (Vector2)startpoint.position;
			}

			bolt.MovePosition (newPosition);

		} else if (resetting) {
			float speed = 0.021f * startSpeed;

			Vector2 newPosition = (Vector2)bolt.position + upDirection * speed;
			Vector2 dir = new Vector2(endpoint.position.x, endpoint.position.y) - newPosition;

			// Crossing endpoint's y is the release point: the bolt snaps there and the shot fires.
			if (dir.y < 0.0f) {
				newPosition = (Vector2)endpoint.position;

				SHOT = true;
				resetting = false;

				bolt.transform.DOMove(basepoint.position, 0.25f).SetEase(Ease.OutSine);

				Eventz.OnShot.Emit();

				DOTween.Sequence ()
					.Append(transform.parent.DOBlendableMoveBy (new Vector3 (-0.042f, -0.1f, 0.0f), 0.01f).SetEase(Ease.Linear))
					.Append(transform.parent.DOBlendableMoveBy (new Vector3 (0.042f, 0.1f, 0.0f), 0.3f).SetEase(Ease.OutSine));
				blocker.enabled = true;
			}

			bolt.MovePosition (newPosition);
		}
	}
}
