/*
 * Cycles a sprite and its trail through uberColors, moving to the next colour every speed seconds
 * of real time and wrapping back to the first. Because it uses real time, the cycle continues
 * while Time.timeScale is zero. An empty uberColors list throws at Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class UberBonusSprite : MonoBehaviour
{
    public SpriteRenderer rndr;
    public TrailRenderer trail;
    public float speed;
    public List<Color> uberColors;
    int index;
    float nextColorChangeTime;

	// Use this for initialization
	void Start ()
    {
        index = 0;
        rndr.color = uberColors[index];
        trail.startColor = uberColors[index];
        trail.endColor = uberColors[index];
        nextColorChangeTime = Time.realtimeSinceStartup + speed;
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if (nextColorChangeTime < Time.realtimeSinceStartup)
        {
            nextColorChangeTime = Time.realtimeSinceStartup + speed;
            index++;
            if (index >= uberColors.Count) index = 0;
            rndr.color = uberColors[index];
            trail.startColor = rndr.color;
            trail.endColor = rndr.color;
        }
	}
}
