using UnityEngine;

public class BulletPlaceholder : MonoBehaviour {

	public SpriteRenderer rndr;

	// Use this for initialization
	void Start () {
		rndr.color = RandomBgColor.currentColor;
	}
}
