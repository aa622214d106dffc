/*
 * Applies the sorting layer and order set in the inspector to a TrailRenderer at start, so the
 * trail draws in that layer.
 */
using UnityEngine;

public class TrailRendererExtension : MonoBehaviour
{
    public TrailRenderer trail;
    public string sortingLayer;
    public int sortingOrder;

    void Start()
    {
        trail.sortingLayerName = sortingLayer;
        trail.sortingOrder = sortingOrder;
    }
}
