using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine stand-in and the game's statics back at their first values,
/// as after a new start of the game.
/// </summary>
public abstract class GameTest
{
    static List<(FieldInfo field, object value)> firstValues;

    protected GameTest()
    {
        UnityHost.Reset();
        if (firstValues == null)
        {
            firstValues = new List<(FieldInfo, object)>();
            foreach (Type t in typeof(GameManager).Assembly.GetTypes())
                if (!t.ContainsGenericParameters)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsLiteral && !f.IsInitOnly) firstValues.Add((f, Copy(f.GetValue(null))));
        }
        foreach (var (field, value) in firstValues) field.SetValue(null, Copy(value));
    }

    // Arrays and collections are copied so that a test's changes never reach the kept first values.
    static object Copy(object value)
    {
        if (value is Array a)
        {
            Array c = (Array)a.Clone();
            for (int i = 0; i < c.Length; i++) if (c.GetValue(i) is Array) c.SetValue(Copy(c.GetValue(i)), i);
            return c;
        }
        if (value is ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    /// <summary>A GameObject holding a new T, as a scene would.</summary>
    protected static T Make<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    /// <summary>Boots the game as its first scene does: GameManager and AndroidManger objects.</summary>
    protected static void Boot()
    {
        Make<GameManager>();
        Make<AndroidManger>();
    }

    protected static void Tap(Vector2 at)
    {
        UnityHost.SetTouches(new Touch(0, TouchPhase.Began, at));
        UnityHost.Frame();
        UnityHost.SetTouches(new Touch(0, TouchPhase.Ended, at));
        UnityHost.Frame();
    }

    protected static void NoErrors()
    {
        Assert.Empty(UnityHost.Errors);
    }
}
