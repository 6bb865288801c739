using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh at _Preload through the example's scenes, with the log
/// captured, and plays it with the example's commands.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Engine.Reset();
        Console.SetOut(log);
        Scenes.Register();
        Commands.Boot();
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
            Commands.Do(line);
    }

    protected static GameObject Find(string name)
    {
        return Commands.Find(name);
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    protected static int Count(string name)
    {
        return Resources.FindObjectsOfTypeAll(typeof(GameObject)).Count(o => o.name == name && ((GameObject)o).scene.name != null);
    }

    protected static string At(Vector3 v)
    {
        return FormattableString.Invariant($"{v.x} {v.y} {v.z}");
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");
    }

    /// <summary>
    /// The item is shown and jointed at the attach point.
    /// </summary>
    protected static void Held(string item, string point)
    {
        GameObject go = Find(item);
        Assert.True(go.activeSelf);
        Assert.Same(Get<Rigidbody>(point), go.GetComponent<FixedJoint>().connectedBody);
        Near(Find(point).transform.position, go.transform.position);
    }
}
