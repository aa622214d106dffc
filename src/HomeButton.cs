/*
 * Sends the player to the main menu, then stays locked until the score screen is shown again.
 */
using DG.Tweening;
using UnityEngine;

public class HomeButton : Triggerer {

	private bool locked;

	private void Start () {
		Eventz.OnShowScoreScreen.Observer += () => {
			locked = false;
		};
	}

    public override void Handle ()
    {
    	locked = true;
		Eventz.OnShowMainMenu.Emit();
    }

	public override bool IsEnabled()
	{
		return !locked;
	}

}
