/*
 * Starts a game on trigger, hiding the score screen when replay is set or showing the in-game menu
 * otherwise, and stays disabled from OnPrepareGame until OnGameOver.
 */
using UnityEngine;

public class PlayButton :
  Triggerer {
  public bool replay;
  private bool locked;

	private void Start() {
		Eventz.OnPrepareGame.Observer += delegate {
			this.locked = true;
		};
		Eventz.OnGameOver.Observer += delegate {
			this.locked = false;
		};
	}

	public override void Handle() {
		// Locked before emitting, so a second press cannot fire OnPrepareGame again.
		this.locked = true;
		Eventz.OnPrepareGame.Emit();
		if (this.replay) {
			Eventz.OnHideScoreScreen.Emit();
		} else {
			Eventz.OnShowIngameMenu.Emit();
		}
	}

	public override bool IsEnabled() {
		return !this.locked;
	}
}
