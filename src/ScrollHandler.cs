/*
 * Tracks a drag with the primary mouse button and publishes it through static fields. mouseDelta
 * is the offset in world units from the press point. isScrolling turns on once the vertical offset
 * reaches 0.1 either way, and isElastic marks the phase after release. On release the target y is
 * rounded to an even whole number, and mouseDelta eases toward it each frame by Lerp at deltaTime
 * times 10. Once they match exactly, both flags clear and a new press is accepted.
 */
using UnityEngine;

public class ScrollHandler :
	MonoBehaviour {
	public static bool isScrolling;
	public static bool isElastic;
	public static Vector3 mouseDelta;
	private bool mouseJustDown;
	private bool mouseDown;
	private bool isSnapping;
	private Vector3 mouseStartPos;
	private Vector3 mouseTargetPos;

	private void Update() {
		this.mouseJustDown = Input.GetMouseButtonDown(0);
		this.mouseDown = Input.GetMouseButton(0);

		// Vertical gap between the published offset and the target; it chooses between easing,
		// snapping onto the target and finishing.
		var yDelta = Mathf.Abs(ScrollHandler.mouseDelta.y - this.mouseTargetPos.y);

		// A new press counts only when no scroll or elastic phase is running.
		if (this.mouseJustDown && !ScrollHandler.isScrolling && !ScrollHandler.isElastic) {
			// reset stuff here
			ScrollHandler.isScrolling = false;
			ScrollHandler.isElastic = false;
			this.isSnapping = false;
			ScrollHandler.mouseDelta = Vector3.zero;
			this.mouseStartPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		} else if (this.mouseDown && !ScrollHandler.isScrolling) {
			this.mouseTargetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - this.mouseStartPos;
			ScrollHandler.mouseDelta = this.mouseTargetPos;
			if (ScrollHandler.mouseDelta.y >= .1f) {
				ScrollHandler.isScrolling = true;
			} else if (ScrollHandler.mouseDelta.y <= -.1f) {
				ScrollHandler.isScrolling = true;
			}
		} else if (!this.mouseJustDown && !this.mouseDown && Mathf.Abs(this.mouseTargetPos.y) % 2 != 0) {
			this.mouseTargetPos += (this.mouseTargetPos - ScrollHandler.mouseDelta) * 3f;
			this.mouseTargetPos.y = Mathf.Round(this.mouseTargetPos.y);
			if (this.mouseTargetPos.y < 0 && Mathf.Abs(this.mouseTargetPos.y) % 2 != 0) {
				this.mouseTargetPos.y--;
			} else if (this.mouseTargetPos.y > 0 && this.mouseTargetPos.y % 2 != 0) {
				this.mouseTargetPos.y++;
			}
			ScrollHandler.isElastic = true;
			this.isSnapping = true;
		} else if (!this.mouseJustDown && !this.mouseDown && ScrollHandler.isScrolling
				   && yDelta <= 0.1f && yDelta > 0) {
			ScrollHandler.mouseDelta = this.mouseTargetPos;
		} else if (!this.mouseJustDown && !this.mouseDown && yDelta > 0.1f) {
			// lerping back to target
			ScrollHandler.mouseDelta = Vector3.Lerp(ScrollHandler.mouseDelta, this.mouseTargetPos, Time.deltaTime * 10f);
		} else if (!this.mouseJustDown && !this.mouseDown && yDelta == 0) {
			ScrollHandler.isElastic = false;
			ScrollHandler.isScrolling = false;
		}

		// During a drag the target follows the pointer, and the published offset trails it
		// smoothly.
		if (ScrollHandler.isScrolling && !ScrollHandler.isElastic && !this.isSnapping) {
			this.mouseTargetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - this.mouseStartPos;
			ScrollHandler.mouseDelta = Vector3.Lerp(ScrollHandler.mouseDelta, this.mouseTargetPos, Time.deltaTime * 10f);
		}
	}
}
