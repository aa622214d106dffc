/*
 * Shares a screenshot through NativeShare 0.2 seconds after a trigger, with a localized highscore
 * message and the store link. If a file exists at Screenshot.ABSOLUTE_PATH it is saved and shared;
 * otherwise a screenshot is taken first. Unless isStatic is set, the button either hides its
 * sprite, border and collider on each game over (showOnlyOnNewHighscore) or loads the saved
 * screenshot as its texture at Start. When loading, the button stays visible and clickable only if
 * the file exists.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class ShareButton :
	Triggerer {
	public bool isStatic;
	public SpriteRenderer rndr;
	public Line border;
	public Collider2D coll;
	public bool showOnlyOnNewHighscore;
	public Sprite androidShareSprite;
	private static string STORE_URL;

	private void Start() {
		if (!this.isStatic) {
			if (this.showOnlyOnNewHighscore) {
				Eventz.OnGameOver.Observer += delegate {
					this.rndr.enabled = false;
					this.border.SetOn(false);
					this.coll.enabled = false;
				};
			}else{
				this.UpdateTexture();
			}
		}
		STORE_URL = "https://play.google.com/store/apps/details?id=" + Constants.APP_ID;
		// Runs after any UpdateTexture call above, so the sprite is always androidShareSprite once
		// Start ends.
		this.rndr.sprite = this.androidShareSprite;
	}

	public override void Handle() {
		StartCoroutine(this.OpenUrl());
	}

	public override bool IsEnabled() {
		return true;
	}

	private IEnumerator OpenUrl() {
		yield return new WaitForSeconds(0.2f);
		if (File.Exists(Screenshot.ABSOLUTE_PATH)) {
			Screenshot.SaveScreenshot(() => {
				// The message is the TWEET_HIGHSCORE text filled with the current score and
				// followed by the store URL; the URL and Constants.GAME_NAME are also passed on
				// their own.
				NativeShare.ShareScreenshotWithText(I18N.Get("TWEET_HIGHSCORE", string.Empty + GameManager.score) + " " + STORE_URL, STORE_URL, Constants.GAME_NAME);
			});
		} else {
			Screenshot.TakeScreenshot(() => {
				Screenshot.SaveScreenshot(() => {
					NativeShare.ShareScreenshotWithText(I18N.Get("TWEET_HIGHSCORE", string.Empty + GameManager.score) + " " + STORE_URL, STORE_URL, Constants.GAME_NAME);
				});
			}, 0f);
		}
	}

	private IEnumerator TakeScreenshot() {
		// Acts only after a new highscore: it hides the button, waits 1.05 s, then refreshes the
		// texture from a fresh screenshot, or after a further 0.5 s.
		if (Score.newHighscore) {
			this.rndr.enabled = false;
			this.border.SetOn(false);
			this.coll.enabled = false;
			yield return new WaitForSeconds(1.05f);
			if (this.showOnlyOnNewHighscore) {
				Screenshot.TakeScreenshot(() => {
					this.UpdateTexture();
				}, 0f);
			} else {
				yield return new WaitForSeconds(0.5f);
				this.UpdateTexture();
			}
		}
	}

	private void UpdateTexture() {
		if (File.Exists(Screenshot.PATH)) {
			this.rndr.enabled = true;
			this.border.SetOn(true);
			this.coll.enabled = true;
			var tex = new Texture2D(1, 1);
			tex.filterMode = FilterMode.Trilinear;
			// LoadImage replaces the 1×1 placeholder with the image's own size.
			tex.LoadImage(File.ReadAllBytes(Screenshot.ABSOLUTE_PATH));
			this.rndr.material.SetTexture("_MainTex", tex);
			// Sets height to width times (Screen.height / 2) / Screen.width. On a 1080×1920 screen
			// with x scale 1, that gives y ≈ 0.889.
			this.transform.localScale = new Vector3(this.transform.localScale.x,
																							this.transform.localScale.x *
																							(Screen.height / 2f) / Screen.width,
																							1f);
		} else {
			this.rndr.enabled = false;
			this.border.SetOn(false);
			this.coll.enabled = false;
		}
	}
}
