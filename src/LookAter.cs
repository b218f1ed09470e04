/*
 * Turns this object each LateUpdate to face the Target transform.
 */
using UnityEngine;

public class LookAter : MonoBehaviour
{
    public Transform Target;

    Transform tr;

    void Start()
    {
        tr = transform;
    }

    void LateUpdate()
    {
        tr.LookAt(Target);
    }
}
