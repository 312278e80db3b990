using System.IO;
using UnityEngine;
using Xunit;

// The engine's stand-in keeps one scene and one input, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh scene "Main", built and run as the example does, with its own
/// saved settings.
/// </summary>
public abstract class SceneTest
{
    protected static readonly string Prefs = Path.Combine(Path.GetTempPath(), "scene-test-prefs.txt");

    protected SceneTest()
    {
        File.Delete(Prefs);
        PlayerPrefs.FilePath = Prefs;
        Host.Quitting = false;
        Example.Start();
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
