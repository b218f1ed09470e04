/*
 * Checks the ambient traffic in the crane and truck scenes: where cars appear, when they are
 * removed or replaced, their speeds by waypoint and brake zone, and the health lost to hits. Cars
 * is read again on each use, so after each wait its count shows removed and newly made cars. Most
 * tests move a car or the ring's centre and then wait, while the hit test calls Host.Step
 * directly. The truck test also captures console output to find the message logged for cars that
 * cannot be placed.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TrafficTests : SceneTest
{
    static Car[] Cars => Object.FindObjectsOfType<Car>();

    /// <summary>
    /// Squared horizontal distances from 4000 to 50000 mean about 63.2 to 223.6 units, and a dot
    /// below 0.7 puts the car more than about 45.6 degrees off the centre's forward.
    /// </summary>
    static void InRingOutOfView(Car car, Transform centre)
    {
        var offset = car.transform.position - centre.position;
        float ring = new Vector2(offset.x, offset.z).sqrMagnitude;
        Assert.InRange(ring, 4000, 50000);
        Assert.True(Vector3.Dot(offset.normalized, centre.forward) < 0.7f);
    }

    [Fact]
    public void TwelveCivilCarsAppearAtWaypointsInTheRingAndFarCarsAreReplaced()
    {
        Load("crane");
        var spawn = MissionManager.Instance.CurrentMission.constructionMission.CraneSpawnPoint;
        var waypoints = Object.FindObjectsOfType<WP>();
        Assert.Equal(12, Cars.Length);
        foreach (var car in Cars)
        {
            InRingOutOfView(car, spawn);
            Assert.Contains(waypoints, w => Vector3.Distance(w.transform.position, car.transform.position) < 0.01f);
            Assert.Equal("CanDamage", car.tag);
            Assert.Equal(Car.BotType.Civil, car.botType);
            Assert.Null(car.GetComponent<CriminalStats>());
        }
        // Only active objects are searched, so no live Renderer may exist after load.
        Assert.Empty(Object.FindObjectsOfType<Renderer>());

        var far = Cars[0];
        far.transform.position = new Vector3(1000, 50, 0);
        Run("wait 0.4");
        // A destroyed object is false as a bool, so this checks that the far car was removed,
        // while the count shows a replacement took its place.
        Assert.False(far);
        Assert.Equal(12, Cars.Length);
    }

    [Fact]
    public void RingFollowsTheTruckAndCarsThatCannotBePlacedAreRetriedASecondLater()
    {
        Load("truck");
        var truck = MissionManager.Instance.Truck.transform;
        Assert.Equal(12, Cars.Length);
        foreach (var car in Cars)
        {
            InRingOutOfView(car, truck);
        }

        var log = new StringWriter();
        var console = System.Console.Out;
        // Output is restored before the assertions, so a failing assertion does not leave the
        // console redirected for later tests.
        System.Console.SetOut(log);
        truck.position = new Vector3(2000, 55, 0);
        Run("wait 0.4");
        System.Console.SetOut(console);
        // At 2000 units away, every car is expected to be removed and none placed.
        Assert.Empty(Cars);
        Assert.Contains("Can't spawn car", log.ToString());

        truck.position = new Vector3(0, 55, -100);
        Run("wait 1");
        // Back near waypoints, one car is expected to return per second of waiting, not all twelve
        // at once.
        Assert.Single(Cars);
        Run("wait 1");
        Assert.Equal(2, Cars.Length);
    }

    [Fact]
    public void CivilCarDrivesToTheNextWaypointAndBrakesInTheZone()
    {
        Load("crane");
        var car = Cars[0];
        var start = car.current_wp;
        // The expected next waypoint is the first entry in the start waypoint's next_wps list.
        var next = start.GetComponent<WP>().next_wps[0];
        Run("wait 0.5");
        Assert.Same(next, car.current_wp);
        // 8 is the expected civil speed outside a brake zone, and 4 inside one.
        Assert.Equal(8, car.agent.speed);
        Assert.True(Vector3.Distance(car.transform.position, next.position) < Vector3.Distance(start.position, next.position));

        car.transform.position = Find<breakzone>().transform.position;
        Run("wait 0.4");
        Assert.True(car.inBrakeZone);
        Assert.Equal(4, car.agent.speed);

        car.transform.position = start.position;
        Run("wait 0.4");
        Assert.False(car.inBrakeZone);
        Assert.Equal(8, car.agent.speed);
    }

    [Fact]
    public void CriminalKeepsTwentyInTheZoneAndPoliceSlowsToNineOnItsWaypoint()
    {
        Load("crane");
        var prefab = Find<Traffic>().CriminalPrefab[0];
        var zone = Find<breakzone>().transform.position;
        var waypoint = Object.FindObjectsOfType<WP>()[5].transform;
        Car Bot(Car.BotType type, Vector3 position)
        {
            // Copies of the prefab start active, and their type and waypoint are set afterwards,
            // so both bots begin in the brake zone with the same waypoint.
            var bot = Object.Instantiate(prefab, position, Quaternion.identity).GetComponent<Car>();
            bot.botType = type;
            bot.current_wp = waypoint;
            return bot;
        }
        var criminal = Bot(Car.BotType.Criminal, zone);
        var police = Bot(Car.BotType.Police, zone);
        Run("wait 0.5");
        Assert.True(criminal.inBrakeZone);
        Assert.Equal(20, criminal.agent.speed);
        // Police drops to 9 on its waypoint and keeps that waypoint rather than moving on.
        Assert.Equal(9, police.agent.speed);
        Assert.Same(waypoint, police.current_wp);
    }

    [Fact]
    public void HitsByAColliderCostThreeAndByACarSixty()
    {
        Load("crane");
        var car = Cars[0];
        var rock = new GameObject("collider");
        rock.AddComponent<Collider>().isTrigger = true;
        rock.transform.position = car.transform.position;
        // A single step with a trigger collider on the car costs 3 health, which implies a start
        // of 100 and leaves 97.
        Host.Step();
        Assert.Equal(97, car.health);

        var truck = new GameObject("truck") { tag = "car" };
        truck.AddComponent<Collider>().isTrigger = true;
        truck.AddComponent<Rigidbody>();
        truck.transform.position = car.transform.position;
        // A collider tagged car with a Rigidbody costs 60 more: 97 - 60 = 37.
        Host.Step();
        Assert.Equal(37, car.health);
    }
}
