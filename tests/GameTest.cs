using System;
using StarterAssets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh stand-in, with the example's scenes or one built in the test.
public abstract class GameTest
{
    protected GameTest() => Host.Reset();

    // Registers a scene filled by build and opens it, as the player opens its first scene.
    protected static void Scene(Action build)
    {
        Host.AddScene("Test", build);
        Host.Load("Test");
    }

    // The example's menu, then Level1 as the level select loads it, LevelTemplate in and the
    // player standing on the ground.
    protected static GameObject Level()
    {
        Scenes.Register();
        Host.Load("MainMenu");
        SceneManager.LoadScene("Level1");
        Host.Run(0.2f);
        return GameObject.FindWithTag("Player");
    }

    protected static StarterAssetsInputs Input => Find<StarterAssetsInputs>();

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
