/*
 * Each LateUpdate, points this object along a fixed world-space direction, GlobalAxis.
 */
using UnityEngine;

public class LookAtterAxisGlobal : MonoBehaviour
{
    public Vector3 GlobalAxis;
    Transform tr;

    void Start()
    {
        tr = transform;
    }

    void LateUpdate()
    {
        // Looking at position plus the axis keeps the facing fixed in world space however the
        // object moves.
        transform.LookAt(tr.position + GlobalAxis);
    }
}
