/*
 * Keeps the camera aimed at a target object plus an offset each frame and zooms its field of view
 * in or out in 10-degree steps. ZoomIn stops at 10 degrees and ZoomOut at 80, each checked before
 * stepping.
 */
using UnityEngine;

public class LookAtHook : MonoBehaviour {

    public GameObject target;
    public Vector3 offset;
    float MaxField = 80;
    float MinField = 10;
    Camera cam;
    // Use this for initialization
    void Start()
    {
        cam = GetComponent<Camera>();
    }

    public void ZoomIn()
    {
        // The bound is checked before stepping: from 60, repeated calls give 50, 40, 30, 20, 10
        // and then stop.
        if (cam.fieldOfView > MinField)
            cam.fieldOfView = cam.fieldOfView - 10;
    }
    public void ZoomOut()
    {
        if (cam.fieldOfView < MaxField)
            cam.fieldOfView = cam.fieldOfView + 10;
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target.transform.position + offset);
    }
}
