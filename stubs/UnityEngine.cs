// Stand-in for the Unity engine: what the scripts call, and what a host needs to run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    private bool destroyed;

    /// <summary>
    /// Marks the object destroyed at once, so it tests false straight away, whereas Unity defers
    /// destruction to the end of the frame.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
    }

    public static implicit operator bool(Object obj)
    {
        return obj != null && !obj.destroyed;
    }

    internal object Call(string methodName)
    {
        return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}

public class GameObject : Object
{
    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    public T AddComponent<T>() where T : MonoBehaviour, new()
    {
        T component = new T();
        component.gameObject = this;
        component.Call("Awake");
        return component;
    }
}

public class MonoBehaviour : Object
{
    public GameObject gameObject { get; internal set; }

    public void StartCoroutine(string methodName)
    {
        Time.Run((IEnumerator)Call(methodName));
    }
}

public class WaitForSeconds
{
    internal readonly float due;

    public WaitForSeconds(float seconds)
    {
        due = Time.timeSinceLevelLoad + seconds;
    }
}

public static class Time
{
    private static readonly List<IEnumerator> waiting = new List<IEnumerator>();

    public static float timeSinceLevelLoad { get; private set; }

    // The host calls this once a frame with the seconds elapsed.
    public static void Advance(float seconds)
    {
        timeSinceLevelLoad += seconds;
        foreach (IEnumerator routine in waiting.FindAll(r => !(r.Current is WaitForSeconds wait) || wait.due <= timeSinceLevelLoad))
        {
            waiting.Remove(routine);
            Run(routine);
        }
    }

    internal static void Run(IEnumerator routine)
    {
        if (routine.MoveNext()) waiting.Add(routine);
    }
}

// Kept in memory for the run.
public static class PlayerPrefs
{
    private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

    public static int GetInt(string key, int defaultValue)
    {
        return (int)prefs.GetValueOrDefault(key, defaultValue);
    }

    public static string GetString(string key, string defaultValue)
    {
        return (string)prefs.GetValueOrDefault(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        prefs[key] = value;
    }

    public static void SetString(string key, string value)
    {
        prefs[key] = value;
    }

    public static void Save()
    {
    }
}

public enum NetworkReachability
{
    NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
}

public static class Application
{
    /// <summary>
    /// Here this is a writable field, read once at startup; in Unity it is a read-only property
    /// that reports the current state each time it is read.
    /// </summary>
    public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
}

public static class Random
{
    public static float Range(float min, float max)
    {
        // This never returns max, unlike Unity's float Range, which can return it.
        return min + (float)System.Random.Shared.NextDouble() * (max - min);
    }
}

public class HideInInspector : Attribute
{
}

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max)
    {
    }
}
