using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep static singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads scene 0 through the host's builder, with a save folder of its own; every test ends with no exception logged.
public abstract class Play : IDisposable
{
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "stall-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
        EngineLoop.Exceptions.Clear();
        Time.timeScale = 1;
        UnityEngine.Random.InitState(7);
        for (int i = 0; i < Mianban.ytlist.Count; i++) Mianban.ytlist[i] = new Yltype();
        SceneManager.Register(0, Scene0.Build);
        SceneManager.LoadScene(0);
        EngineLoop.Frame();
    }

    public void Dispose()
    {
        Assert.Empty(EngineLoop.Exceptions);
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    // The n-th script of that type in hierarchy order, as the host's `Type#n`.
    protected static T C<T>(int n = 0) where T : Component => (T)Program.Comp(typeof(T).Name + "#" + n);

    protected static GameManager gm => GameManager._instance;
    protected static UiManager um => UiManager._instance;
    protected static string Msg => Xinxi_ui._instance.text.text;

    // A new game in mode 0 free, 1 easy, 2 hard, from the title screen.
    protected static void NewGame(int mode)
    {
        um.Difficulty_choose(0);
        gm.Star(mode);
        EngineLoop.Frame();
    }
}
