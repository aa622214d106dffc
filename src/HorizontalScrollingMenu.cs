/*
 * Lays out the Unlockable children in a two-column grid, restores their unlocked state from saved
 * data and scrolls the grid vertically while the player drags. Start also subscribes to theme-menu
 * events that reparent the shared highlight and reset the scroll to the top. UnlockRandomCharacter
 * relies on the static instance that Start sets.
 */
using DG.Tweening;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class HorizontalScrollingMenu : MonoBehaviour {

  static HorizontalScrollingMenu _;

  public Transform unlockablesContainer, currentUnlockableHighlight;
  public float deltaX, deltaY;
  public GameObject unlockSplash, unlockPuffPrefab;
  public static int NUM_UNLOCKABLES;
  public static bool DONE_SCROLLING = true;

  List<Unlockable> unlockables;
  int index;
  float maxY;
  Vector3 lastDelta;

  void Start() {
    _ = this;
    unlockables = new List<Unlockable>(GetComponentsInChildren<Unlockable>());
    NUM_UNLOCKABLES = unlockables.Count;
    // Upper scroll limit, based on the number of two-item rows; for example, 10 items give (5 -
    // 2.333333) × deltaY ≈ 2.67 × deltaY, and the grid's y is kept between 0 and this value.
    maxY = (Mathf.Round(unlockables.Count / 2f) - 2.333333f) * deltaY;
    unlockablesContainer.DOBlendableMoveBy(Vector3.left * deltaX * index, 0);
    float y = -deltaY;
    Unlockable random = unlockables[0];
    // Even indices go to the left column and odd ones to the right; y grows only after each odd
    // item, so the first pair is lifted by deltaY, the second pair stays put and each later pair
    // sits another deltaY lower.
    for (int i = 0; i < unlockables.Count; i++) {
      if (unlockables[i].isRandom) random = unlockables[i];
      if (i % 2 == 0) {
        unlockables[i].transform.position = unlockables[i].transform.position + Vector3.left * deltaX / 2 + Vector3.down * y;
      } else {
        unlockables[i].transform.position = unlockables[i].transform.position + Vector3.right * deltaX / 2 + Vector3.down * y;
        y += deltaY;
      }
      // Saved unlocks are stored by child index, so reordering the Unlockable children changes
      // which items are restored as unlocked.
      if (Score.dto.unlockedUnlockables.Contains(i)) {
        unlockables[i].isUnlocked = true;
      }
      unlockables[i].index = i;
      unlockables[i].Init();
    }
    Eventz.OnShowThemesMenu.Observer += () => {
      if (Unlockable.currentUnlockable)
        currentUnlockableHighlight.parent = Unlockable.currentUnlockable.transform;
      else
        currentUnlockableHighlight.parent = Unlockable.defaultUnlockable.transform;
      print(currentUnlockableHighlight.parent.gameObject.name);
      currentUnlockableHighlight.localPosition = Vector3.zero;
      transform.position = new Vector3(transform.position.x, 0, transform.position.z);
    };
    Eventz.OnThemeSelected.Observer += () => {
      currentUnlockableHighlight.parent = Unlockable.currentUnlockable.transform;
      currentUnlockableHighlight.localPosition = Vector3.zero;
    };
  }

  void LateUpdate() {
    if (ScrollHandler.isScrolling && MenuTransition.TRANSITION_DONE && !LoadingIndicator.ON && !ButtonSprite.PRESSED) {
      DONE_SCROLLING = false;
      Vector3 newDelta = new Vector3(0, ScrollHandler.mouseDelta.y - lastDelta.y, 0);
      if ((transform.position.y + newDelta.y <= maxY && transform.position.y + newDelta.y >= 0)) {
        transform.position = transform.position+newDelta;
        lastDelta = ScrollHandler.mouseDelta;
      } else {
        if (transform.position.y + newDelta.y >= maxY) {
          transform.position = new Vector3(transform.position.x, maxY, transform.position.z);
        } else if (transform.position.y + newDelta.y <= 0) {
          transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        }
      }
    } else if  (!ScrollHandler.isScrolling) {
      lastDelta = Vector3.zero;
      // On release the grid snaps to a whole y value; while ScrollHandler is still elastic,
      // DONE_SCROLLING stays false.
      transform.position = new Vector3(transform.position.x, Mathf.Round(transform.position.y), transform.position.z);
      if (!ScrollHandler.isElastic && !DONE_SCROLLING) DONE_SCROLLING = true;
    }
  }

  public static Sprite UnlockRandomCharacter() {
    var locked = _.unlockables.Where(u => !u.isUnlocked && !u.twitter && !u.facebook).ToList();
    if (locked.Count > 0) {
      return Util.PickRandom(locked).UnlockSilent();
    } else {
      print("if there is no character to unlock, we shouldn't be here in this method!!!");
      return _.unlockables[0].rndr.sprite;
    }
  }
}
