/*
 * Opens or closes the casino menu depending on hidesCasinoMenu, and after each use stays disabled
 * until the opposite menu event rearms it.
 */
using UnityEngine;
using DG.Tweening;

public class CasinoToggle : Triggerer {

	public bool hidesCasinoMenu;

	private bool ready;

	private void Start () {
		// The opening toggle starts enabled; the closing toggle waits for the menu to be shown.
		ready = !hidesCasinoMenu;
		if(hidesCasinoMenu) {
			Eventz.OnShowCasinoMenu.Observer += () => {
				ready = true;
			};
		}
		else {
			Eventz.OnHideCasinoMenu.Observer += () => {
				ready = true;
			};
		}
	}

	public override void Handle ()
	{
		ready = false;
		if(hidesCasinoMenu) {
			Eventz.OnHideCasinoMenu.Emit();
		}
		else {
			Eventz.OnShowCasinoMenu.Emit();
		}
	}

	public override bool IsEnabled ()
	{
		return ready;
	}
}
