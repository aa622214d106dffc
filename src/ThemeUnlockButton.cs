/*
 * Unlocks a random character and plays the reveal: a puff, a sound, a camera shake, three scale
 * pulses and three splashes. ready is cleared on press and set again only at the end of the
 * coroutine, about 1.95 s later, so IsEnabled blocks repeat presses in the meantime.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class ThemeUnlockButton : Triggerer {

  public Pulsing pulse;
  public GameObject unlockSplash, unlockPuffPrefab;
  public GameObject unlockContainer;
  public SpriteRenderer unlockedSprite;
  public TypogenicText text;

  bool ready = true;

  void Start() {
    text.Text = "" + Constants.UNLOCKABLE_PRICE;
  }

  IEnumerator _Splash() {
    pulse.StopPulsing();
    unlockedSprite.sprite = HorizontalScrollingMenu.UnlockRandomCharacter();
    unlockContainer.SetActive(false);
    AudioClips.PlayUnlockClip();
    GameObject unlockPuff = Instantiate(unlockPuffPrefab, transform.position, Quaternion.identity);
    unlockPuff.transform.parent = transform;
    SmoothFollow.Shake(0, .2f, 0);
    yield return new WaitForSeconds(.75f);
    // The tween sequence is not awaited: its six 0.3 s steps (1.8 s in all, with a net scale
    // change of zero) run alongside the splashes spawned 0, 0.6 and 1.2 s after it starts.
    DOTween.Sequence()
      .Append(unlockedSprite.transform.DOBlendableScaleBy(new Vector3(.2f, .2f, 0), .3f).SetEase(Ease.InSine))
      .Append(unlockedSprite.transform.DOBlendableScaleBy(new Vector3(-.2f, -.2f, 0), .3f).SetEase(Ease.OutSine))
      .Append(unlockedSprite.transform.DOBlendableScaleBy(new Vector3(.2f, .2f, 0), .3f).SetEase(Ease.InSine))
      .Append(unlockedSprite.transform.DOBlendableScaleBy(new Vector3(-.2f, -.2f, 0), .3f).SetEase(Ease.OutSine))
      .Append(unlockedSprite.transform.DOBlendableScaleBy(new Vector3(.2f, .2f, 0), .3f).SetEase(Ease.InSine))
      .Append(unlockedSprite.transform.DOBlendableScaleBy(new Vector3(-.2f, -.2f, 0), .3f).SetEase(Ease.OutSine));
    unlockPuff = Instantiate(unlockSplash, transform.position, Quaternion.identity);
    unlockPuff.transform.parent = transform;
    yield return new WaitForSeconds(.6f);
    unlockPuff = Instantiate(unlockSplash, transform.position, Quaternion.identity);
    unlockPuff.transform.parent = transform;
    yield return new WaitForSeconds(.6f);
    unlockPuff = Instantiate(unlockSplash, transform.position, Quaternion.identity);
    unlockPuff.transform.parent = transform;
    ready = true;
  }

  public override void Handle() {
    ready = false;
    StartCoroutine(_Splash());
  }

  public override bool IsEnabled() {
    // True only when idle, affordable and with fewer unlocks than NUM_UNLOCKABLES - 2; for
    // example, 12 items keep it enabled while fewer than 10 are unlocked. When true it also
    // re-shows the container and starts pulsing, so every caller of IsEnabled triggers that.
    if (ready && Score.dto.bonusScore >= Constants.UNLOCKABLE_PRICE && Score.dto.unlockedUnlockables.Count < HorizontalScrollingMenu.NUM_UNLOCKABLES - 2) {
      unlockContainer.SetActive(true);
      pulse.StartPulsing();
      return true;
    } else {
      return false;
    }
  }

  void CheckPulsing(object amount) {
    if (Score.dto.bonusScore >= Constants.UNLOCKABLE_PRICE) {
      pulse.StartPulsing();
    } else {
      pulse.StopPulsing();
    }
  }
}
