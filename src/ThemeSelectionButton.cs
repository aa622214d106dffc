/*
 * Selects its Theme when it is unlocked, saving the choice, applying it and announcing it before
 * closing the menu through the back button; a locked theme is asked to unlock instead.
 */
using UnityEngine;

public class ThemeSelectionButton : Triggerer {

  public ThemeSelectionToggle backButton;

  Theme theme;

  void Start() {
    theme = GetComponent<Theme>();
  }

  public override void Handle() {
    if (theme.state.unlocked || theme.unlocked) {
      Score.dto.nameOfSelectedTheme = theme.filename;
      Score.Save();
      ThemeManager.SetCurrentTheme(theme);
      Eventz.OnThemeSelected.Emit();
      backButton.Handle();
    } else {
      theme.Unlock();
    }
  }

  public override bool IsEnabled() {
    return true;
  }
}
