/*
 * Every frame, lays out the group's live buttons in a row and centres the row on the group's
 * starting position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonGroup : MonoBehaviour {

    public List<Transform> buttons;
	public Vector3 distance;
	private Vector3 basePos;

	// Use this for initialization
	void Start () {
		basePos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
        // Destroyed entries compare as false and are skipped, so gaps in the row close up.
        var bs = new List<Transform>();
        for (int i = 0; i < buttons.Count; i++) {
            if (buttons[i]) {
                bs.Add(buttons[i]);
            }
        }

		for (int i = 0; i < bs.Count; i++) {
			bs[i].localPosition = Vector3.zero + i * distance;
		}

        // Example: three buttons with distance (2,0,0) sit at 0, 2 and 4, and the group moves back
        // by 2, which centres them on basePos.
        transform.localPosition = basePos - distance * (bs.Count - 1) / 2f;
	}
}
