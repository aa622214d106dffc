/*
 * Zeroes the z rotation every frame, keeping x and y.
 */
using UnityEngine;

public class FixedRotation : MonoBehaviour {
    void Update() {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
    }
}
