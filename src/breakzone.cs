using UnityEngine;

/// <summary>
/// Trigger zone that sets a car's inBrakeZone flag while its collider is inside and clears it on
/// exit.
/// </summary>
public class breakzone : MonoBehaviour
{
    void OnTriggerEnter(Collider coll)
    {
        if (coll.GetComponent<Car>())
        {
            coll.GetComponent<Car>().inBrakeZone = true;
        }
    }
    void OnTriggerExit(Collider coll)
    {
        if (coll.GetComponent<Car>())
        {
            coll.GetComponent<Car>().inBrakeZone = false;
        }
    }
}
