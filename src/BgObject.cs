/*
 * Gives each background object a sprite from a shuffled list shared by all instances, then sets it
 * spinning endlessly from a random starting angle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class BgObject : MonoBehaviour
{
    public SpriteRenderer rndr;
    public List<Sprite> sprites;

    private static List<Sprite> sprts;
    static int index = 0;


    void Start()
    {
        if (index == 0)
        {
            sprts = Util.Shuffle(sprites);
        }

        // index is static, so successive instances take successive shuffled sprites. Wrapping to 0
        // makes the next Start reshuffle the list.
        index++;
        if (index >= sprites.Count)
            index = 0;

        rndr.sprite = sprts[index];




        // This value is the duration of one full turn, so larger values spin slower.
        var speed = UnityEngine.Random.Range(35.0f, 60.0f);
        transform.localEulerAngles = Vector3.forward * UnityEngine.Random.Range(0.0f, 360.0f);
        transform.DORotate(transform.localEulerAngles + Vector3.forward * Util.Coin() * 360.0f, speed, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
    }
}
