using UnityEngine;
using Xunit;

// PlayerPrefs, Global and the Instance singletons are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install, with time running and ship 0 selected.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Global.TrainSelect = 0;
        for (int i = 0; i < Global.ships.Length; i++)
        {
            Global.ships[i].selectedcolor = 0;
        }
    }

    /// <summary>
    /// A race on that level after the first, so the control picker stays shut.
    /// </summary>
    protected static AwakeInst Race(int level = 1)
    {
        PlayerPrefs.SetInt("levelCurrent", level);
        PlayerPrefs.SetInt("Upravlene", 1);
        AwakeInst race = Scenes.Race();
        Engine.Frame();
        return race;
    }

    protected static void Laps(Component car, int laps)
    {
        for (int i = 0; i < laps * Scenes.Checkpoints; i++)
        {
            Scenes.Pass(car, i % Scenes.Checkpoints);
        }
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
    }
}
