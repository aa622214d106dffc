/*
 * Represents one purchasable theme: a palette plus a locked or unlocked state, saved to a file
 * named after the GameObject. Awake loads that state and shows the matching container. Start
 * selects this theme if it is the saved choice. Unlock spends bonus score during an animation
 * whose final callback records the unlock, selects the theme and saves. A static flag keeps any
 * two unlocks from running at the same time.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Theme : MonoBehaviour {

    public bool unlocked = false;
    public int cost;
    public TextMesh costText;
    public ThemeState state;
    public GameObject lockedContainer;
    public GameObject unlockedContainer;
    public Transform border;
    public string filename;
    public Colors colors;
    public Colors bonusColors;
    public Sprite ballSprite;
    public SpriteRenderer ball;

    private static string nameOfSelectedTheme;

    void Awake() {
		// The file name comes from the GameObject name, which overrides any inspector value, and
		// it must be set before Load.
		filename = gameObject.name;

        Load();
        if (state.unlocked || unlocked) {
            lockedContainer.SetActive(false);
            unlockedContainer.SetActive(true);
        } else {
            lockedContainer.SetActive(true);
            unlockedContainer.SetActive(false);
        }

        // In bonus mode, every later reader of colors, such as Themable, gets the bonus palette.
        if (Score.bonusMode) {
            colors = bonusColors;
        }
	}

    void Start() {
        costText.text = string.Empty + cost;
        ball.sprite = ballSprite;
		Eventz.OnThemeSelected.Observer += delegate {
			if (Score.dto.nameOfSelectedTheme == filename) {
				border.localScale = new Vector3(0.6f, 0.6f, 1f);
			} else {
				border.localScale = Vector3.zero;
			}
            // Locked themes never show the selection border, even when they are the saved choice.
            if (!state.unlocked) {
                border.localScale = Vector3.zero;
            }
        };

		if (Score.dto.nameOfSelectedTheme == filename) {
			ThemeManager.SetCurrentTheme(this);
			Eventz.OnThemeSelected.Emit();
			border.localScale = new Vector3(0.6f, 0.6f, 1f);
		} else {
			border.localScale = Vector3.zero;
		}


        if (!state.unlocked) {
            border.localScale = Vector3.zero;
        }
	}

    public static bool doneUnlocking = true;

    public bool Unlock() {
		// doneUnlocking is static and shared by every theme, so any further Unlock is refused
		// until the running animation's final callback clears it.
		if (Score.dto.bonusScore >= cost && doneUnlocking) {
            doneUnlocking = false;

			// Play animation
			DOTween.Sequence().Append(
				transform.DOBlendableRotateBy(new Vector3(0f, 0f, 720f), 0.75f, RotateMode.FastBeyond360)
				         .SetEase(Ease.InSine)
			).Append(
				transform.DOBlendableScaleBy(new Vector3(0.25f, 0.25f, 0f), 0.3f)
				         .SetEase(Ease.OutBack, 24f)
			).AppendCallback(
				() => {
					// Update bonus score
					Score.dto.bonusScore -= cost;
    				// Score is taken only when the animation ends, at about 1.05 s (0.75 s of spin
    				// plus 0.3 s of scaling), and by then Unlock has already returned true.
    				Eventz.OnUpdatedBonusScore.Emit(-cost);

					// Update state
					unlocked = true;

                    state.unlocked = true;
                    Save();

                    Eventz.OnThemeUnlocked.Emit();

                    // Update theme
                    Score.dto.nameOfSelectedTheme = filename;
                    ThemeManager.SetCurrentTheme(this);
                    Eventz.OnThemeSelected.Emit();

                    Score.Save();

                    doneUnlocking = true;
				}
			).Insert(0f,
				transform.DOBlendableScaleBy(new Vector3(-0.25f, -0.25f, 0f), 0.2f)
				         .SetEase(Ease.OutSine)
			).InsertCallback(0.8f,
				() => {
					// At 0.8 s, near the end of the spin, the parent jumps by offset and eases
					// back elastically over 1 s, so it ends where it started.
					var offset = new Vector3(1f * Util.Coin(), 1f * Util.Coin(), 0f);

					// Move other elements
					DOTween.Sequence().Append(
						transform.parent.DOBlendableLocalMoveBy(offset, 0f)
					).Append(
						transform.parent.DOBlendableLocalMoveBy(-offset, 1f)
						                .SetEase(Ease.OutElastic, 4f)
					);

					lockedContainer.SetActive(false);
					unlockedContainer.SetActive(true);

					AudioClips.PlayThemeUnlockClip();
				}
			);

            return true;
		}

        return false;
    }

    void Load() {
        state = Serializer.Load<ThemeState>(Application.persistentDataPath + "/" + filename);
		// A null result gives a fresh state built from the inspector's unlocked value, and that
		// state is saved at once.
		if (state == null) Reset();
    }

    void Reset() {
        state = new ThemeState();
		state.unlocked = unlocked;
		Save();
    }

    void Save() {
        // Write failures are swallowed, so the state then lives only in memory until a later save
        // succeeds.
        try {
            Serializer.Save<ThemeState>(state, Application.persistentDataPath + "/" + filename);
        } catch {
        }
    }

    [Serializable]
    public class ThemeState {
        public bool unlocked = false;
    }
}
