/*
 * Keeps civilian cars populated around the viewer: 12 are spawned at start, each at a random
 * waypoint that lies at a moderate horizontal distance from the view point and not straight ahead
 * of it. Attempts that cannot find such a waypoint are counted as lost and retried from Update,
 * one per second.
 */
using UnityEngine;

public class Traffic : MonoBehaviour
{
    /// <summary>
    /// Uses the current camera when there is one, otherwise the truck in driving missions or the
    /// crane spawn point in other missions.
    /// </summary>
    public Transform CamTrans
    {
        get
        {
            if (Camera.current != null)
            {
                return Camera.current.transform;
            }
            else
            {
                if (MissionManager.Instance.CurrentMission.missionType == Mission.MissionType.driving)
                {
                    return MissionManager.Instance.Truck.transform;
                }
                else
                {
                    return MissionManager.Instance.CurrentMission.constructionMission.CraneSpawnPoint;
                }
            }
        }
    }

    static Traffic _instance;
    public static Traffic instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Traffic>();
            }
            return _instance;
        }
    }
    GameObject NPC;
    public GameObject[] CriminalPrefab;
    public WP[] wp;
    /// <summary>
    /// Loop flag for SpawnRandomNPC; infinityBreaker counts its attempts.
    /// </summary>
    bool doesNotSpawnedYet;
    int infinityBreaker;
    int lostCars;
    float Timer;
    // Use this for initialization
    void Start()
    {

        wp = FindObjectsOfType<WP>();
        for (int i = 0; i < 12; i++)
        {
            SpawnRandomNPC();

        }

    }

    void Update()
    {

        // Respawns at most one lost car per second until the count reaches zero.
        if (lostCars > 0)
        {
            if (Timer < Time.time)
            {
                SpawnRandomNPC();
                lostCars--;
                Timer = Time.time + 1;
            }
        }
    }

    public void SpawnRandomNPC()
    {
        doesNotSpawnedYet = true;
        infinityBreaker = 0;
        while (doesNotSpawnedYet)
        {
            int randomWP = Random.Range(0, wp.Length);
            infinityBreaker++;

            // Squared horizontal distance must lie between 4000 and 50000, roughly 63 to 224
            // units, so cars appear neither too close nor too far.
            if ((new Vector2(CamTrans.position.x - wp[randomWP].transform.position.x, CamTrans.position.z - wp[randomWP].transform.position.z)).sqrMagnitude < 50000)
            {

                if ((new Vector2(CamTrans.position.x - wp[randomWP].transform.position.x, CamTrans.position.z - wp[randomWP].transform.position.z)).sqrMagnitude > 4000)
                {

                    // A dot product under 0.7 rejects waypoints within about 45 degrees of the
                    // viewing direction, so cars do not pop into view ahead.
                    if (Vector3.Dot((wp[randomWP].transform.position - CamTrans.position).normalized, CamTrans.forward) < 0.7f)
                    {

                        NPC = Instantiate(CriminalPrefab[Random.Range(0, CriminalPrefab.Length)], wp[randomWP].transform.position, Quaternion.identity);

                        NPC.GetComponent<Car>().current_wp = wp[randomWP].transform;
                        NPC.GetComponent<Car>().botType = Car.BotType.Civil;
                        NPC.name = "CarBotCivil";
                        NPC.tag = "CanDamage";
                        // The prefab is turned into a plain civilian car: its tube is hidden and
                        // its criminal data removed.
                        NPC.GetComponent<CriminalStats>().MyTube.SetActive(false);
                        Destroy(NPC.GetComponent<CriminalStats>());
                        doesNotSpawnedYet = false;
                    }
                }
            }

            // After more than 100 tries the attempt is dropped and counted in lostCars for Update
            // to retry.
            if (infinityBreaker > 100)
            {
                Debug.Log("<color=magenta>Can't spawn car</color>");
                lostCars++;
                doesNotSpawnedYet = false;

            }
        }

    }


}
