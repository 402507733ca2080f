/*
 * Drives whole level scenes to check level flow: loading the template and sub-scenes, hazard
 * damage with the health bar and the red flash, game over and restart at the checkpoint, the reset
 * and respawn keys, pausing, and moving on to the next level. Most tests start from Level(), whose
 * object carries the player's rigidbody. They then advance time through Host and read results back
 * through Find, scene queries and counters captured by listeners. The shared Hazard and Checkpoint
 * points are reached with Touch.
 */
using System.Linq;
using GARVILIX.TeamName;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Going by the tests below, touching Hazard costs a life, and touching Checkpoint makes later
    /// restarts and respawns put the player there.
    /// </summary>
    static readonly Vector3 Hazard = new Vector3(10f, 1f, 0f);
    static readonly Vector3 Checkpoint = new Vector3(5f, 1f, 0f);

    /// <summary>
    /// Puts the body at the origin for a step before moving it onto the target. Even a repeated
    /// touch of the same spot therefore starts from elsewhere and counts as a fresh arrival. Each
    /// call runs two physics steps.
    /// </summary>
    static void Touch(Rigidbody rb, Vector3 at)
    {
        rb.position = new Vector3(0f, 1f, 0f);
        Host.Step();
        rb.position = at;
        Host.Step();
    }

    /// <summary>
    /// Listeners go on the shared EventManager instance and are never removed here, so a callback
    /// keeps counting until the test ends.
    /// </summary>
    static void Listen(string name, System.Action callback) => EventManager.Instance.AddEventListener(name, callback);

    /// <summary>
    /// Looks the player up on every read instead of caching it, because restarts and reloads
    /// replace the player object; the old rigidbody then compares equal to null.
    /// </summary>
    static Vector3 PlayerAt => Find<PlayerMovement>().transform.position;

    [Fact]
    public void LevelLoaderAddsTheTemplateOnceAndSubScenesAndPlaysBgm()
    {
        // Counts how often the LevelTemplate setup runs. It must stay at 1 even after the Test
        // scene, and with it the LevelLoader, is loaded a second time.
        int templates = 0;
        Host.AddScene("LevelTemplate", () => templates++);
        Host.AddScene("Props", () => new GameObject("Prop"));
        Scene(() =>
        {
            Scenes.Audio();
            new GameObject("LevelLoader").AddComponent<LevelLoader>().Set("subScenes", new[] { "Props" });
            new GameObject("Music", typeof(MusicPlayer));
        });
        // Menu music starts first so the test can show that loading the level stops it in favour
        // of BGM.
        AudioManager.Instance.Play("BGM_Menu");
        Host.Run(0.2f);
        // Three scenes are loaded: Test, the template and Props. Test stays the active one.
        Assert.Equal(3, SceneManager.sceneCount);
        Assert.True(SceneManager.GetSceneByName("Props").IsValid());
        Assert.Equal("Test", SceneManager.GetActiveScene().name);
        Assert.False(AudioManager.Instance.IsPlaying("BGM_Menu"));
        Assert.True(AudioManager.Instance.IsPlaying("BGM"));
        // A second LevelLoader comes up with the reloaded Test scene. The template count staying
        // at 1 shows it is not added again while already loaded.
        SceneManager.LoadScene("Test", LoadSceneMode.Additive);
        Host.Run(0.2f);
        Assert.Equal(1, templates);
    }

    [Fact]
    public void HazardCostsALifeAndFlashesRedAndDeathEndsTheGame()
    {
        var rb = Level().GetComponent<Rigidbody>();
        var bar = Find<HealthBar>();
        var flash = Find<DamageEffect>().GetComponent<Image>();
        int hits = 0, overs = 0;
        Listen("damage-taken", () => hits++);
        Listen("gameover", () => overs++);
        Touch(rb, Hazard);
        // Lives go from 3 to 2 on the first hit, and one damage event is counted.
        Assert.Equal((1, 2), (hits, bar.GetCurrentLives()));
        float Width(int child) => bar.transform.GetChild(child).GetComponent<Image>().rectTransform.sizeDelta.x;
        Assert.Equal((20f, 40f), (Width(0), Width(1)));
        Assert.True(flash.color.r == 1f && flash.color.a > 0f);
        // After 0.6 s the flash has faded to zero alpha. This also clears the half-second hit
        // cooldown, so the next touch costs a life.
        Host.Run(0.6f);
        Assert.Equal(0f, flash.color.a);
        Touch(rb, Hazard);
        Host.Run(0.6f);
        Touch(rb, Hazard);
        Assert.Equal((0, 1), (bar.GetCurrentLives(), overs));
        // A damage event at zero lives does not raise a second gameover.
        EventManager.Instance.EmitEvent("damage-taken");
        Assert.Equal(1, overs);
        // A trigger box tagged Death ends the game directly, without going through the lives
        // count.
        Scenes.Box("Pit", new Vector3(0f, 1f, -5f), Vector3.one, "Death", true);
        Touch(rb, new Vector3(0f, 1f, -5f));
        Assert.Equal(2, overs);
    }

    [Fact]
    public void HazardTouchesWithinHalfASecondCostOneLife()
    {
        var rb = Level().GetComponent<Rigidbody>();
        var bar = Find<HealthBar>();
        Touch(rb, Hazard);
        Host.Run(0.2f);
        // This touch comes about 0.24 s after the first, inside the half-second window, so lives
        // stay at 2. The next touch comes after more than 0.5 s and costs one.
        Touch(rb, Hazard);
        Assert.Equal(2, bar.GetCurrentLives());
        Host.Run(0.3f);
        Touch(rb, Hazard);
        Assert.Equal(1, bar.GetCurrentLives());
    }

    [Fact]
    public void GameoverShowsTheScreenStopsTimeAndRestartsAtTheCheckpoint()
    {
        var rb = Level().GetComponent<Rigidbody>();
        var screen = Find<GameoverScreen>();
        var ui = screen.transform.GetChild(0).gameObject;
        int deaths = 0;
        Listen("death", () => deaths++);
        // Saves the checkpoint first so the restart has a spot to return to.
        Touch(rb, Checkpoint);
        EventManager.Instance.EmitEvent("gameover");
        Assert.True(ui.activeSelf);
        Assert.Equal(195f / 255f, ui.GetComponent<Image>().color.a, 4);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        // Time scale is still 1 after 0.48 s and drops to 0 one step later, so time stops about
        // half a second after gameover rather than at once.
        Host.Run(0.48f);
        Assert.Equal(1f, Time.timeScale);
        Host.Step();
        Assert.Equal(0f, Time.timeScale);
        // Restart restores time at once and emits death exactly once.
        screen.Restart();
        Assert.Equal((1f, 1), (Time.timeScale, deaths));
        Host.Run(0.1f);
        Assert.True(rb == null && Vector3.Distance(Checkpoint, PlayerAt) < 0.05f);
        // Forward input moves the player along +x after the restart, which shows control works
        // again in the reloaded scene.
        Input.move = new Vector2(0f, 1f);
        Host.Run(0.3f);
        Assert.True(PlayerAt.x > 5.5f);
        // The restart replaced the screen object as well, so it is looked up again before it is
        // used.
        screen = Find<GameoverScreen>();
        EventManager.Instance.EmitEvent("gameover");
        Host.Run(0.5f);
        screen.QuitGame();
        Assert.True(Host.Quitting);
        // MainMenu restores the time scale at once. The menu scene only becomes active on the next
        // step.
        screen.MainMenu();
        Assert.Equal(1f, Time.timeScale);
        Host.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CheckpointSavesTheSpotRaisesItsFlagAndStartsTheReloadThere()
    {
        var rb = Level().GetComponent<Rigidbody>();
        var flag = new GameObject("Flag");
        Scenes.Box("Checkpoint", new Vector3(-5f, 1f, 0f), new Vector3(1f, 2f, 4f), trigger: true)
            .AddComponent<Checkpoint>().Set("flag", flag).Set("playerRotation", new Vector3(10f, 180f, 0f));
        Host.Step();
        rb.position = new Vector3(-5f, 1f, 0f);
        Host.Run(0.5f);
        // Half a second after the player enters the checkpoint, the flag is about halfway up.
        // After about 1.1 s it has settled at 2.1.
        Assert.InRange(flag.transform.position.y, 0.9f, 1.1f);
        Host.Run(0.6f);
        Assert.Equal(2.1f, flag.transform.position.y, 3);
        // A full reload of Level1 still places the player at the saved spot and applies the
        // checkpoint's playerRotation to the camera's pitch and yaw, so the saved data outlives
        // the scene.
        SceneManager.LoadScene("Level1");
        Host.Run(0.1f);
        Assert.True(Vector3.Distance(new Vector3(-5f, 1f, 0f), PlayerAt) < 0.05f);
        var look = Find<PlayerCamera>();
        Assert.Equal((10f, 180f), (look.xRotation, look.yRotation));
    }

    [Fact]
    public void ResetKeyReloadsTheActiveScene()
    {
        var player = Level();
        var loader = Find<LevelLoader>();
        Host.Press("<Keyboard>/r");
        Host.Run(0.1f);
        // Both old references read as null, because the reload destroyed the objects they pointed
        // to.
        Assert.True(loader == null && player == null);
        Assert.NotNull(Find<LevelLoader>());
        Assert.NotNull(GameObject.FindWithTag("Player"));
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RespawnKeyEmitsRespawnOncePerPressAndReturnsToTheCheckpoint()
    {
        Touch(Level().GetComponent<Rigidbody>(), Checkpoint);
        for (int press = 0; press < 2; press++)
        {
            // Each pass adds its own listener with its own counter. The first pass's listener
            // therefore cannot change the second pass's count, and a count of exactly 1 shows one
            // emit per press.
            int respawns = 0;
            Listen("respawn", () => respawns++);
            // Moves the player away from the checkpoint so the return can be seen.
            Find<PlayerMovement>().transform.position = new Vector3(0f, 1f, -5f);
            Host.Step();
            Host.Press("<Keyboard>/t");
            Assert.Equal(1, respawns);
            Host.Run(0.1f);
            Assert.True(Vector3.Distance(Checkpoint, PlayerAt) < 0.05f);
        }
    }

    [Fact]
    public void PauseMessageTogglesTheMenuTimeAndCursor()
    {
        // isPaused is static and outlives a test, so it is cleared first; otherwise the first
        // OnPause could start from a paused state.
        PauseMenu.isPaused = false;
        var player = Level();
        var menu = Find<PauseMenu>().transform.GetChild(0).gameObject;
        // SendMessage calls OnPause on every component of the player object that defines it.
        player.SendMessage("OnPause");
        Assert.True(menu.activeSelf);
        Assert.Equal((0f, CursorLockMode.None, true), (Time.timeScale, Cursor.lockState, Cursor.visible));
        player.SendMessage("OnPause");
        Assert.False(menu.activeSelf);
        Assert.Equal((1f, CursorLockMode.Locked, false), (Time.timeScale, Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void LevelTransitionLaunchesUpThenSwapsToTheNextLevelAtItsSpawn()
    {
        var rb = Level().GetComponent<Rigidbody>();
        var fade = Find<Animator>();
        // Dropping the player at x 30 triggers the transition, which launches it upward within two
        // steps.
        rb.position = new Vector3(30f, 1f, 0f);
        Host.Run(0.04f);
        Assert.True(rb.linearVelocity.y > 8f);
        Host.Run(0.5f);
        Assert.True(SceneManager.GetSceneByName("Level1").IsValid());
        // At 0.54 s the old level is still loaded and the fade has not ended yet.
        Assert.DoesNotContain("End", fade.triggers);
        Host.Run(2f);
        Assert.Equal(new[] { "Start", "End" }, fade.triggers);
        Assert.False(SceneManager.GetSceneByName("Level1").IsValid());
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.True(Vector3.Distance(new Vector3(0f, 1f, 0f), rb.position) < 0.05f);
        // Moving Level2's spawn and then finding the player at (0, 1, 0) in Level3 shows the
        // player goes to the spawn of the level just loaded.
        GameObject.FindWithTag("Spawn").transform.position = new Vector3(0f, 1f, 5f);
        rb.position = new Vector3(30f, 1f, 0f);
        Host.Run(2.5f);
        var loaded = Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name);
        // Only the template and the new level remain loaded; Level2 has been unloaded.
        Assert.Equal(new[] { "LevelTemplate", "Level3" }, loaded);
        Assert.Equal("Level3", SceneManager.GetActiveScene().name);
        Assert.True(Vector3.Distance(new Vector3(0f, 1f, 0f), rb.position) < 0.05f);
    }

    [Fact]
    public void InitialJumpLaunchesOnEachSceneLoadButTheTemplate()
    {
        Host.AddScene("LevelTemplate", () => { });
        Host.AddScene("Level2", () => { });
        Scene(() => { });
        var player = new GameObject("Player", typeof(Rigidbody), typeof(Animator));
        var rb = player.GetComponent<Rigidbody>();
        var fade = player.GetComponent<Animator>();
        // With gravity off, the launch velocity can be read back as exactly 6.
        rb.useGravity = false;
        player.AddComponent<InitialJump>().Set("transition", fade);
        SceneManager.LoadScene("LevelTemplate", LoadSceneMode.Additive);
        Host.Run(0.04f);
        // Loading the template triggers no fade and no launch. The Level2 load that follows does
        // both.
        Assert.Empty(fade.triggers);
        Assert.Equal(0f, rb.linearVelocity.y);
        SceneManager.LoadScene("Level2", LoadSceneMode.Additive);
        Host.Run(0.04f);
        Assert.Equal(new[] { "Start" }, fade.triggers);
        Assert.Equal(6f, rb.linearVelocity.y);
    }
}
