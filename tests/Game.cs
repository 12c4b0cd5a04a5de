using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a fresh install, and keeps what it prints.
/// </summary>
static class Game
{
    static StringWriter output;
    static readonly Dictionary<FieldInfo, object> firstStatics = new Dictionary<FieldInfo, object>();

    public static string Log => output.ToString();

    public static void Start(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, string scene = null)
    {
        Host.Reset();
        // The scripts' statics outlive a scene load, as in Unity; a new run starts them as they
        // were first.
        if (firstStatics.Count == 0)
            foreach (Type type in typeof(Constants).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                    firstStatics[field] = field.GetValue(null);
        foreach (var first in firstStatics)
            first.Key.SetValue(null, first.Value == null || first.Value is string || first.Key.FieldType.IsValueType ? first.Value : Activator.CreateInstance(first.Key.FieldType));
        output = new StringWriter();
        Host.Out = output;
        Host.SetPlatform(platform);
        Scenes.Register();
        Load("MainMenu");
        if (scene != null)
            Load(scene);
    }

    public static void Load(string scene)
    {
        int start = output.ToString().Length;
        SceneManager.LoadScene(scene);
        Host.Frame();
        Host.Frame();
        Xunit.Assert.DoesNotContain("[error]", Log.Substring(start));
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            int start = Log.Length;
            Player.Do(command);
            Xunit.Assert.DoesNotContain("[error]", Log.Substring(start));
        }
    }

    /// <summary>
    /// Moves on through the game play stages, as the Next button does once the spa is done.
    /// </summary>
    public static void NextStages(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Get<ActivityMaanger>("Managers").NextActivity();
            Do("wait 1");
        }
    }

    public static int Count(string line)
    {
        return Log.Split('\n').Count(l => l == line);
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name);
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// What the player sees now, as the example's show prints it.
    /// </summary>
    public static string Screen()
    {
        int start = Log.Length;
        Host.Show();
        return Log.Substring(start);
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
