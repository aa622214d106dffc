/*
 * Draws a rope-like trail behind toFollow. This object is dragged along at a fixed distance from
 * toFollow, each drag step records a point, and the stored points are fed to a LineRenderer every
 * frame. The list holds at most parts + 1 points, oldest first. Each older point is pulled to
 * within distanceBetweenParts of its newer neighbour, so the line never stretches.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trail : MonoBehaviour
{
    public Transform toFollow;
    public LineRenderer line;
    public float distance;
    public int parts;
    public float distanceBetweenParts;

    public string sortingLayer;
    public int sortingOrder;
    List<Vector3> points;
    // Use this for initialization
    void Start()
    {
        points = new List<Vector3>();
        // This is only the initial size; Update resets numPositions to the actual point count
        // every frame.
        line.numPositions = parts + 1;
        line.sortingLayerName = sortingLayer;
        line.sortingOrder = sortingOrder;
    }



    // Update is called once per frame
    void Update()
    {
        transform.position = Util.V3Z(transform.position, toFollow.position.z);
        Vector3 direction = toFollow.position - transform.position;
        float dist = Vector3.Distance(toFollow.position, transform.position);

        if (dist >= distance)
        {
            // Drags this object to exactly distance from the target along the line between them:
            // with the target 3 units away and distance 1, it moves 2 units closer.
            transform.position = toFollow.position - direction.normalized * distance;
            if (points.Count == parts + 1)
                points.RemoveAt(0);
            Vector3 toAdd = transform.position;
            toAdd.z = toFollow.position.z;
            points.Add(toAdd);
        }
        // Walks from newest to oldest, so one correction spreads down the whole chain in a single
        // pass.
        for (int i = points.Count - 1; i > 0; i--)
        {

            float currentDistance = Vector3.Distance(points[i], points[i - 1]);
            if (currentDistance > distanceBetweenParts)
            {
                Vector3 direction2 = (points[i - 1] - points[i]).normalized;
                points[i - 1] = points[i] + direction2 * (distanceBetweenParts);

            }
        }
        line.numPositions = points.Count;
        for (int i = 0; i < points.Count; i++)
        {

            line.SetPosition(i, points[i]);
        }

    }
}
