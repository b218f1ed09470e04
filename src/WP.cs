using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Node of a waypoint graph; in the editor it draws a green line to each linked next waypoint.
/// </summary>
public class WP : MonoBehaviour
{
    public List<Transform> next_wps;						
    public Transform[] prev_wps;							

    void OnDrawGizmos()
    {
        foreach (Transform wayp in next_wps)
        {
            // Skips unassigned slots in the list.
            if (wayp != null)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawLine(transform.position, wayp.position);
            }
        }
    }
}
