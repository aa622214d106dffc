/*
 * Opens the settings menu, or closes it when hidesSettingsMenu is set. Each button disables itself
 * when pressed and is ready again only after the opposite event. So the open button is ready from
 * the start, the close button waits for OnSettingsMenu, and the same observers keep
 * SETTINGS_MENU_ON current.
 */
using UnityEngine;

public class SettingsMenuButton :
	Triggerer {
	public static bool SETTINGS_MENU_ON;
	public bool hidesSettingsMenu;
	private bool ready;

	private void Start() {
		this.ready = !this.hidesSettingsMenu;
		if (this.hidesSettingsMenu) {
			Eventz.OnSettingsMenu.Observer += delegate {
				SettingsMenuButton.SETTINGS_MENU_ON = true;
				this.ready = true;
			};
		} else {
			Eventz.OnHideSettingsMenu.Observer += delegate {
				SettingsMenuButton.SETTINGS_MENU_ON = false;
				this.ready = true;
			};
		}
	}

	public override void Handle() {
		this.ready = false;
		if (this.hidesSettingsMenu) {
			Eventz.OnHideSettingsMenu.Emit();
		} else {
			Eventz.OnSettingsMenu.Emit();
		}
	}

	public override bool IsEnabled() {
		return this.ready;
	}
}
