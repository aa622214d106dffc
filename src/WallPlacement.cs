/*
 * One second after start, places the top, right and left walls just outside the main camera's
 * view. Each wall sits 0.2 units beyond the top centre, right middle or left middle edge, at the
 * near clip plane distance.
 */
using UnityEngine;
using System.Collections;

public class WallPlacement : MonoBehaviour
{

    public Transform left;
    public Transform right;
    public Transform top;

    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        top.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1, Camera.main.nearClipPlane)) + Vector3.up * 0.2f;
        right.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 0.5f, Camera.main.nearClipPlane)) + Vector3.right * 0.2f;
        left.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 0.5f, Camera.main.nearClipPlane)) + Vector3.left * 0.2f;
    }
}
