/*
 * Builds three playable scenes (menu, crane and truck) out of bare game objects and the game's own
 * components, then drives and reports them for the console loop. Load picks a builder, empties the
 * host, records the name in current and steps one frame so the new behaviours initialise. Command
 * turns words into a key press, an axis value, a method call sent to whichever behaviour declares
 * it, or a timed run, each followed by frames. Status reads text, flags and positions back out,
 * choosing its fields by current. Crane and Truck share World for waypoints, traffic, terrain,
 * timer and music, and every builder wires references between objects by hand.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part of the game's scenes: builds each from the game's classes, feeds the player's
/// input and tells what the screen would show.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Crane turns this into the mask 1 &lt;&lt; 8 = 256 for the crane controls and the hook
    /// pointer, so the number here and those masks must stay in step.
    /// </summary>
    public const int TerrainLayer = 8;
    /// <summary>
    /// Name of the last scene Load accepted; Status picks which objects to report by it.
    /// </summary>
    static string current;

    /// <summary>
    /// Clears the stand-in's scene, builds the named one and plays its first frame.
    /// </summary>
    public static bool Load(string name)
    {
        // An unknown name maps to null so it is rejected before anything in the running scene is
        // cleared.
        Action build = name switch
        {
            "menu" => Menu,
            "crane" => Crane,
            "truck" => Truck,
            _ => null,
        };
        if (build == null)
        {
            return false;
        }
        // Clearing first removes the old scene's objects, input and frame count, so Status and the
        // lookups by type see only the new scene.
        Host.Clear();
        current = name;
        build();
        // One step runs Awake, OnEnable and Start on the new behaviours before the first status
        // line is printed.
        Host.Step();
        return true;
    }

    /// <summary>
    /// Runs one input line; returns an error, or null when it ran.
    /// </summary>
    public static string Command(string line)
    {
        // Empty entries are dropped, so extra spaces don't count as words, and an empty line gives
        // no words, so FirstOrDefault is null and the command falls through to the error.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        // The last word is parsed with the invariant culture and only when there are two or more
        // words: for "axis Vertical 0.5", number is 0.5 and numbered is true, while in "click
        // Next" the word "Next" doesn't parse, so numbered is false.
        bool numbered = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        switch (words.FirstOrDefault())
        {
            // IsDefined rejects numeric strings such as "7", which TryParse would accept as a
            // KeyCode value that has no name.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key):
                // The press is seen by scripts only during the step that follows, because every
                // Step clears the pressed keys at its end.
                Host.PressKey(key);
                Host.Step();
                return null;
            // An axis keeps its value across frames, so later waits go on applying it until it is
            // set again.
            case "axis" when words.Length == 3 && numbered:
                Host.SetAxis(words[1], number);
                Host.Step();
                return null;
            // Click takes a method name and an optional number; three words whose last one doesn't
            // parse are rejected.
            case "click" when words.Length == 2 || (words.Length == 3 && numbered):
                // Only methods the class declares itself count, not inherited ones; among several
                // matching behaviours the first returned by FindObjectsOfType wins.
                var target = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b =>
                    b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Any(m => m.Name == words[1]));
                if (target == null)
                {
                    return "error: nothing in this scene has " + words[1];
                }
                // The message goes to the target's game object rather than the behaviour alone,
                // with the number as its argument, or null when none was given.
                target.gameObject.SendMessage(words[1], words.Length == 3 ? number : null);
                Host.Step();
                return null;
            // Runs round(seconds × 50) frames, at least one: "wait 1.5" gives 75 frames and "wait
            // 0" still gives one.
            case "wait" when words.Length == 2 && numbered:
                Host.Run(number);
                return null;
        }
        // Reached by unknown words and by known commands with the wrong number or kind of words.
        return "error: not a command: " + line + " (key NAME, axis NAME VALUE, click METHOD [NUMBER], wait SECONDS)";
    }

    /// <summary>
    /// Builds the line Program prints after each command, finding each object by type; it expects
    /// the objects built for the current scene to still be there.
    /// </summary>
    public static string Status()
    {
        if (current == "menu")
        {
            var shop = Object.FindObjectOfType<MainMenuECS>();
            // The shown vehicle is the entry at the shop's CurrentVehicle index.
            var vehicle = shop.Vehicles[shop.CurrentVehicle];
            var panel = Object.FindObjectOfType<UI_LevelPanel>();
            // Only medal slots that are showing are listed, each as index:sprite, for example
            // "0:medal3".
            var medals = Enumerable.Range(0, panel.MyMedals.Length).Where(i => panel.MyMedals[i].activeSelf)
                .Select(i => i + ":" + panel.MyMedals[i].GetComponent<Image>().sprite.name);
            // The selected colour is found by position: the frame is reported at the index of the
            // lock within 0.01 of it, or -1 when it sits on none; Menu spaces the locks 100 apart
            // on x, so lock 2 is at x 200.
            return "money " + shop.MoneyText.text + " | vehicle " + vehicle.Name
                + " | slots " + string.Join(", ", vehicle.rend.sharedMaterials.Select(m => m.name))
                + " | buttons" + (shop.ButtonPreviousVehicle.activeSelf ? " prev" : "") + (shop.ButtonNextVehicle.activeSelf ? " next" : "")
                + " | locked colours " + string.Join(" ", Enumerable.Range(0, shop.ColorLocks.Length).Where(i => shop.ColorLocks[i].activeSelf))
                + " | frame on colour " + Array.FindIndex(shop.ColorLocks, l => Vector3.Distance(l.transform.position, shop.RamkaSelectedColor.transform.position) < 0.01f)
                + " | missions open " + string.Join(" ", Enumerable.Range(0, panel.MyMissions.Length).Where(i => panel.MyMissions[i].interactable))
                + " | medals " + string.Join(" ", medals);
        }
        var timer = Object.FindObjectOfType<UITimer>();
        var music = Object.FindObjectOfType<MusicManager>();
        var cars = Object.FindObjectsOfType<Car>();
        string world = "time " + timer.MinutesText.text + ":" + timer.SecondsText.text;
        // The first car's position, agent speed and health are added only when a car exists, and
        // are formatted with the invariant culture.
        string rest = " | music " + string.Join(" ", music.MusicSources.Where(s => s.activeSelf).Select(s => s.name)) + " | cars " + cars.Length
            + (cars.Length > 0 ? FormattableString.Invariant($", first at {cars[0].transform.position} speed {cars[0].agent.speed} health {cars[0].health}") : "");
        if (current == "truck")
        {
            return world + " | truck " + MissionManager.Instance.Truck.transform.position
                + " | arrow to " + Object.FindObjectOfType<PointToTarget>().transform.forward + rest;
        }
        // Any scene other than menu and truck is reported as the crane scene.
        var crane = TowerCraneControls.Instance;
        var forward = crane.transform.forward;
        // Heading is the angle of the crane's forward vector from +z toward +x, so forward (1, 0,
        // 0) gives 90.0 and (0, 0, -1) gives 180.0. The camera index is found by position like the
        // colour frame, so it is -1 when the camera is on none of the places.
        return world + FormattableString.Invariant($" | heading {Math.Atan2(forward.x, forward.z) * 180 / Math.PI:0.0}")
            + " | trolley " + crane.HookBase.position + " | hook " + crane.Hook.position
            + " | pointer " + Object.FindObjectOfType<SetHookPointer>().HookPointer.transform.position
            + " | arrow " + Object.FindObjectOfType<MoveArrowToHook>().transform.position
            + FormattableString.Invariant($" | cable {crane.Tros.localScale.z:0.00}")
            + " | camera at " + Array.FindIndex(crane.CraneCameraPlaces, p => Vector3.Distance(p.position, crane.CraneCamera.position) < 0.01f)
            + " fov " + crane.CraneCamera.GetComponent<Camera>().fieldOfView + rest;
    }

    /// <summary>
    /// A null parent leaves the object at the root, where its local position is also its world
    /// position.
    /// </summary>
    static GameObject Part(string name, Transform parent, float x, float y, float z)
    {
        var part = new GameObject(name);
        part.transform.SetParent(parent);
        part.transform.localPosition = new Vector3(x, y, z);
        return part;
    }

    /// <summary>
    /// Calls make with each index from 0 to count-1 in order; Many(3, i =&gt; i * 2) gives [0, 2,
    /// 4].
    /// </summary>
    static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

    static void Menu()
    {
        var manager = new GameObject("MenuManager").AddComponent<MenuManager>();
        // The sprites are named medal1 to medal3.
        manager.medalSprites = Many(3, i => new Sprite { name = "medal" + (i + 1) });
        // Colours and names line up by index: colour 2 is blue, and each vehicle's material 2 is
        // named "<vehicle> blue".
        var colours = new[] { new Color(1, 0, 0), new Color(1, 1, 0), new Color(0, 0, 1), new Color(1, 1, 1) };
        var colourNames = new[] { "red", "yellow", "blue", "white" };
        var shop = new GameObject("MainMenu").AddComponent<MainMenuECS>();
        shop.Vehicles = Many(2, v =>
        {
            // Vehicle 0 is the truck and 1 the crane; both share one colour array, and
            // MaterialIndex 1 is the index of the "paint" entry in the two materials set below.
            var vehicle = new MainMenuECS.Vehicle { Name = v == 0 ? "truck" : "crane", MaterialIndex = 1, colors = colours };
            vehicle.model = new GameObject(vehicle.Name);
            vehicle.rend = vehicle.model.AddComponent<Renderer>();
            vehicle.rend.materials = new[] { new Material { name = "glass" }, new Material { name = "paint" } };
            vehicle.availableMaterials = Many(4, i => new Material { name = vehicle.Name + " " + colourNames[i] });
            return vehicle;
        });
        shop.ButtonColor = Many(4, i => new GameObject("ButtonColor" + i).AddComponent<Image>());
        // Locks stand 100 apart on x at the root, far enough apart for Status to tell by position
        // which one the frame is on.
        shop.ColorLocks = Many(4, i => Part("ColorLock" + i, null, 100 * i, 0, 0));
        shop.RamkaSelectedColor = new GameObject("SelectedColorFrame");
        shop.MoneyText = new GameObject("MoneyText").AddComponent<Text>();
        shop.ButtonPreviousVehicle = new GameObject("ButtonPreviousVehicle");
        shop.ButtonNextVehicle = new GameObject("ButtonNextVehicle");
        var panel = new GameObject("LevelPanel").AddComponent<UI_LevelPanel>();
        // Five mission buttons and five medal objects; each medal gets an Image so Status can read
        // its sprite.
        panel.MyMissions = Many(5, i => new GameObject("Mission" + i).AddComponent<Button>());
        panel.MyMedals = Many(5, i =>
        {
            var medal = new GameObject("Medal" + i);
            medal.AddComponent<Image>();
            return medal;
        });
    }

    /// <summary>
    /// What the crane and truck scenes share: traffic on a loop of waypoints 100 around the origin,
    /// terrain, the timer and the music.
    /// </summary>
    static MissionManager World(Mission.MissionType type)
    {
        var mission = new GameObject("Mission").AddComponent<Mission>();
        mission.missionType = type;
        var manager = new GameObject("MissionManager").AddComponent<MissionManager>();
        manager.CurrentMission = mission;
        // Eight waypoints 45° apart on a circle of radius 100 at height 50: WP0 is at (0, 50,
        // 100), WP2 at (100, 50, 0) and WP4 at (0, 50, -100).
        var wps = Many(8, i => Part("WP" + i, null, 100 * MathF.Sin(i * MathF.PI / 4), 50, 100 * MathF.Cos(i * MathF.PI / 4)).AddComponent<WP>());
        for (int i = 0; i < wps.Length; i++)
        {
            wps[i].gameObject.tag = "WP";
            // Links wrap with modulo 8: WP7's next is WP0, and WP0's previous is WP7 because (0 +
            // 7) % 8 = 7.
            wps[i].next_wps = new List<Transform> { wps[(i + 1) % 8].transform };
            wps[i].prev_wps = new[] { wps[(i + 7) % 8].transform };
        }
        var zone = Part("BrakeZone", null, 0, 0, 0);
        // Midway between WP4 (0, 50, -100) and WP5 (-70.7, 50, -70.7), so about (-35.4, 50,
        // -85.4).
        zone.transform.position = (wps[4].transform.position + wps[5].transform.position) / 2;
        zone.AddComponent<breakzone>();
        var zoneBox = zone.AddComponent<Collider>();
        // As a trigger, this 20×10×20 box makes the host send trigger messages when a car's 2×2×4
        // box enters or leaves it.
        zoneBox.isTrigger = true;
        zoneBox.size = new Vector3(20, 10, 20);
        // Centred at y 45 with height 10, the terrain's top is at y 50, the waypoint height; its
        // layer lets layer-masked raycasts hit it.
        var terrain = Part("Terrain", null, 0, 45, 0);
        terrain.layer = TerrainLayer;
        terrain.AddComponent<Collider>().size = new Vector3(600, 10, 600);

        var car = new GameObject("CarBot");
        car.AddComponent<Car>().health = 100;
        car.AddComponent<NavMeshAgent>();
        car.AddComponent<Collider>().size = new Vector3(2, 2, 4);
        car.AddComponent<Rigidbody>();
        var tube = Part("Tube", car.transform, 0, 2, 0);
        tube.AddComponent<Renderer>();
        car.AddComponent<CriminalStats>().MyTube = tube;
        // The car is built inactive and handed to Traffic as a template; the host calls no frame
        // methods on inactive objects, so the template itself never runs.
        car.SetActive(false);
        new GameObject("Traffic").AddComponent<Traffic>().CriminalPrefab = new[] { car };

        var timer = new GameObject("Timer").AddComponent<UITimer>();
        timer.MinutesText = new GameObject("MinutesText").AddComponent<Text>();
        timer.SecondsText = new GameObject("SecondsText").AddComponent<Text>();
        // The sources start inactive, and Status lists only those that are active at the time.
        new GameObject("MusicManager").AddComponent<MusicManager>().MusicSources = Many(3, i =>
        {
            var source = new GameObject("music" + i);
            source.AddComponent<AudioSource>();
            source.SetActive(false);
            return source;
        });
        return manager;
    }

    static void Crane()
    {
        var manager = World(Mission.MissionType.construction);
        // The spawn point and the crane both sit at (0, 50, 0), on the waypoint height.
        var spawn = Part("CraneSpawnPoint", null, 0, 50, 0);
        manager.CurrentMission.constructionMission = new Mission.ConstructionMission { CraneSpawnPoint = spawn.transform };

        var crane = Part("TowerCrane", null, 0, 50, 0);
        var controls = crane.AddComponent<TowerCraneControls>();
        // The trolley's range runs along local z from 5 (close) to 40 (far) at height 30, and
        // HookBase starts in between, at 15.
        controls.DummyHookBaseClose = Part("DummyHookBaseClose", crane.transform, 0, 30, 5).transform;
        controls.DummyHookBaseFar = Part("DummyHookBaseFar", crane.transform, 0, 30, 40).transform;
        var hookBase = controls.HookBase = Part("HookBase", crane.transform, 0, 30, 15).transform;
        // The hook limits are children of HookBase, 2 and 32 below it, so they move with the
        // trolley; the hook starts 15 below.
        controls.DummyHookHigh = Part("DummyHookHigh", hookBase, 0, -2, 0).transform;
        controls.DummyHookLow = Part("DummyHookLow", hookBase, 0, -32, 0).transform;
        var hook = controls.Hook = controls.HookGrabPoint = Part("Hook", hookBase, 0, -15, 0).transform;
        var cable = Part("Tros", hookBase, 0, 0, 0).AddComponent<Tros>();
        controls.Tros = cable.transform;
        cable.ScaleCoeff = 0.5f;
        cable.Hook = hook;
        cable.HookBase = hookBase;
        // Both masks are 1 << 8 = 256, matching the layer World gives the terrain.
        controls.OnlyTerrainLayer = 1 << TerrainLayer;
        controls.Buttons = new float[4];
        // Places are indexed 0 cab, 1 jib and 2 ground, the index Status prints for the camera.
        controls.CraneCameraPlaces = new[]
        {
            Part("CameraCab", crane.transform, 0, 32, -3).transform,
            Part("CameraJib", crane.transform, 3, 30, 25).transform,
            Part("CameraGround", crane.transform, -30, 2, -30).transform,
        };
        var camera = new GameObject("CraneCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<LookAtHook>().target = hook.gameObject;
        controls.CraneCamera = camera.transform;

        var pointer = hook.gameObject.AddComponent<SetHookPointer>();
        pointer.HookPointer = new GameObject("HookPointer");
        pointer.TerrainOnly = 1 << TerrainLayer;
        // The arrow starts 3 above the hook, whose world start is (0, 50 + 30 - 15, 15) = (0, 65,
        // 15) while nothing is turned.
        Part("Arrow", null, 0, 68, 15).AddComponent<MoveArrowToHook>().MoveHere = hook;
        Part("CabLabel", crane.transform, 0, 33, 0).AddComponent<LookAter>().Target = camera.transform;
        Part("NorthLabel", crane.transform, 0, 34, 0).AddComponent<LookAtterAxisGlobal>().GlobalAxis = Vector3.forward;

        // Inactive template handed to initiate; like the car template, it runs no frame code
        // itself.
        var bridgePart = new GameObject("BridgePart");
        bridgePart.AddComponent<Collider>();
        bridgePart.SetActive(false);
        new GameObject("Initiate").AddComponent<initiate>().prefab = new[] { bridgePart };
    }

    static void Truck()
    {
        var manager = World(Mission.MissionType.driving);
        // The only check point, given below to the truck's arrow as its target.
        var checkPoint = Part("CheckPoint", null, 60, 50, 60);
        manager.CurrentMission.drivingMission = new Mission.DrivingMission { CheckPoints = new[] { checkPoint.transform } };
        manager.Truck = Part("Truck", null, 0, 40, -100);
        manager.Truck.AddComponent<RespawnFromUnderwater>();
        // A child 4 above the truck, so it moves with the truck.
        var arrow = Part("Arrow", manager.Truck.transform, 0, 4, 0).AddComponent<PointToTarget>();
        arrow.target = checkPoint.transform;
        arrow.Truck = manager.Truck.transform;
    }
}
