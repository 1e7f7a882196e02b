/*
 * Resets and boots the game for each test, and sends it text commands. Reset clears every writable
 * static field in the game's assembly, reruns each type's static constructor and then empties the
 * engine. Start and StartFrom follow the reset with a host boot. Restart ends the host into a new
 * temp prefs file and boots again from that file. Test parallelization is off because every test
 * shares these statics.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the app afresh for each test: the game's statics as at first start, an empty engine.
public static class Fresh
{
    public static void Reset()
    {
        foreach (Type type in typeof(CSGameManager).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition)
            {
                continue;
            }
            // SetValue with null stores each field type's default, so value-type fields become
            // zero or false. Const and readonly fields are left for the rerun initializer.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, null);
                }
            }
            if (type.TypeInitializer != null)
            {
                // The runtime runs a static constructor only once per type. A dynamic method that
                // skips visibility checks emits a direct call to it, so the initial values are
                // assigned again.
                DynamicMethod init = new DynamicMethod("Init", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = init.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                ((Action)init.CreateDelegate(typeof(Action)))();
            }
        }
        Engine.Reset();
    }

    public static void Start()
    {
        Reset();
        Host.Start(null);
    }

    public static void StartFrom(string prefsFile)
    {
        Reset();
        Host.Start(prefsFile);
        // The temp prefs file is deleted after the host has started from it, and FilePath is
        // cleared first.
        PlayerPrefs.FilePath = null;
        File.Delete(prefsFile);
    }

    // Quits the app, which saves its prefs, and starts it again from them.
    public static void Restart()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "fresh-" + Guid.NewGuid() + ".prefs");
        Host.End();
        StartFrom(PlayerPrefs.FilePath);
    }

    public static string Run(params string[] lines)
    {
        string answer = null;
        foreach (string line in lines)
        {
            answer = Host.Run(line);
        }
        return answer;
    }

    public static void Frames(float seconds)
    {
        // The 0.001 margin absorbs float drift. Frames(1) takes 30 steps of 1/30, not 31 when the
        // running sum lands just below 1.
        for (float t = 0; t < seconds - 0.001f; t += 1f / 30f)
        {
            Engine.Step(1f / 30f);
        }
    }

    public static T Make<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }
}
