/*
 * Gives scripts one shared MissionManager, found in the scene on first access and reused
 * afterwards, holding the current mission and the truck.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    static MissionManager _instance;
    public static MissionManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MissionManager>();
            }
            return _instance;
        }
    }

    public Mission CurrentMission;
    public GameObject Truck;
}
