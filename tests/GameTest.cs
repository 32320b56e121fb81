using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game in a folder of its own for the saved PlayerPrefs and courses; the promo
/// fetch goes to a closed local port unless a test serves it.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "minigolf-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
        Application.targetFrameRate = 60;
        Engine.Reset();
    }

    /// <summary>A new start of the game; what was saved stays.</summary>
    protected void Start(bool consent = true)
    {
        if (consent) PlayerPrefs.SetInt(GDPRControl.GDPR_KEY, 1);
        Ad.interstitial = null;
        Player.Start();
    }

    protected void Run(params string[] commands)
    {
        foreach (string c in commands) Player.Run(c);
    }

    protected static string Screen => Player.Screen();
    protected static bool Printed(string text) => Engine.output.Any(l => l.Contains(text));
    protected static T Find<T>(string name) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(dataPath, true);
    }
}
