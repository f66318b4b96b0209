using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Each test starts a new install and game session: no prefs, time running, ads watched to the end,
/// and the one continue of the run still available.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Advertisement.result = ShowResult.Finished;
        typeof(DeathMenu).GetField("canContinue", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
    }

    /// <summary>What the action prints.</summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static GameObject Tagged(string tag) => GameObject.FindWithTag(tag);
}
