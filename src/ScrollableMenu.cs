/*
 * Moves this object sideways by the change in ScrollHandler.mouseDelta.x, but only while a scroll
 * is active, the theme selection is visible and Theme.doneUnlocking is set. The x position is kept
 * within minX..maxX. lastDelta holds the drag offset already applied, so each frame adds only the
 * new part; it returns to zero once scrolling stops.
 */
using UnityEngine;

public class ScrollableMenu :
	MonoBehaviour {
	private float fadeY;

	private float minX;

	private float maxX;
	private Vector3 lastDelta;

	private void Update() {
		if (ScrollHandler.isScrolling && ThemeSelectionToggle.themeSelectionVisible && Theme.doneUnlocking) {
			var dX = ScrollHandler.mouseDelta.x - this.lastDelta.x;
			var dXDelta = new Vector3(dX, 0f, 0f);
			if ((this.transform.position.x + dXDelta.x >= this.minX)
			   && (this.transform.position.x + dXDelta.x <= this.maxX)) {
				this.transform.position = this.transform.position + dXDelta;
				this.lastDelta = ScrollHandler.mouseDelta;
			} else if (this.transform.position.x + dXDelta.x <= this.minX) {
				this.transform.position = new Vector3(this.minX, this.transform.position.y, this.transform.position.z);
			} else if (this.transform.position.x + dXDelta.x >= this.maxX) {
				this.transform.position = new Vector3(this.maxX, this.transform.position.y, this.transform.position.z);
			}
		} else if (!ScrollHandler.isScrolling) {
			this.lastDelta = Vector3.zero;
			if (!ScrollHandler.isElastic) {
				var x = (int) Mathf.Abs(this.transform.position.x / 2);
				print(x);
			}
		}
	}
}
