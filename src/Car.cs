/*
 * Drives one AI traffic car with a NavMeshAgent over a graph of WP waypoints, each of which lists
 * the waypoints that can follow it in next_wps. Start picks a waypoint, sets agent tuning by bot
 * type and destroys the car if its agent has no area mask. Update runs the real work about three
 * times a second. Each run first replaces the car with a new random NPC if it is far from the
 * camera, then picks a random next waypoint once the agent is close enough and sets speed. Trigger
 * hits lower health, and car-to-car hits also cut the agent's velocity.
 */
using System;
using UnityEngine;

public class Car : MonoBehaviour
{
    public enum BotType
    {
        Civil,
        Criminal,
        Police,
    }
    
    public Transform current_wp;
    public bool inBrakeZone = false;
    Transform tr;
    public BotType botType;
    public NavMeshAgent agent;
    public int i = 0;
    public float speedRotation = 80f;
    public GameObject car;
    public Vector3 target;
    public Vector3 target2;
    public int health;
    float distance;
    Vector3 direction;

    public bool cop = false;
    public AudioSource migalka_sound;
    public GameObject migalka_red;
    public GameObject migalka_blue;
    private int migalka_t;
    bool oneshot = false;

    public GameObject prefab;
    public bool spawncop = false;

    public float tt;

    void Start()
    {
        if (current_wp == null)
        {
            // With no waypoint assigned in the scene, an arbitrary WP found in the scene becomes
            // the start point.
            current_wp = FindObjectOfType<WP>().transform;
        }
        agent = GetComponent<NavMeshAgent>();

        agent.enabled = false;
        agent.enabled = true;

        agent.updateRotation = true;
        tr = transform;
        // A mask of 0 means the agent may walk on no NavMesh area, so the car is removed at once.
        if (agent.areaMask == 0)
        {
            Destroy(gameObject);
        }
        // RemainingDistanceLimits is filled by its field initializer before Start runs, so the
        // index picks 4 for Civil, 8 for Criminal and 6 for Police.
        if (botType == BotType.Civil)
        {
            RemainingDistanceLimit = RemainingDistanceLimits[0];
            agent.acceleration = 40f;
        }
        else if (botType == BotType.Criminal)
        {
            RemainingDistanceLimit = RemainingDistanceLimits[1];
            agent.acceleration = 80f;
            agent.angularSpeed = 200f;
            agent.speed = 20f;
        }
        else if (botType == BotType.Police)
        {
            RemainingDistanceLimit = RemainingDistanceLimits[2];
            agent.acceleration = 100f;
            agent.angularSpeed = 180f;
            agent.speed = 14f;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "collider")
        {
            health = health - 3;
        }
        // A car hit costs 60 health against 3 for a "collider" hit. The agent's velocity then
        // loses the other car's Rigidbody velocity, which needs that Rigidbody to exist.
        if (other.tag == "car")
        {
            // Автомобиль врезался в автомобиль.
            health = health - 60;
            agent.velocity -= other.transform.GetComponent<Rigidbody>().velocity;
        }
    }

    public float meleeRange = 3f;
    public float rotationSpeed = 10f;
    public float speedMove = 0.1f;

    /// <summary>
    /// Scans every object tagged "WP" and keeps the nearest one closer than 9990 units. If none
    /// qualifies, current_wp stays as it was, and the agent is sent there either way.
    /// </summary>
    void CloserWP()
    {
        GameObject[] wps;
        wps = GameObject.FindGameObjectsWithTag("WP");
        float MinDist = 9990;
        for (int i = 0; i < wps.Length; i++)
        {
            if (Vector3.Distance(wps[i].transform.position, this.gameObject.transform.position) < MinDist)
            {
                MinDist = Vector3.Distance(wps[i].transform.position, this.gameObject.transform.position);
                current_wp = wps[i].transform;
            }
        }
        agent.SetDestination(current_wp.position);
    }

    bool IsInMeleeRangeOf(Transform target)
    {
        float distance = Vector3.Distance(this.transform.position, target.position);
        return distance < meleeRange;
    }

    private void MoveTowards(Transform target)
    {
        agent.SetDestination(target.position);
    }

    void RotateTowards(Transform target)
    {
        var direction = (target.position - transform.position).normalized;
        var targetRotation = Quaternion.LookRotation(direction);
        // Blends a fraction of the way each frame: at 60 fps with rotationSpeed 10 the step is
        // about 0.17, so the car eases toward the target instead of snapping.
        transform.rotation = Quaternion.Slerp(transform.rotation,
                                              targetRotation,
                                              Time.deltaTime * rotationSpeed);
    }

    void FixedUpdate() {

        migalka_t++;
    }
    private float RemainingDistanceLimit;

    void next_wp()
    {
        // Police cars only get their speed set to 9 here, so they never advance through waypoints
        // in this method.
        if (botType == BotType.Police)
        {
            agent.speed = 9;
            return;
        }
        // A new waypoint is chosen only when the agent is active, within its type's distance limit
        // of the current one, and that waypoint has successors. A dead-end waypoint leaves the car
        // parked at it.
        if ( agent.isActiveAndEnabled && agent.remainingDistance < RemainingDistanceLimit && current_wp.GetComponent<WP>().next_wps.Count > 0)
        {
            int r = UnityEngine.Random.Range(0, current_wp.GetComponent<WP>().next_wps.Count);
            Transform t = current_wp.GetComponent<WP>().next_wps[r].transform;
            current_wp = t;
            agent.SetDestination(current_wp.position);

        }
        // Criminal cars keep the speed of 20 set in Start. Civil cars drive at 4 inside a brake
        // zone and 8 elsewhere.
        if (botType == BotType.Criminal)
            return;
        
        if (inBrakeZone)
            agent.speed = 4;
        else
            agent.speed = 8;
    }

   float[] RemainingDistanceLimits = new float[] { 4f, 8f, 6f };

    // УДАЛЕНИЕ МАШИНЫ, ЕСЛИ ЧЕЛОВЕК ОТ НЕЕ ДАЛЕКО.
    float lifeDistance = 40.0f;

    private Transform Player { get { return Traffic.instance.CamTrans; } }

    void CheckIfTooFar()
    {
        // Compares squared distance on the ground plane only, ignoring height. 50000 is about 224
        // units squared, so a car 200 units away (40000) stays and one 230 away (52900) is
        // replaced.
        if (
   new Vector2(transform.position.x - Player.position.x, transform.position.z - Player.position.z).sqrMagnitude > 50000f)
        {
                // The replacement is spawned before this car is destroyed, which keeps the number
                // of traffic cars steady.
                Traffic.instance.SpawnRandomNPC();
            Destroy(this.gameObject);
        }
    }

    float ChaseTimer;

    void Update()
    {
        ChaseTimer += Time.deltaTime;

        distance = direction.magnitude;
        // Throttles the distance check and waypoint logic to once every 0.32 s rather than every
        // frame. The timer resets to zero, so any leftover time is dropped.
        if (ChaseTimer > 0.32f)
        {
            CheckIfTooFar();
            next_wp();
            ChaseTimer = 0f;
        }
    }
}
