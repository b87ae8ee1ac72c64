// Each test starts from a clean state and plays the example's scenes with the example's own commands.
using PelderixAdSdk;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    /// <summary>
    /// Clears saved prefs, time scale, the level and the ad call log before the scene command, so
    /// each test starts from the same state whatever ran before.
    /// </summary>
    protected static void Load(string scene, int level = 0)
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        MyGameConstants.currentLevel = level;
        MelrovikAds.calls.Clear();
        Run("scene " + scene);
    }

    protected static void Run(params string[] lines)
    {
        // Each line goes to Program.Run in the order given, one command per string.
        foreach (var line in lines) Program.Run(line);
    }

    protected static GameObject Find(string name) => Engine.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static bool Active(string name) => Find(name).activeInHierarchy;
    /// <summary>
    /// Looks up the object named GameHandler again on every access.
    /// </summary>
    protected static Gamehandler Handler => Get<Gamehandler>("GameHandler");
}
