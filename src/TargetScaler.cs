/*
 * Sets up a target when it spawns. It widens toScale by an amount that shrinks as
 * GameManager.score rises, places toMove at a random or pinned height, and slides it in with a
 * DOTween ease. From score 5 it starts an endless up-and-down oscillation that gets faster at
 * higher scores. Each Eventz.OnScore event slides the target off to the right. fixedPos suppresses
 * every placement and movement tween, but not the widening.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class TargetScaler : MonoBehaviour
{
    /// <summary>
    /// Optional; when it is null, the widening step is skipped.
    /// </summary>
    public Transform toScale;
    /// <summary>
    /// Required: its localPosition is read even when fixedPos is set.
    /// </summary>
    public Transform toMove;

    /// <summary>
    /// top pins the height to 0.25 and bottom pins it to -2.75; top wins if both are set.
    /// </summary>
    public bool top;
    public bool bottom;
    /// <summary>
    /// left pins the target x to 0.5 and right pins it to 1.7, instead of a random value between
    /// them; left wins if both are set.
    /// </summary>
    public bool left;
    public bool right;
    /// <summary>
    /// large forces a width increase of 2 and small forces 0.5, overriding the score-based amount;
    /// large wins if both are set.
    /// </summary>
    public bool large;
    public bool small;

    public bool fixedPos;
    // Use this for initialization
    void Start()
    {
        // Widening only adds to localScale.x. In the first 5 sessions, scores 0 to 2 get fixed
        // amounts, so score 1 adds 1.5. Otherwise a score below 20 picks from four amounts, below
        // 40 from three, and below 60 from two. A score of 60 or more adds nothing.
        if (toScale != null)
        {
            if (large)
            {
                toScale.localScale = toScale.localScale + Vector3.right * 2f;
            }
            else if (small) toScale.localScale = toScale.localScale + Vector3.right * 0.5f;
            else
            if (GameManager.score == 0 && Score.dto.nGameSessions <= 5)
            {
                toScale.localScale = toScale.localScale + Vector3.right * 2f;
            }
            else if (GameManager.score == 1 && Score.dto.nGameSessions <= 5)
            {
                toScale.localScale = toScale.localScale + Vector3.right * 1.5f;
            }
            else if (GameManager.score == 2 && Score.dto.nGameSessions <= 5)
            {
                toScale.localScale = toScale.localScale + Vector3.right * 1f;
            }
            else if (GameManager.score < 20)
            {
                toScale.localScale = toScale.localScale + Vector3.right * Util.PickRandom(0.5f, 1, 1.5f ,2f);
            }
            else if (GameManager.score < 40)
            {
                toScale.localScale = toScale.localScale + Vector3.right * Util.PickRandom(0.5f, 1, 1.5f);
            }
            else if (GameManager.score < 60)
            {
                toScale.localScale = toScale.localScale + Vector3.right * Util.PickRandom(0.5f, 1f);
            }
        }
        // Picks a random height in the -2.75 to 0.25 band; top or bottom then overwrite it.
        if (!fixedPos)
            toMove.localPosition = new Vector3(toMove.localPosition.x, Random.Range(-2.75f, 0.25f), toMove.localPosition.z);
        if (top)
        {
            if (!fixedPos)
                toMove.localPosition = new Vector3(toMove.localPosition.x, 0.25f, toMove.localPosition.z);
        }
        else
        if (bottom)
        {
            if (!fixedPos)
                toMove.localPosition = new Vector3(toMove.localPosition.x, -2.75f, toMove.localPosition.z);
        }
        // The entry tween keeps the chosen height, sets z to 0, and eases x toward 0.5–1.7 over
        // 0.5 s, with the OutBack ease overshooting before settling.
        Vector3 to = new Vector3(Random.Range(0.5f, 1.7f), toMove.localPosition.y, 0);
        if (left) to = new Vector3(0.5f, toMove.localPosition.y, 0);
        else if (right) to = new Vector3(1.7f, toMove.localPosition.y, 0);
        if (!fixedPos)
            toMove.DOLocalMove(to, 0.5f).SetEase(Ease.OutBack);
        // Every score event triggers MoveOut; OnDestroy removes the handler so the event stops
        // calling this destroyed object.
        Eventz.OnScore.Observer += MoveOut;


        // Oscillation starts only at score 5. The duration of each leg shrinks as the score grows:
        // 5 s below 50, 3.75 s for 50–99, 2.5 s for 100–199 and 1.25 s from 200 up.
        if (GameManager.score >= 5)
        {
            if (GameManager.score < 50)
                StartCoroutine(Move(0.6f, 5, true));
            else if (GameManager.score >= 200)
                StartCoroutine(Move(0.6f, 1.25f, true));
            else if (GameManager.score >= 100)
                StartCoroutine(Move(0.6f, 2.5f, true));
            else if (GameManager.score >= 50)
                StartCoroutine(Move(0.6f, 3.75f, true));
        }

        // Plays the incoming sound once per spawn.
        AudioClips.PlayCupIncomingClip();
    }

    void OnDestroy()
    {
        Eventz.OnScore.Observer -= MoveOut;
    }

    void MoveOut()
    {
        // The delay is 0.75 s whatever Bonus.HIT holds.
        StartCoroutine(_MoveOut(Bonus.HIT?0.75f:0.75f));
    }

    /// <summary>
    /// Waits, then slides toMove 6 units right over 0.5 s; the InBack ease pulls it back before it
    /// leaves.
    /// </summary>
    IEnumerator _MoveOut(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (!fixedPos)
            toMove.DOLocalMove(toMove.localPosition + Vector3.right * 6, 0.5f).SetEase(Ease.InBack);
    }

    /// <summary>
    /// Oscillates toMove between y = 0.25 and 3 units below that. On the initial pass it first
    /// rises to 0.25, with the rise time scaled to the distance: from y = -1.25 with duration 5, it
    /// rises 1.5 units over 1.5 * 5 / 2 = 3.75 s. Each leg waits for its own tween's duration, so
    /// the legs run in sequence. Blendable moves add to any tween already running on toMove, such
    /// as the MoveOut slide.
    /// </summary>
    IEnumerator Move(float delay, float duration, bool initial = true)
    {
        yield return new WaitForSeconds(delay);
        if (initial)
        {
            float initialDuration = (0.25f - toMove.localPosition.y) * duration / 2f;
            if (!fixedPos)
                toMove.DOBlendableLocalMoveBy(Vector3.up * (0.25f - toMove.localPosition.y), initialDuration).SetEase(Ease.Linear);
            yield return new WaitForSeconds(initialDuration);
        }
        if (!fixedPos)
            toMove.DOBlendableLocalMoveBy(Vector3.down * 3, duration).SetEase(Ease.Linear);
        yield return new WaitForSeconds(duration);
        if (!fixedPos)
            toMove.DOBlendableLocalMoveBy(Vector3.up * 3, duration).SetEase(Ease.Linear);
        yield return new WaitForSeconds(duration);
        // Repeats with no delay and no rise leg by starting a new coroutine, which lets this one
        // finish; the cycle keeps going while the object lives.
        StartCoroutine(Move(0, duration, false));
    }
}
