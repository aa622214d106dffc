/*
 * A rewarded-video offer that stays hidden until the ad system reports a video ready, checked 0.2
 * s after start and again at each game over. When shown, it moves the gift and theme-unlock
 * buttons 1000 units to the right; otherwise the unlock button takes the slot if it is enabled,
 * and the gift button if not. Finishing a video opens the casino menu, through an event chosen by
 * whether this button sits in the unlockables menu.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VideoButton : Triggerer {

  public static bool clickedFromUnlockablesMenu;
  public bool isStatic;
  public bool inUnlockablesMenu;
  public List<SpriteRenderer> rndrs;
  public TypogenicText text;
  public GameObject fadingTextPrefab;
  public Transform giftButton;
  public ThemeUnlockButton unlockButton;

  float timerUpdateTime;
  float timeStampUpdate;
  Tween jumpTween;
  bool clicked;
  Vector3 giftButtonBasePos, unlockButtonBasePos;

  void Awake() {
    rndrs.ForEach(r => r.enabled = false);
    text.GetComponent<MeshRenderer>().enabled = false;
    GetComponent<Collider2D>().enabled = false;
  }

  IEnumerator Start() {
    if (giftButton) giftButtonBasePos = giftButton.localPosition;
    if (unlockButton) unlockButtonBasePos = unlockButton.transform.localPosition;
    yield return new WaitForSeconds(.2f);
    CheckAndEnable();
    Eventz.OnGameOver.Observer += CheckAndEnable;
    Eventz.OnRewardedVideoFinished.Observer += () => {
      // Every instance receives this event, so clicked makes sure that only the button that
      // started the video opens the casino menu.
      if (clicked) {
        clicked = false;
        if (inUnlockablesMenu) {
          clickedFromUnlockablesMenu = true;
          Eventz.OnShowCasinoMenuFromUnlockables.Emit();
        } else {
          clickedFromUnlockablesMenu = false;
          Eventz.OnShowCasinoMenu.Emit();
        }
      }
      // Non-static buttons hide after any finished video, and only a later CheckAndEnable shows
      // them again.
      if (!isStatic) {
        rndrs.ForEach(r => r.enabled = false);
        text.GetComponent<MeshRenderer>().enabled = false;
        GetComponent<Collider2D>().enabled = false;
      }
    };
  }

  public override void Handle() {
    if (IsEnabled()) {
      clicked = true;
      AdsManager.ShowRewardedVideo();
    }
  }

  public override bool IsEnabled() {
    try {
      if (isStatic) {
        return AdsManager.IsRewardedVideoReady();
      } else {
        return AdsManager.IsRewardedVideoReadyWithCounter();
      }
    } catch (System.Exception ex) {
      print(ex);
      return false;
    }
  }

  void CheckAndEnable() {
    if (IsEnabled()) {
      text.Text = "+" + Constants.REWARDED_VIDEO_BONUS;
      rndrs.ForEach(r => r.enabled = true);
      text.GetComponent<MeshRenderer>().enabled = true;
      GetComponent<Collider2D>().enabled = true;
      if (giftButton) giftButton.localPosition = giftButtonBasePos + Vector3.right * 1000;
      if (unlockButton) unlockButton.transform.localPosition = unlockButtonBasePos + Vector3.right * 1000;
    } else {
      rndrs.ForEach(r => r.enabled = false);
      text.GetComponent<MeshRenderer>().enabled = false;
      GetComponent<Collider2D>().enabled = false;
      // IsEnabled on the unlock button also activates its container and pulsing when it returns
      // true.
      if (unlockButton && unlockButton.IsEnabled()) {
        unlockButton.transform.localPosition = unlockButtonBasePos;
        if (giftButton) giftButton.localPosition = giftButtonBasePos + Vector3.right * 1000;
      } else if (giftButton) {
        giftButton.localPosition = giftButtonBasePos;
        if (unlockButton) unlockButton.transform.localPosition = unlockButtonBasePos + Vector3.right * 1000;
      }
    }
  }
}
