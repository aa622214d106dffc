/*
 * Tints an icon's shader colour with one palette entry of the Theme two levels up. It uses color4
 * unless a flag picks another, with color1 winning over color2 and color2 over color3.
 */
using UnityEngine;

public class ThemeIconSprite : MonoBehaviour {

	public bool color1;
	public bool color2;
	public bool color3;
	public bool color4;

	void Awake() {
		var theme = transform.parent.parent.gameObject.GetComponent<Theme>();
		var color = theme.colors.color4;
		if (color1) color = theme.colors.color1;
		else if (color2) color = theme.colors.color2;
		else if (color3) color = theme.colors.color3;
		GetComponent<SpriteRenderer>().material.SetColor("_TheColor", color);
	}

}
