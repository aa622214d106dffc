using UnityEngine;

public class BonusIcon : MonoBehaviour {

	public static BonusIcon _;

	public bool ingame;

	// Use this for initialization
	void Start () {
		if (ingame)
			_ = this;
	}
}
