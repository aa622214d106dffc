/*
 * Manages a three-slot queue of balls shown at b1Pos, b2Pos and b3Pos, and loads the front one
 * into play. Reload starts _Reload, which tweens b1 into place and then runs SwapBalls to hand it
 * to bulletParent and move the remaining balls forward. NewBalls, NewBall and ReinsertBall create
 * balls in the slots. Every method picks slots from LevelManager.balls, so that count and the b1,
 * b2 and b3 references must stay in step. The OnShot event drives a recoil tween and a puff at the
 * current ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Ammo : MonoBehaviour
{
    public GameObject bulletPrefab, spawnSplashPrefab, shotPuffPrefab, bonusBallSpawnPuffPrefab;
    public Transform s1, e1, s2, e2, b1Pos, b2Pos, b3Pos;

    /// <summary>
    /// Slot references from front to back: b1 is the next ball to load, and a null entry marks an
    /// empty slot.
    /// </summary>
    public GameObject b1, b2, b3;
    /// <summary>
    /// Ball last loaded by _Reload. ScaleBullet spawns its shot puff at this ball, so it has to be
    /// set before the first shot.
    /// </summary>
    public GameObject currentBall;

    /// <summary>
    /// While true, _Reload waits 0.5 s first, the same delay _NewBalls waits before creating balls.
    /// _NewBalls sets it true on entry and false once all three balls are placed.
    /// </summary>
    bool initialLoading = true;

    void Start()
    {
        Eventz.OnShot.Observer += ScaleBullet;
    }

    void OnDestroy()
    {
        // Removes the handler added in Start, so the event no longer calls into this object.
        Eventz.OnShot.Observer -= ScaleBullet;

        if (b1)
            Destroy(b1);

        if (b2)
            Destroy(b2);

        if (b3)
            Destroy(b3);
    }

    void ScaleBullet()
    {
        // Recoil: moves by (-0.042, -0.1) in 0.01 s, then by (+0.042, +0.1) over 0.3 s, so the net
        // offset is zero and the object ends where it started. Blendable moves add to any other
        // position tween running at the time.
        DOTween.Sequence().Append(transform.DOBlendableMoveBy(new Vector3(-0.042f, -0.1f, 0), 0.01f).SetEase(Ease.Linear)).
            Append(transform.DOBlendableMoveBy(new Vector3(0.042f, 0.1f, 0), 0.3f).SetEase(Ease.OutSine));

        Instantiate(shotPuffPrefab, currentBall.transform.position, Quaternion.identity);
     }


    public void Reload(Transform bulletParent)
    {
        // With no balls left, nothing is loaded and no coroutine starts.
        if (LevelManager.balls <= 0)
            return;

        StartCoroutine(_Reload(bulletParent));
    }


    IEnumerator _Reload(Transform bulletParent)
    {
        if (initialLoading)
            yield return new WaitForSeconds(0.5f);

        // Kept in a local so the closures below keep acting on the loaded ball after SwapBalls
        // reassigns b1.
        GameObject toScale = b1;
        currentBall = b1;

        toScale.GetComponentInChildren<Bullet>().thickTrail.SetActive(true);


        // Uses the prefab's position as a local target. On arrival SwapBalls starts and, alongside
        // it, the ball grows by 0.4. After that, physics takes over the ball, its thick trail is
        // hidden and OnReloaded fires.
        toScale.transform.DOLocalMove(bulletPrefab.transform.position, 0.3f).SetEase(Ease.InSine).OnComplete(() =>
         {

             StartCoroutine(SwapBalls(bulletParent));

             toScale.transform.DOBlendableScaleBy(new Vector3(0.4f, 0.4f, 0), 0.3f).SetEase(Ease.OutSine).OnComplete(() =>
             { 
                 toScale.GetComponentInChildren<Rigidbody2D>().isKinematic = false;

                 toScale.GetComponentInChildren<Bullet>().thickTrail.SetActive(false);

                 Eventz.OnReloaded.Emit();
             });


         });


        AudioClips.PlayReloadClip();
        yield return new WaitForSeconds(0.15f);
        // Runs 0.15 s in, while the 0.3 s move is still going, and shrinks the ball by 0.4 in 0.05
        // s. The +0.4 grow after the move brings the scale back to where it began.
        toScale.transform.DOBlendableScaleBy(new Vector3(-0.4f, -0.4f, 0), 0.05f).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Hands the front ball to bulletParent and shifts the queue by one according to
    /// LevelManager.balls. With 3, b2 and b3 move into the first two slots; with 2, b2 moves into
    /// the first; with 1, all slots are cleared. Each moved ball gets the same shrink-then-grow
    /// pulse as in _Reload.
    /// </summary>
    IEnumerator SwapBalls(Transform bulletParent)
    {
        b1.transform.parent = bulletParent;
        b1.transform.localPosition = bulletPrefab.transform.localPosition;
        // Set after reparenting, so the ball sits at the prefab's offset relative to bulletParent.
        b1.GetComponentInChildren<Bullet>().inLever = true;


        if (LevelManager.balls == 3)
        {
            b1 = b2;
            b2 = b3;
            b3 = null;

            GameObject toScale = b1;

            toScale.GetComponentInChildren<Bullet>().thickTrail.SetActive(true);

            // World-space move to the slot, unlike the local move used when loading.
            toScale.transform.DOMove(b1Pos.position, 0.3f).SetEase(Ease.InSine).OnComplete(() =>
            {

                toScale.transform.DOBlendableScaleBy(new Vector3(0.4f, 0.4f, 0), 0.3f).SetEase(Ease.OutSine).OnComplete(() =>
                {

                    toScale.GetComponentInChildren<Bullet>().thickTrail.SetActive(false);
                });

            });
            yield return new WaitForSeconds(0.15f);
            toScale.transform.DOBlendableScaleBy(new Vector3(-0.4f, -0.4f, 0), 0.05f).SetEase(Ease.Linear);


            // Read after the shift above, so this is the former b3 moving into the second slot.
            GameObject toScale2 = b2;

            toScale2.GetComponentInChildren<Bullet>().thickTrail.SetActive(true);

            toScale2.transform.DOMove(b2Pos.position, 0.3f).SetEase(Ease.InSine).OnComplete(() =>
            {

                toScale2.transform.DOBlendableScaleBy(new Vector3(0.4f, 0.4f, 0), 0.3f).SetEase(Ease.OutSine).OnComplete(() =>
                {

                    toScale2.GetComponentInChildren<Bullet>().thickTrail.SetActive(false);
                });
            });
            yield return new WaitForSeconds(0.15f);
            toScale2.transform.DOBlendableScaleBy(new Vector3(-0.4f, -0.4f, 0), 0.05f).SetEase(Ease.Linear);
            yield break;
        }

        if (LevelManager.balls == 2)
        {
            b1 = b2;
            b2 = null;
            b3 = null;

            GameObject toScale = b1;

            toScale.GetComponentInChildren<Bullet>().thickTrail.SetActive(true);

            toScale.transform.DOMove(b1Pos.position, 0.3f).SetEase(Ease.InSine).OnComplete(() =>
            {

                toScale.transform.DOBlendableScaleBy(new Vector3(0.4f, 0.4f, 0), 0.3f).SetEase(Ease.OutSine).OnComplete(() =>
                {

                    toScale.GetComponentInChildren<Bullet>().thickTrail.SetActive(false);
                });
            });
            toScale = b1;
            yield return new WaitForSeconds(0.15f);
            toScale.transform.DOBlendableScaleBy(new Vector3(-0.4f, -0.4f, 0), 0.05f).SetEase(Ease.Linear);

            yield break;
        }

        // Any other count leaves the slot references unchanged.
        if(LevelManager.balls == 1)
        {
            b1 = null;
            b2 = null;
            b3 = null;

            yield break;
        }
    }


    /// <summary>
    /// Creates a kinematic ball, parented here, in the slot matching LevelManager.balls (3 → b3, 2
    /// → b2, 1 → b1). When ADD_BONUS_BALL is set and the count is 2 or 1, it also raises the count
    /// and fills the next slot back, with a bonus puff instead of a splash.
    /// </summary>
    public void ReinsertBall()
    {

        // The blocks are tested in the order 3, 2, 1. With a count of 2 and the bonus flag set, b2
        // is made, the count becomes 3 and b3 is made. The 3 block has already been passed, so
        // nothing is spawned twice.
        if (LevelManager.balls == 3)
        {
            b3 = Instantiate(bulletPrefab, b3Pos.position, Quaternion.identity);
            b3.transform.parent = transform;
            Instantiate(spawnSplashPrefab, b3Pos.position, Quaternion.identity);
            b3.GetComponentInChildren<Rigidbody2D>().isKinematic = true;
        }

        if (LevelManager.balls == 2)
        {
            b2 = Instantiate(bulletPrefab, b2Pos.position, Quaternion.identity);
            b2.transform.parent = transform;
            Instantiate(spawnSplashPrefab, b2Pos.position, Quaternion.identity);
            b2.GetComponentInChildren<Rigidbody2D>().isKinematic = true;

            if (LevelManager.ADD_BONUS_BALL)
            {
                LevelManager.ADD_BONUS_BALL = false;

                LevelManager.balls++;

                Instantiate(bonusBallSpawnPuffPrefab, b3Pos.position, Quaternion.identity);

                b3 = Instantiate(bulletPrefab, b3Pos.position, Quaternion.identity);
                b3.transform.parent = transform;
                b3.GetComponentInChildren<Rigidbody2D>().isKinematic = true;
            }
        }

        if (LevelManager.balls == 1)
        {
            b1 = Instantiate(bulletPrefab, b1Pos.position, Quaternion.identity);
            b1.transform.parent = transform;
            Instantiate(spawnSplashPrefab, b1Pos.position, Quaternion.identity);
            b1.GetComponentInChildren<Rigidbody2D>().isKinematic = true;

            if (LevelManager.ADD_BONUS_BALL)
            {
                LevelManager.ADD_BONUS_BALL = false;

                LevelManager.balls++;

                Instantiate(bonusBallSpawnPuffPrefab, b2Pos.position, Quaternion.identity);

                b2 = Instantiate(bulletPrefab, b2Pos.position, Quaternion.identity);
                b2.transform.parent = transform;
                b2.GetComponentInChildren<Rigidbody2D>().isKinematic = true;
            }
        }


        // Cleared whatever the count, so a pending bonus is dropped when the count is not 1 or 2.
        LevelManager.ADD_BONUS_BALL = false;
    }


    public void NewBalls()
    {
        StartCoroutine(_NewBalls());
    }


    /// <summary>
    /// Fills the slots from back to front, 0.1 s apart, passing 1, 1.3 and 1.6 to PlayNewBallsClip
    /// in turn. It leaves LevelManager.balls unchanged.
    /// </summary>
    IEnumerator _NewBalls()
    {
        initialLoading = true;
        yield return new WaitForSeconds(0.5f);

        b3 = Instantiate(bulletPrefab, b3Pos.position, Quaternion.identity);
        b3.transform.parent = transform;
        b3.GetComponentInChildren<Rigidbody2D>().isKinematic = true;
        Instantiate(spawnSplashPrefab, b3Pos.position, Quaternion.identity);

        AudioClips.PlayNewBallsClip(1f);
        yield return new WaitForSeconds(0.1f);

        b2 = Instantiate(bulletPrefab, b2Pos.position, Quaternion.identity);
        b2.transform.parent = transform;
        b2.GetComponentInChildren<Rigidbody2D>().isKinematic = true;
        Instantiate(spawnSplashPrefab, b2Pos.position, Quaternion.identity);

        AudioClips.PlayNewBallsClip(1.3f);
        yield return new WaitForSeconds(0.1f);

        b1 = Instantiate(bulletPrefab, b1Pos.position, Quaternion.identity);
        b1.transform.parent = transform;
        b1.GetComponentInChildren<Rigidbody2D>().isKinematic = true;
        Instantiate(spawnSplashPrefab, b1Pos.position, Quaternion.identity);

        AudioClips.PlayNewBallsClip(1.6f);

        // Cleared only once b1 exists, so later reloads skip the 0.5 s wait.
        initialLoading = false;


    }

    public void NewBall()
    {
        StartCoroutine(_NewBall());
    }

    /// <summary>
    /// After 0.5 s, adds one ball behind the existing ones: the third slot when the count is 2, the
    /// second when it is 1. The count is raised afterwards in every case.
    /// </summary>
    IEnumerator _NewBall()
    {
        yield return new WaitForSeconds(0.5f);

        if (LevelManager.balls == 2)
        {
            b3 = Instantiate(bulletPrefab, b3Pos.position, Quaternion.identity);
            b3.transform.parent = transform;
            b3.GetComponentInChildren<Rigidbody2D>().isKinematic = true;
            Instantiate(spawnSplashPrefab, b3Pos.position, Quaternion.identity);


        }
        else if (LevelManager.balls == 1)
        {
            b2 = Instantiate(bulletPrefab, b2Pos.position, Quaternion.identity);
            b2.transform.parent = transform;
            b2.GetComponentInChildren<Rigidbody2D>().isKinematic = true;
            Instantiate(spawnSplashPrefab, b2Pos.position, Quaternion.identity);

        }


        LevelManager.balls++;

        AudioClips.PlayNewBallsClip(1.6f);
    }


    /// <summary>
    /// Returns the slot a bonus ball would take in ReinsertBall: b3Pos at 2 balls, b2Pos at 1,
    /// otherwise b1Pos.
    /// </summary>
    public Vector3 GetBonusBallSpawnPos()
    {
        if (LevelManager.balls == 2)
            return b3Pos.position;
        if (LevelManager.balls == 1)
            return b2Pos.position;

        return b1Pos.position;
    }
}
