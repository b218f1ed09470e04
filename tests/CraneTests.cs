/*
 * Drives the crane and truck scenes through text commands and checks the outcome through their
 * components. Each test starts from a cleared scene and cleared saved data, then uses Load, feeds
 * command lines such as axis, wait and click through Run, and compares positions with Near (closer
 * than 0.01) and directions with Faces (dot of unit vectors above 0.999). The upgrade test writes
 * saved data before each Load, and one test loads a second scene after the first within the same
 * run.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class CraneTests : SceneTest
{
    static TowerCraneControls Crane => TowerCraneControls.Instance;

    [Fact]
    public void AxesTurnTheCraneRunTheTrolleyAndMoveTheHookAboveTheTerrain()
    {
        Load("crane");
        var hook = Crane.Hook;
        var arrow = Find<MoveArrowToHook>().transform;
        // The axis is set back to 0 after the wait, so later steps start from a crane that has
        // turned but is no longer turning.
        Run("axis Horizontal 1", "wait 1", "axis Horizontal 0");
        Assert.True(Crane.transform.forward.x > 0.1f);
        // Faces compares the crane's forward with HookBase's forward, so this checks that the
        // trolley turns with the crane.
        Faces(Crane.transform.forward, Crane.HookBase);
        Assert.True(Crane.HookBase.position.x > 1);

        Run("axis Vertical 1", "wait 20");
        // After 20 with Vertical held, the trolley is expected to stand at DummyHookBaseFar rather
        // than past it.
        Near(Crane.DummyHookBaseFar.position, Crane.HookBase.position);

        float low = hook.position.y;
        Run("axis Vertical2 1", "wait 1", "axis Vertical2 0");
        Assert.True(hook.position.y > low + 1);
        // The rope's z scale is expected to be half the gap between hook base and hook: a 10-unit
        // gap gives 5, compared to 3 decimal places.
        Assert.Equal((Crane.HookBase.position.y - hook.position.y) * 0.5f, Crane.Tros.localScale.z, 3);
        Near(hook.position + Vector3.up * 3, arrow.position);

        Run("axis Horizontal2 1", "wait 1");
        // A dot below 0.99 means the hook's forward has turned away from the crane's forward, not
        // only followed it.
        Assert.True(Vector3.Dot(hook.forward, Crane.transform.forward) < 0.99f);

        Run("axis Vertical2 -1", "wait 15");
        // Although DummyHookLow lies below 50, lowering for 15 is expected to leave the hook at
        // 50.1.
        Assert.Equal(50.1f, hook.position.y, 3);
        Assert.True(Crane.DummyHookLow.position.y < 50);
        // The pointer is expected at the hook's x and z but at height 50.
        Near(new Vector3(hook.position.x, 50, hook.position.z), Find<SetHookPointer>().HookPointer.transform.position);

        Run("click BTN_Down 2");
        // Pressing button 2 sets its entry to 1, and releasing it sets it back to 0.
        Assert.Equal(1, Crane.Buttons[2]);
        Run("click BTN_Up 2");
        Assert.Equal(0, Crane.Buttons[2]);
    }

    [Fact]
    public void UpgradeLevelFourMovesTheTrolleyFasterThanLevelZero()
    {
        float Travel(int level)
        {
            // The level is saved before Load, and each call loads the scene again, so both runs
            // start from the same place.
            PlayerPrefs.SetInt("upgradeid=0", level);
            Load("crane");
            var start = Crane.HookBase.position;
            Run("axis Vertical 1", "wait 1");
            return Vector3.Distance(start, Crane.HookBase.position);
        }
        float slow = Travel(0);
        // Level 4 is expected to cover the level 0 distance divided by 0.6: 3 units at level 0
        // gives 5 at level 4, to 2 decimals.
        Assert.Equal(slow / 0.6f, Travel(4), 2);
    }

    [Fact]
    public void CameraPlacesCycleAndWrap()
    {
        Load("crane");
        // Index of the camera place the camera stands on, within 0.01, or -1 when it stands on
        // none.
        int Place() => Array.FindIndex(Crane.CraneCameraPlaces, p => Vector3.Distance(p.position, Crane.CraneCamera.position) < 0.01f);
        int first = Place();
        Assert.InRange(first, 0, 2);
        Run("click BTN_ChangeCamera");
        // The index wraps modulo 3: from place 2 one click leads to 0, and three clicks in all
        // return to the first place.
        Assert.Equal((first + 1) % 3, Place());
        Run("click BTN_ChangeCamera", "click BTN_ChangeCamera");
        Assert.Equal(first, Place());
    }

    [Fact]
    public void CraneCameraAimsAtTheHookAndZoomsInStepsBetweenTenAndEighty()
    {
        Load("crane");
        var camera = Find<LookAtHook>();
        Faces(Crane.Hook.position - camera.transform.position, camera.transform);
        var lens = camera.GetComponent<Camera>();
        Run("click ZoomIn");
        Assert.Equal(50, lens.fieldOfView);
        // Five more ZoomIn clicks are expected to stop at 10 rather than go below it, and the nine
        // ZoomOut clicks below to stop at 80.
        Run("click ZoomIn", "click ZoomIn", "click ZoomIn", "click ZoomIn", "click ZoomIn");
        Assert.Equal(10, lens.fieldOfView);
        for (int i = 0; i < 9; i++)
        {
            Run("click ZoomOut");
        }
        Assert.Equal(80, lens.fieldOfView);
    }

    [Fact]
    public void TimerShowsMinutesAndPaddedSeconds()
    {
        Load("crane");
        Run("wait 125");
        var timer = Find<UITimer>();
        // 125 seconds is 2 minutes and 5 seconds, and the seconds are expected with a leading
        // zero.
        Assert.Equal("2", timer.MinutesText.text);
        Assert.Equal("05", timer.SecondsText.text);
    }

    [Fact]
    public void ExactlyOneMusicSourcePlays()
    {
        Load("crane");
        Assert.Single(Find<MusicManager>().MusicSources, s => s.activeSelf);
    }

    [Fact]
    public void InitiateMakesItsPrefabsAtSceneStart()
    {
        Load("crane");
        // Only active objects are searched, so the prefab's copy must be live in the scene.
        Assert.Contains(Object.FindObjectsOfType<Collider>(), c => c.name == "BridgePart");
    }

    [Fact]
    public void PointersFaceTheirTargets()
    {
        Load("crane");
        // The crane is turned first, so the labels must follow a change rather than keep their
        // starting direction.
        Run("axis Horizontal 1", "wait 1");
        var label = Find<LookAter>().transform;
        Faces(Find<LookAtHook>().transform.position - label.position, label);
        var axisLabel = Find<LookAtterAxisGlobal>();
        Faces(axisLabel.GlobalAxis, axisLabel.transform);

        Load("truck");
        var arrow = Find<PointToTarget>();
        arrow.target.position = arrow.Truck.position + new Vector3(10, 0, 0);
        Run("wait 0.02");
        Faces(arrow.target.position - arrow.Truck.position, arrow.transform);
    }
}

public class TruckTests : SceneTest
{
    [Fact]
    public void TruckFallenInTheWaterIsPutBackAboveTheNearestWaypoint()
    {
        Load("truck");
        // FindObjectsOfType lists waypoints in the order their game objects were made, so the
        // indices 4 and 1 depend on that order.
        var truck = MissionManager.Instance.Truck.transform;
        var waypoints = Object.FindObjectsOfType<WP>();
        Near(waypoints[4].transform.position + Vector3.up * 5, truck.position);

        truck.position = new Vector3(90, 30, 40);
        Run("wait 0.02");
        // Placed at (90, 30, 40), the truck is expected 5 units above waypoint 1 after one short
        // wait.
        Near(waypoints[1].transform.position + Vector3.up * 5, truck.position);
    }
}
