using UnityEngine;

public class FixedRotation : MonoBehaviour {
    void Update() {
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, 0, transform.rotation.w);
    }
}
