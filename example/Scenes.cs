// The scenes of the build list, filled as their scene files would be: the objects, their
// components and their serialized fields. Clips and art are blank placeholders.
using System;
using GARVILIX.TeamName;
using StarterAssets;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    public const int GroundLayer = 6;

    public static readonly string[] SoundNames =
    {
        "BGM_MenuWaves", "BGM_Menu", "UI_ButtonClick", "BGM", "SFX_Footsteps", "SFX_Lunge", "SFX_Saws", "SFX_MissileSound",
    };

    // Build index 0 is the menu, then the levels, then the template that every level loads.
    public static void Register()
    {
        Host.AddScene("MainMenu", MainMenu);
        for (int n = 1; n <= 3; n++)
        {
            int level = n;
            Host.AddScene("Level" + level, () => Level(level));
        }
        Host.AddScene("LevelTemplate", LevelTemplate);
    }

    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject Box(string name, Vector3 position, Vector3 size, string tag = "Untagged", bool trigger = false)
    {
        var go = new GameObject(name, typeof(BoxCollider)) { tag = tag };
        go.transform.position = position;
        var box = go.GetComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    public static AudioManager Audio()
    {
        var sounds = Array.ConvertAll(SoundNames, name => new Sound
        {
            name = name, clip = new AudioClip(name, 0.5f), volume = 1f, pitch = 1f, loop = name.StartsWith("BGM"),
        });
        return new GameObject("AudioManager").AddComponent<AudioManager>().Set("sounds", sounds);
    }

    // A button's On Click entry, as the scene file holds it.
    static void Wire(GameObject button, UnityAction call) => button.GetComponent<Button>().onClick.AddListener(call);

    static void MainMenu()
    {
        new GameObject("EventSystem", typeof(EventSystem));
        Audio();
        var canvas = new GameObject("Canvas").transform;
        var mainScreen = Make("MainMenuScreen", canvas);
        var play = Make("PlayButton", mainScreen.transform, typeof(Button));
        var back = Make("BackButton", Make("SettingsScreen", canvas).transform, typeof(Button));
        var levelSelect = Make("LevelSelectScreen", canvas);
        var grid = Make("Grid", levelSelect.transform);
        var loading = Make("LoadingScreen", canvas);
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>()
            .Set("mainMenuFirst", play).Set("settingMenuFirst", back).Set("levelSelectMenuFirst", grid);
        Wire(play, menu.GoToLevelSelect);
        Wire(Make("SettingsButton", mainScreen.transform, typeof(Button)), menu.GoToSettings);
        Wire(Make("QuitButton", mainScreen.transform, typeof(Button)), menu.QuitGame);
        Wire(back, menu.BackToMain);
        menu.scrollbar = Make("ProgressBar", loading.transform, typeof(Scrollbar)).GetComponent<Scrollbar>();
        menu.progressText = Make("ProgressText", loading.transform, typeof(TMP_Text)).GetComponent<TMP_Text>();
        loading.SetActive(false);

        var levelButton = Host.Prefab(() =>
        {
            var root = new GameObject("LevelButton", typeof(Button), typeof(Outline), typeof(LevelSelect));
            var label = Make("Text", root.transform, typeof(TMP_Text)).GetComponent<TMP_Text>();
            root.GetComponent<LevelSelect>().Set("levelText", label)
                .Set("outline", root.GetComponent<Outline>()).Set("button", root.GetComponent<Button>());
            return root;
        });
        new GameObject("LevelSelectManager").AddComponent<LevelSelectManager>()
            .Set("levelButtonPrefab", levelButton).Set("gridParent", grid.transform).Set("loadingScreen", loading)
            .Set("levelSelectScreen", levelSelect).Set("mainMenuScreen", mainScreen).Set("mainMenuScript", menu);
    }

    // Along +X, the way the player faces at the start: checkpoint, hazard, trampoline, exit.
    static void Level(int number)
    {
        new GameObject("LevelLoader").AddComponent<LevelLoader>().Set("subScenes", new string[0]);
        new GameObject("Music", typeof(MusicPlayer));
        Box("Ground", new Vector3(20f, -0.5f, 0f), new Vector3(60f, 1f, 20f)).layer = GroundLayer;
        new GameObject("Spawn") { tag = "Spawn" }.transform.position = new Vector3(0f, 1f, 0f);
        var flag = new GameObject("Flag");
        flag.transform.position = new Vector3(5f, 0f, 2f);
        Box("Checkpoint", new Vector3(5f, 1f, 0f), new Vector3(1f, 2f, 4f), trigger: true)
            .AddComponent<Checkpoint>().Set("flag", flag).Set("playerRotation", new Vector3(0f, 90f, 0f));
        Box("Hazard", new Vector3(10f, 0.5f, 0f), new Vector3(1f, 1f, 4f), "Hazard", true);
        Box("Trampoline", new Vector3(16f, 0.1f, 0f), new Vector3(1f, 0.2f, 4f), "Trampoline", true);
        Box("LevelTransition", new Vector3(30f, 1f, 0f), new Vector3(1f, 4f, 4f), "LevelTransition", true);
    }

    static void LevelTemplate()
    {
        new GameObject("EventManager", typeof(EventManager));
        new GameObject("EventSystem", typeof(EventSystem));
        new GameObject("CheckpointManager", typeof(CheckpointManager));
        var hud = new GameObject("Canvas").transform;
        var transition = Make("Transition", hud, typeof(Animator)).GetComponent<Animator>();

        var player = new GameObject("Player", typeof(Rigidbody), typeof(CapsuleCollider), typeof(AudioSource),
            typeof(StarterAssetsInputs), typeof(CameraEffect), typeof(PlayerMovement), typeof(ForwardLunge),
            typeof(PlayerGrapple), typeof(Jetpack), typeof(DeathHandler), typeof(RealTrampoline),
            typeof(LevelTransitionJump), typeof(PlayerPause)) { tag = "Player" };
        player.transform.position = new Vector3(0f, 1f, 0f);
        var orientation = Make("Orientation", player.transform).transform;
        var cam = Make("Camera", player.transform, typeof(Camera), typeof(PlayerCamera));
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0f, 0.6f, 0f);
        var look = cam.GetComponent<PlayerCamera>().Set("input", player.GetComponent<StarterAssetsInputs>());
        look.sensX = look.sensY = 100f;
        look.orientation = orientation;
        player.GetComponent<CameraEffect>().camera = cam.GetComponent<Camera>();
        var movement = player.GetComponent<PlayerMovement>();
        movement.moveSpeed = 5f;
        movement.sprintSpeed = 8f;
        movement.groundDrag = 5f;
        movement.jumpForce = 6f;
        movement.doubleJumpForce = 5f;
        movement.jumpCooldown = 0.25f;
        movement.airMultiplier = 0.4f;
        movement.orientation = orientation;
        movement.whatIsGround = 1 << GroundLayer;
        player.GetComponent<ForwardLunge>().Set("force", 40f).Set("playerCameraRoot", cam.transform).Set("playerCapsule", orientation);
        player.GetComponent<RealTrampoline>().Set("speed", 10f);
        player.GetComponent<LevelTransitionJump>().Set("speed", 1f).Set("transition", transition);
        new GameObject("InputManager", typeof(InputManager));

        var lives = Make("HealthBar", hud, typeof(HealthBar));
        lives.GetComponent<HealthBar>().Set("width", 20).Set("maxLives", 3)
            .Set("under", Make("Under", lives.transform, typeof(Image)).GetComponent<Image>())
            .Set("over", Make("Over", lives.transform, typeof(Image)).GetComponent<Image>());
        var flash = Make("DamageEffect", hud, typeof(Image), typeof(DamageEffect));
        flash.GetComponent<DamageEffect>().Set("effect", flash.GetComponent<Image>());
        var fuel = Make("FuelBar", hud, typeof(Image), typeof(JetpackFuelBar));
        fuel.GetComponent<JetpackFuelBar>().Set("fuelFill", fuel.GetComponent<Image>()).Set("jetpack", player.GetComponent<Jetpack>());
        var gameover = Make("Gameover", hud, typeof(GameoverScreen));
        var gameoverUi = Make("GameoverUI", gameover.transform, typeof(Image));
        var restart = Make("RestartButton", gameoverUi.transform, typeof(Button));
        var screen = gameover.GetComponent<GameoverScreen>().Set("GameoverScreenUI", gameoverUi)
            .Set("overlay", gameoverUi.GetComponent<Image>()).Set("Default", restart);
        Wire(restart, screen.Restart);
        Wire(Make("MainMenuButton", gameoverUi.transform, typeof(Button)), screen.MainMenu);
        Wire(Make("QuitButton", gameoverUi.transform, typeof(Button)), screen.QuitGame);
        var pause = Make("Pause", hud, typeof(PauseMenu));
        var pauseUi = Make("PauseUI", pause.transform);
        pauseUi.SetActive(false);
        pause.GetComponent<PauseMenu>().Set("pauseMenu", pauseUi);
    }
}
