/*
 * Returns this object to the nearest waypoint whenever it falls below a fixed water level,
 * checking its height each frame against waypoints cached once at start.
 */
using UnityEngine;

public class RespawnFromUnderwater : MonoBehaviour {
    private Transform[] wps;
    private float WaterHeight = 43.5f; //43.493 is water height

    void Start () {
        WP[] allWPs = FindObjectsOfType<WP>();
        wps = new Transform[allWPs.Length];

        for (int i = 0; i < allWPs.Length; i++)
        {
            wps[i] = allWPs[i].transform;
        }
    }

    void Update () {
        if (transform.position.y < WaterHeight)
        {
            RespawnAtNearestWP();
        }
    }

    void RespawnAtNearestWP()
    {
        int closestWPIndex = 0;
        // Large starting distance, so the first waypoint checked always becomes the current best;
        // with every waypoint farther than it, index 0 is used.
        float closestDistance = 10000000f;

        for (int i = 0; i < wps.Length; i++)
        {
            // Squared distance is enough to compare which waypoint is nearer and skips a square
            // root per waypoint.
            float distance = (transform.position - wps[i].position).sqrMagnitude;
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closestWPIndex = i;
            }
        }

        // Lifting the object 5 units above the waypoint keeps it from landing inside the ground.
        transform.position = wps[closestWPIndex].position + Vector3.up * 5f;
    }
}
