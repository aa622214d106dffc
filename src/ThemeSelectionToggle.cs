/*
 * Opens or closes the themes menu depending on hidesThemesMenu. After a press the button stays
 * disabled until the opposite menu event fires, so repeated taps are ignored; a closing button
 * starts disabled until the menu is first shown.
 */
using UnityEngine;

public class ThemeSelectionToggle : Triggerer {

  public static bool themeSelectionVisible = false;
  public bool hidesThemesMenu;
  public Pulsing pulse;
  public Transform rateButton;
  public GameObject splashPrefab;

  bool ready;

  void Start() {
    ready = !hidesThemesMenu;
    if (hidesThemesMenu) {
      Eventz.OnShowThemesMenu.Observer += () => ready = true;
    } else {
      Eventz.OnHideThemesMenu.Observer += () => ready = true;
    }
    if (pulse) {
      CheckPulsing(0);
      Eventz.OnUpdatedBonusScore.Observer += CheckPulsing;
      Eventz.OnCountBonusScore.Observer += CheckPulsing;
      Eventz.OnEarnBonusScore.Observer += CheckPulsing;
      Eventz.OnRewardedBonusScore.Observer += CheckPulsing;
    }
  }

  public override void Handle() {
    ready = false;
    if (hidesThemesMenu) {
      themeSelectionVisible = false;
      Eventz.OnHideThemesMenu.Emit();
    } else {
      
      // The show event is emitted before themeSelectionVisible becomes true, so its observers
      // still read false.
      Eventz.OnShowThemesMenu.Emit();
      themeSelectionVisible = true;
    }
  }

  public override bool IsEnabled() {
    return ready;
  }

  void CheckPulsing(object amount) {
  }
}
