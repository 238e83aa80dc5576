// Stand-in for the Unity engine: only the members that the scripts, the example and the tests call.
// Every live GameObject is in one list, the scene; frames run on a simulated clock. No physics or drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>The engine's loop: the scene, its frames and coroutines.</summary>
public static class Scene
{
    public static readonly List<GameObject> Objects = new();
    static readonly HashSet<MonoBehaviour> started = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();
    static float time;

    /// <summary>Start for each new behaviour, Update for each, then each coroutine whose wait ran out.</summary>
    public static void RunFrame(float seconds)
    {
        var behaviours = Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (var b in behaviours.Where(started.Add)) Call(b, "Start");
        foreach (var b in behaviours) Call(b, "Update");
        time += seconds;
        foreach (var r in routines.Where(r => r.due <= time).ToList())
        {
            routines.Remove(r);
            if (Objects.Contains(r.owner.gameObject)) Run(r.owner, r.routine);
        }
    }

    internal static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    // The scripts' messages are private, so the engine finds them by name.
    internal static void Call(Component c, string method, object value = null)
    {
        var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
    }
}

public class Object
{
    /// <summary>
    /// Copies only the components, as shallow copies, and the scale. Unlike Unity, it copies no
    /// child objects and ignores the rotation.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)");
        copy.transform.position = position;
        copy.transform.localScale = original.transform.localScale;
        foreach (var c in original.components.Where(c => c is not Transform))
        {
            var clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return copy;
    }

    /// <summary>
    /// Removes the object from the scene at once, where Unity waits until the end of the frame. A
    /// Component passed here fails the cast instead of being destroyed on its own as in Unity.
    /// </summary>
    public static void Destroy(Object obj) => Scene.Objects.Remove((GameObject)obj);
}

public class GameObject : Object
{
    public string name;
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Scene.Objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// A message that no component receives is silently ignored here, where Unity by default logs
    /// an error.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var c in components.ToList()) Scene.Call(c, methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() where T : Component =>
        GetComponent<T>() ?? Scene.Objects.Where(o => o.transform.parent == gameObject.transform)
            .Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Transform parent;
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Scene.Run(this, routine);
}

public class Collider2D : Component { }

public class WaitForSeconds(float seconds)
{
    internal readonly float seconds = seconds;
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

// Rotation is not simulated.
public struct Quaternion
{
    public static readonly Quaternion identity;
}

public record struct Color(float r, float g, float b, float a);

public static class Random
{
    static readonly System.Random source = new();
    public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
}

public static class Mathf
{
    public static float Round(float f) => (float)Math.Round(f);
    public static float Pow(float f, float p) => (float)Math.Pow(f, p);
}

// Stands for the game's window.
public static class Screen
{
    public static void SetResolution(int width, int height, bool fullscreen) =>
        Console.WriteLine($"Screen.SetResolution({width}, {height}, fullscreen: {fullscreen})");
}

// Stands for the editor's drawing.
public static class Gizmos
{
    public static Color color;
    public static void DrawCube(Vector3 center, Vector3 size) => Console.WriteLine($"Gizmos.DrawCube({center}, {size}, {color})");
}
