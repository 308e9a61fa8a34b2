using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Tests build the example's scenes and step the stand-in's player loop.
public abstract class GameTest
{
    // The settings as when the game scene is started directly.
    protected GameTest()
    {
        WindowManager.CurrentTheme = WindowManager.LevelTheme.Gothic;
        // These statics outlive a test, so each test starts from no colours and zero distance and
        // difficulty.
        WindowManager.PlayerColor = WindowManager.CloudColor = default;
        WindowManager.CameraDistance = WindowManager.Difficulty = 0;
        WindowManager.AndroidVersion = false;
    }

    // The game scene before its first frame, the instructions already seen.
    protected static void BootGame()
    {
        Engine.Boot(Scenes.Build, 3);
        PlayerPrefs.SetInt("Instructions", 1);
    }

    protected static void StartGame()
    {
        BootGame();
        Engine.Frame();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    protected static GameObject Get(string name) => Scenes.Get(name);
    protected static T Get<T>(string name) => Scenes.Get(name).GetComponent<T>();

    protected static void Near(Color expected, Color actual)
    {
        // Only r, g and b are compared, to three decimals; alpha is ignored.
        Assert.Equal(expected.r, actual.r, 3);
        Assert.Equal(expected.g, actual.g, 3);
        Assert.Equal(expected.b, actual.b, 3);
    }
}
