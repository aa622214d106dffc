/*
 * Moves tutorial text off screen. Every score event slides it 8 units right of its starting
 * position. Every game preparation after the first snaps it straight to that spot. counter is
 * static, so it counts Init calls across all instances.
 */
using UnityEngine;
using DG.Tweening;

public class TutorialText : MonoBehaviour
{
    static int counter = 0;
    Vector3 basePos;

	void Start ()
    {
        basePos = transform.localPosition;
        Eventz.OnScore.Observer += MoveOut;
        Eventz.OnPrepareGame.Observer += Init;
    }

    void OnDestroy()
    {
        Eventz.OnScore.Observer -= MoveOut;
        Eventz.OnPrepareGame.Observer -= Init;
    }

    void Init()
    {
        if (counter > 0)
            transform.localPosition = basePos + Vector3.right * 8f;
        counter++;
    }
    void MoveOut()
    {
        transform.DOLocalMove(basePos + Vector3.right * 8f, 0.5f).SetEase(Ease.InBack);
    }
}
