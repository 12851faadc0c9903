using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from the host's scenes, with its own PlayerPrefs file and a fixed seed, and
/// drives it as a player would.
/// </summary>
static class Play
{
    public static string PrefsPath;

    // A fresh engine and PlayerPrefs file; the scene loads with Load, so that prefs can be set first.
    public static void Fresh(int seed = 1)
    {
        Engine.Reset();
        if (PrefsPath != null)
            File.Delete(PrefsPath);
        PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsPath);
        BGScroller.isCrazy = false;
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
    }

    public static string Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
        return Screen.Show();
    }

    public static string Scene(string scene, int seed = 1)
    {
        Fresh(seed);
        return Load(scene);
    }

    public static string Do(string line)
    {
        return Commands.Execute(line);
    }

    public static T Get<T>(string name)
    {
        return Engine.Objects.First(go => go.name == name).GetComponent<T>();
    }

    public static GameController Game
    {
        get { return Get<GameController>("GameController"); }
    }

    public static GameObject Player
    {
        get { return GameObject.FindWithTag("Player"); }
    }

    public static int Count(string tag)
    {
        return Engine.Objects.Count(go => go.activeInHierarchy && go.tag == tag);
    }

    // Takes the ship's collider away, so that a long fight does not end at the first rock.
    public static void Invulnerable()
    {
        UnityEngine.Object.Destroy(Player.GetComponent<Collider>());
    }

    public static bool RunUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
            Engine.Frame();
        return done();
    }

    public static bool ShowsUntil(string text, float seconds)
    {
        return RunUntil(() => Screen.Show().Contains(text), seconds);
    }

    public static GameObject Spawn(int hazard, Vector3 position)
    {
        return UnityEngine.Object.Instantiate(Game.hazards[hazard], position, Quaternion.identity);
    }
}
