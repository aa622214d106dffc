/*
 * Drives three trail renderers that follow a moving body. The main point is held a fixed distance
 * behind the followed transform, and two side points sit slightly closer, one to each side. All
 * trails are cleared while the body is slow.
 */
using UnityEngine;

public class BallTrail : MonoBehaviour
{
    public Transform toFollow, upper, lower;
    public TrailRenderer trail, upperTrail, lowerTrail;
    public string sortingLayer;
    public int sortingOrder;
    public float distance;
    public float offset;
    public bool mainMenuTrail;

    void Start()
    {
        trail.sortingLayerName = sortingLayer;
        trail.sortingOrder = sortingOrder;
        trail.Clear();

        upperTrail.Clear();
        lowerTrail.Clear();

        upper.GetComponent<TrailRenderer>().sortingLayerName = sortingLayer;
        upper.GetComponent<TrailRenderer>().sortingOrder = sortingOrder;

        lower.GetComponent<TrailRenderer>().sortingLayerName = sortingLayer;
        lower.GetComponent<TrailRenderer>().sortingOrder = sortingOrder;


    }

    void LateUpdate()
    {
        float velocity = toFollow.GetComponent<Rigidbody2D>().velocity.magnitude;

        // At speed 1 or below, the trails are cleared every frame, so a ball at rest leaves no
        // trail.
        if (velocity > 1.0f)
        {
            float dist = Vector3.Distance(toFollow.position, transform.position);
            if (dist >= distance)
            {
                Vector3 forward = (toFollow.position - transform.position).normalized;


                var forward2 = Util.V3(forward);
                var up = Vector3.zero;
                // OrthoNormalize makes forward2 a unit vector perpendicular to forward, which
                // gives the sideways axis for the side points.
                Vector3.OrthoNormalize(ref forward, ref forward2, ref up);



                transform.position = toFollow.position - forward * distance;
                // Example: with distance 1 and offset 0.2, the side points sit 0.9 behind the
                // target and 0.2 to either side.
                upper.position = (toFollow.position - forward * distance * 0.9f) + forward2 * offset;
                lower.position = (toFollow.position - forward * distance * 0.9f) + (forward2 * -offset);
            }
        }
        else
        {
            trail.Clear();
            upperTrail.Clear();
            lowerTrail.Clear();
        }

    }


}
