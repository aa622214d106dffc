using UnityEngine;

public class MainMenuBulletSpawner : MonoBehaviour {
	public GameObject bullet;

	float nextBulletTS;

	// Use this for initialization
	void Start () {
		nextBulletTS = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		if (nextBulletTS <= Time.realtimeSinceStartup) {
			if (!GameManager.gameStarted) {
				var go = Instantiate (bullet, bullet.transform.position, Quaternion.identity);
				go.transform.parent = transform;
			}
			nextBulletTS = Time.realtimeSinceStartup + 4;
		}
	}
}
