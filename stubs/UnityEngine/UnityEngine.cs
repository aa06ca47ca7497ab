// A plain stand-in for the Unity engine, not Unity: the members the scripts and host call, no rendering or physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public enum KeyCode
{
    Space, LeftControl, A, D, W, Q
}

public enum ForceMode2D
{
    Impulse
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 up => new Vector2(0, 1);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static float Distance(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y).magnitude;

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        if (distance <= maxDistanceDelta)
        {
            return target;
        }
        float step = maxDistanceDelta / distance;
        return new Vector2(current.x + (target.x - current.x) * step, current.y + (target.y - current.y) * step);
    }

    public override string ToString() => $"({x:F2}, {y:F2})";
}

public struct Vector3
{
    public float x, y;

    public Vector3(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d);
}

public static class Time
{
    public static float deltaTime;
    public static float fixedDeltaTime = 0.02f;
    public static float timeScale = 1;
}

public static class Input
{
    // Set by the host: the keys held, and those pressed down on this frame.
    public static List<KeyCode> keys = new List<KeyCode>();
    public static List<KeyCode> keysDown = new List<KeyCode>();

    public static bool GetKey(KeyCode key) => keys.Contains(key);
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    /// <summary>
    /// Ignores the axis name and gives -1, 0 or 1 at once from A and D, while Unity reads the named
    /// axis from its input settings.
    /// </summary>
    public static float GetAxis(string axisName) => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
}

public static class Random
{
    static System.Random random = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Application
{
    public static bool isPlaying;

    public static void Quit() => isPlaying = false;
}

public class Sprite
{
    public string name;
}

public class GameObject
{
    public string name;
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        SceneManager.objects.Add(this);
    }

    public static GameObject Find(string name) => SceneManager.objects.Find(o => o.activeSelf && o.name == name);
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    // As the engine does: calls the method on every script, private ones too.
    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component component in components.ToArray())
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A script without the method is skipped silently, whereas Unity's SendMessage reports
            // an error by default when no receiver has it.
            method?.Invoke(component, value == null ? null : new[] { value });
        }
    }

    internal GameObject Clone()
    {
        GameObject clone = new GameObject(name + "(Clone)") { tag = tag };
        clone.components = components.ConvertAll(c => c.CopyTo(clone));
        clone.transform = clone.GetComponent<Transform>();
        return clone;
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject owner)
    {
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 up => new Vector3(0, 1);
    public Vector3 right => new Vector3(1, 0);
    List<Transform> children = new List<Transform>();

    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// Only lists the child; unlike Unity it sets no parent, so the child does not move with the
    /// parent.
    /// </summary>
    public void SetParent(Transform parent) => parent.children.Add(this);
}

public class MonoBehaviour : Component
{
    public static void print(object message) => Console.WriteLine(message);
    public static GameObject Instantiate(GameObject original) => original.Clone();
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public bool enabled = true;
}

public class Collider2D : Component
{
}

public class BoxCollider2D : Collider2D
{
    public bool isTrigger;
}

public class Collision2D
{
    public Transform transform;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    /// <summary>
    /// Adds the force straight to velocity, ignoring mode and mass, and nothing here moves a body
    /// by its velocity as Unity's physics would.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
}

public class Animator : Component
{
    Dictionary<string, object> parameters = new Dictionary<string, object>();

    public void SetBool(string name, bool value) => parameters[name] = value;
    public void SetFloat(string name, float value) => parameters[name] = value;
    public bool GetBool(string name) => (bool)parameters[name];
    public float GetFloat(string name) => (float)parameters[name];
}
