using UnityEngine;

public class StarWarsIntro : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Rises 1.5 units per second along its own up axis, whatever the frame rate.
        transform.position += transform.up * Time.deltaTime * 1.5f;
	}
}
