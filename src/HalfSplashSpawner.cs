/*
 * Sets the shared static flag on the first trigger after any instance's Start.
 */
using UnityEngine;

public class HalfSplashSpawner : MonoBehaviour
{
	public GameObject splashPrefab;
	static bool hit;

	// Use this for initialization
	void Start ()
	{
		hit = false;
	}
	
	void OnTriggerEnter2D (Collider2D coll)
	{
		if (!hit) {
			hit = true;
		}
	}
}
