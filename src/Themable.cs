/*
 * Recolours whichever renderers, texts, cameras and images are assigned to it with the current
 * theme's palette. Each slot is tied to one of the four palette colours or to the shadow colour,
 * and unassigned slots are skipped. SetTheme runs in Awake, where any exception is printed rather
 * than thrown. It runs again in Start and then on every OnThemeSelected event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Themable : MonoBehaviour {

	public SpriteRenderer spriteColor1;
	public SpriteRenderer spriteColor2;
	public SpriteRenderer spriteColor3;
	public SpriteRenderer spriteColor4;
	public SpriteRenderer shadowColor;
	public TrailRenderer trailColor1;
	public TrailRenderer trailColor2;
	public TrailRenderer trailColor3;
	public TrailRenderer trailColor4;
	public TrailRenderer shadowTrail;
	public LineRenderer lineColor1;
	public LineRenderer lineColor2;
	public LineRenderer lineColor3;
	public LineRenderer lineColor4;

	public ParticleSystem particleSystemColor1;
	public ParticleSystem particleSystemColor2;
	public ParticleSystem particleSystemColor3;
	public ParticleSystem particleSystemColor4;

	public TextMesh textMesh1;
	public TextMesh textMesh2;
	public TextMesh textMesh3;
	public TextMesh textMesh4;
	public TextMesh textMeshShadow;

	public Text textColor1;
	public Text textColor2;
	public Text textColor3;
	public Text textColor4;

	public Camera cameraColor1;
	public Camera cameraColor2;
	public Camera cameraColor3;
	public Camera cameraColor4;

    public Image image1;
    public Image image2;
    public Image image3;
    public Image image4;

    void Awake() {
	    try {
	        // Awake order across objects is not fixed, so ThemeManager may not have set the
	        // current theme yet. Start repeats the call after the scene's Awake calls have run.
	        SetTheme();
	    } catch(Exception ex) {
            print(ex);
        }
	}

	void Start() {
		SetTheme();
		// The palette is applied first and the handler subscribed after, so every later theme
		// selection reapplies it.
		Eventz.OnThemeSelected.Observer += SetTheme;
	}

	void SetTheme() {
		Theme theme = ThemeManager.GetCurrentTheme();

		if (spriteColor1) {
			spriteColor1.color = theme.colors.color1;
		}

		if (spriteColor2) {
            // Only the colour channels come from the theme; this sprite keeps its own alpha, so a
            // translucent slot stays translucent. The other sprite slots take the palette's alpha
            // as well.
            var c = theme.colors.color2;
            c.a = spriteColor2.color.a;
			spriteColor2.color = c;
		}

		if (spriteColor3) {
			spriteColor3.color = theme.colors.color3;
		}

		if (spriteColor4) {
			spriteColor4.color = theme.colors.color4;
		}

		if (shadowColor) {
			shadowColor.color = theme.colors.shadowColor;
		}

		if (trailColor1) {
			// Reading .material gives this renderer its own material instance, so the tint affects
			// only this trail.
			trailColor1.material.color = theme.colors.color1;
		}

		if (trailColor2) {
			trailColor2.material.color = theme.colors.color2;
		}

		if (trailColor3) {
			trailColor3.material.color = theme.colors.color3;
		}

		if (trailColor4) {
			trailColor4.material.color = theme.colors.color4;
		}

		if (shadowTrail) {
			shadowTrail.material.color = theme.colors.shadowColor;
		}


		if (textMesh1) {
			textMesh1.color = theme.colors.color1;
		}

		if (textMesh2) {
			textMesh2.color = theme.colors.color2;
		}

		if (textMesh3) {
			textMesh3.color = theme.colors.color3;
		}

		if (textColor4) {
			textColor4.color = theme.colors.color4;
		}

		if (textMesh4) {
			textMesh4.color = theme.colors.color4;
		}

		if (textMeshShadow) {
			textMeshShadow.color = theme.colors.shadowColor;
		}

		if (textColor1) {
			textColor1.color = theme.colors.color1;
		}

		if (textColor2) {
			textColor2.color = theme.colors.color2;
		}

		if (textColor3) {
			textColor3.color = theme.colors.color3;
		}




		if (cameraColor1) {
			cameraColor1.backgroundColor = theme.colors.color1;
		}

		if (cameraColor2) {
			cameraColor2.backgroundColor = theme.colors.color2;
		}

		if (cameraColor3) {
			cameraColor3.backgroundColor = theme.colors.color3;
		}

		if (cameraColor4) {
			cameraColor4.backgroundColor = theme.colors.color4;
		}


        if (image1) {
            // UI images are tinted through a shader property on their material, not through
            // Image.color.
            image1.material.SetColor("_TheColor", theme.colors.color1);
        }

        if (image2) {
            image2.material.SetColor("_TheColor", theme.colors.color2);
        }

        if (image3) {
            image3.material.SetColor("_TheColor", theme.colors.color3);
        }

        if (image4) {
            image4.material.SetColor("_TheColor", theme.colors.color4);
        }
	}

}
