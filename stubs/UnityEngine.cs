// Stand-in for the Unity engine, which is not here: only the members that the scripts and the example
// call, each doing its part in a plain way.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    // Copies the original's name and tag, not its components.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        return clone;
    }

    /// <summary>
    /// Removes the object from the scene at once, or through PlayerLoop after t seconds of scaled
    /// game time, whereas Unity never destroys before the end of the current frame.
    /// </summary>
    public static void Destroy(GameObject obj, float t = 0)
    {
        if (t > 0)
        {
            PlayerLoop.Schedule(t, () => PlayerLoop.scene.Remove(obj));
        }
        else
        {
            PlayerLoop.scene.Remove(obj);
        }
    }
}

public class GameObject : Object
{
    public string tag;
    public Transform transform;
    internal List<Component> components = [];

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        PlayerLoop.scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

    public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

    public static GameObject Find(string name) => PlayerLoop.scene.FirstOrDefault(g => g.name == name);
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public Component GetComponent(Type type) => gameObject.GetComponent(type);
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 localScale = new Vector3(1, 1, 1);
}

public class Collider : Component
{
}

public class TextMesh : Component
{
    public string text;
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(routine);
}

public class WaitForSeconds(float seconds)
{
    public float seconds = seconds;
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public override string ToString() => $"({x}, {y}, {z})";
}

public struct Quaternion
{
    public Vector3 eulerAngles;

    /// <summary>
    /// Angles are kept as given, so Euler(0, -90, 0) reads back y -90, where Unity reports
    /// eulerAngles within 0 to 360, here 270.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public static class Random
{
    /// <summary>
    /// NextSingle is below 1, so max never comes back, while Unity's float Range includes max.
    /// </summary>
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Time
{
    public static float timeScale = 1;
}

public static class PlayerPrefs
{
    private static Dictionary<string, int> ints = [];

    public static int GetInt(string key) => ints.GetValueOrDefault(key);

    /// <summary>
    /// Values last only for the process, where Unity stores PlayerPrefs between runs.
    /// </summary>
    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Application
{
    public static string loadedLevelName;

    // Scenes are not written, so a loaded level starts empty.
    public static void LoadLevel(string name)
    {
        // The scene changes at once, while Unity finishes LoadLevel in the next frame.
        PlayerLoop.scene.Clear();
        loadedLevelName = name;
    }
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
    public TouchPhase phase;
    public Vector3 position;
}

// The host sets these for one frame.
public static class Input
{
    public static Touch[] touches = [];
    public static Vector3 mousePosition;
    public static int mouseButtonDown = -1;

    public static bool GetMouseButtonDown(int button) => button == mouseButtonDown;
}

public struct Ray
{
    public Vector3 origin;
}

public struct RaycastHit
{
    public Transform transform;
}

// Looks along +z: the screen point (x, y) is the world point (x, y).
public class Camera
{
    public static Camera main = new Camera();

    public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position };
}

public static class Physics
{
    // Hits the nearest Collider whose box, position ± localScale / 2, holds the point.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        Transform hit = PlayerLoop.scene.Select(g => g.transform).Where(t => t.GetComponent(typeof(Collider)) != null
            && Math.Abs(ray.origin.x - t.position.x) <= t.localScale.x / 2
            && Math.Abs(ray.origin.y - t.position.y) <= t.localScale.y / 2).MinBy(t => t.position.z);
        hitInfo = new RaycastHit { transform = hit };
        return hit != null;
    }
}

public static class PlayerLoop
{
    public static List<GameObject> scene = [];
    private static HashSet<MonoBehaviour> started = [];
    private static List<(double due, Action action)> pending = [];
    private static double time;

    // Plays one frame: Start once, then Update; then input is cleared, game time goes on and what falls
    // due runs.
    public static void PlayFrame(float length)
    {
        List<MonoBehaviour> behaviours = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        behaviours.Where(started.Add).ToList().ForEach(b => Call(b, "Start"));
        behaviours.ForEach(b => Call(b, "Update"));
        Input.touches = [];
        Input.mouseButtonDown = -1;
        time += length * Time.timeScale;
        var due = pending.FindAll(p => p.due <= time);
        pending.RemoveAll(due.Contains);
        due.ForEach(p => p.action());
    }

    private static void Call(MonoBehaviour behaviour, string method) =>
        behaviour.GetType().GetMethod(method)?.Invoke(behaviour, null);

    internal static void Schedule(double delay, Action action) => pending.Add((time + delay, action));

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Schedule((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume(routine));
        }
    }
}
