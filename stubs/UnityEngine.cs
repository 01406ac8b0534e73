// Plain stand-in for the Unity engine: only the members that the scripts and Scene.cs call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
public struct LayerMask { }
public struct RaycastHit { }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 forward => new(0, 0, 1);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
    public static Vector3 operator *(Vector3 v, float d) => new(v.x * d, v.y * d, v.z * d);
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new(x, y, z) };
    static (float, float) Turn(float u, float w, float r) => (u * MathF.Cos(r) - w * MathF.Sin(r), u * MathF.Sin(r) + w * MathF.Cos(r));

    // about z, then x, then y, left-handed as in Unity
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 e = q.eulerAngles * (1 / Mathf.Rad2Deg);
        (v.x, v.y) = Turn(v.x, v.y, e.z);
        (v.y, v.z) = Turn(v.y, v.z, e.x);
        (v.z, v.x) = Turn(v.z, v.x, e.y);
        return v;
    }
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

    // one frame of a critically damped spring towards target, from its nearer side
    public static float SmoothDampAngle(float current, float target, ref float velocity, float smoothTime)
    {
        // Unity approximates this exponential with a polynomial and stops any overshoot at the
        // target; this stub does neither.
        float d = ((current - target) % 360 + 540) % 360 - 180, w = 2 / smoothTime, t = Time.deltaTime;
        float k = velocity + w * d, e = MathF.Exp(-w * t);
        velocity = (velocity - w * k * t) * e;
        return current - d + (d + k * t) * e;
    }
}

public static class Time { public static float deltaTime = 1f / 60; }

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
}

public class GameObject
{
    public static Dictionary<string, GameObject> tags = new();
    public Transform transform;
    List<Component> components = new();
    public GameObject() => transform = AddComponent<Transform>();
    public static GameObject FindGameObjectWithTag(string tag) => tags.GetValueOrDefault(tag);
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Unity runs Awake when a component is added and adds any RequireComponent type; this stub
    /// does neither.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new() { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>
    /// Only non-public instance methods are found, and a component without the method is skipped;
    /// Unity also calls public methods and by default logs an error when nothing receives the
    /// message.
    /// </summary>
    public void SendMessage(string methodName) =>
        components.ForEach(c => c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(c, null));
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 eulerAngles => rotation.eulerAngles;
}

// on flat ground at y = 0
public class CharacterController : Component
{
    public bool isGrounded;

    public void Move(Vector3 motion)
    {
        Vector3 p = transform.position;
        transform.position = new(p.x + motion.x, MathF.Max(p.y + motion.y, 0), p.z + motion.z);
        isGrounded = transform.position.y == 0;
    }
}
