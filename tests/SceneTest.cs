using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared scene and cleared saved data, then drives the example's scenes as
/// a player does.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
    }

    protected static void Load(string scene) => Assert.True(Scenes.Load(scene));

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            Assert.Null(Scenes.Command(line));
        }
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);

    protected static void Faces(Vector3 direction, Transform transform) => Assert.True(Vector3.Dot(direction.normalized, transform.forward) > 0.999f, transform.name + " faces " + transform.forward);
}
