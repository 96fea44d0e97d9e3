// Stand-in for the Unity engine: only the members that the scripts call, and the frame loop
// (Engine) that the host drives. No renderer, no physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    private float magnitude => (float)Math.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public struct Vector3
{
    public float x, y, z;
    public static readonly Vector3 zero;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
}

public struct Quaternion { public static readonly Quaternion identity; }

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
}

public static class Mathf
{
    public const float Rad2Deg = (float)(180 / Math.PI);
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    public static float Max(float a, float b) => Math.Max(a, b);
}

public static class Time { public static float deltaTime; }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Input
{
    public static Vector3 mousePosition;
    // Host side: buttons down for the next frame only.
    public static readonly HashSet<string> Pressed = new HashSet<string>();
    public static bool GetButtonDown(string buttonName) => Pressed.Contains(buttonName);
}

// Host side: the live scene; a frame Starts new behaviours, then Updates all.
public static class Engine
{
    public static readonly List<GameObject> Scene = new List<GameObject>();

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        var live = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
        foreach (var behaviour in live.Where(b => !b.started))
        {
            behaviour.started = true;
            Send(behaviour, "Start");
        }
        foreach (var behaviour in live)
            Send(behaviour, "Update");
        Input.Pressed.Clear();
    }

    internal static void Send(Component target, string message, params object[] args) =>
        target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
}

public class Object
{
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
        (T)(Object)(original as GameObject).Clone(position);

    /// <summary>
    /// Removes the object from the scene at once, so FindObjectsOfType drops it in the same frame;
    /// Unity destroys it at the end of the frame. A component passed here removes nothing, whereas
    /// Unity removes that component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.Scene.Remove(obj as GameObject);

    public static T[] FindObjectsOfType<T>() => Engine.Scene.SelectMany(g => g.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    public string name;
    public string tag;
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();

    // A prefab is not live until it is instantiated.
    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        if (!prefab)
            Engine.Scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        if (Engine.Scene.Contains(this))
            Engine.Send(component, "Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string methodName, object value)
    {
        foreach (var component in components)
            Engine.Send(component, methodName, value);
    }

    internal GameObject Clone(Vector3 position)
    {
        var copy = new GameObject(name + "(Clone)") { tag = tag };
        copy.transform.position = position;
        // MemberwiseClone leaves reference fields pointing at the original's objects; Unity's
        // Instantiate remaps references within the copy to the copied objects.
        copy.components.AddRange(components.Skip(1).Select(c => c.CloneTo(copy)));
        foreach (var component in copy.components)
            Engine.Send(component, "Awake");
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();

    internal Component CloneTo(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour { internal bool started; }

public class Transform : Component
{
    public Vector3 position, localEulerAngles;
    public Transform parent;
}

public class Camera : Behaviour
{
    public float orthographicSize = 5;
    public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

    // Orthographic, on an 800 x 600 screen centred on the camera.
    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        var unit = 2 * orthographicSize / 600;
        return new Vector3(transform.position.x + (p.x - 400) * unit, transform.position.y + (p.y - 300) * unit, 0);
    }
}

public class SpriteRenderer : Component { public Color color = new Color(1, 1, 1, 1); }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    public bool simulated = true;
    /// <summary>
    /// Adds the force straight to velocity, with no mass or time step, unlike Unity's default
    /// ForceMode2D.Force.
    /// </summary>
    public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
}

public class Collider2D : Behaviour { public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>(); }

public class Collision2D { public GameObject gameObject; }
