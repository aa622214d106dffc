using UnityEngine;

[System.Serializable]
public class TGlyph
{

    public Rect rect;
    public float xOffset;           // distance in pixels between the left edge of the character and the X origin when drawing the character
    public float yOffset;           // distance in pixels between the bottom of the character and the baseline
    public float xAdvance;          // distance in pixels between the X origin of this character and the X origin of the next character
    public KerningDictionary kerning;

    public TGlyph(Rect rect, float xOffset, float yOffset, float xAdvance)
    {
        this.rect = rect;
        this.xOffset = xOffset;
        this.yOffset = yOffset;
        this.xAdvance = xAdvance;
    }

	/// <summary>
	/// The table is keyed by the previous character's code. A missing table or entry gives 0.
	/// </summary>
	public float GetKerning(int previousChar){
		float value = 0f;
		if (kerning == null) { return value;  }
		kerning.TryGetValue (previousChar, out value);
		return value;
	}
}
