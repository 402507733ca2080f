// The example: plays Unity's part. It opens the menu, clicks Play, then level 1, and plays a few
// seconds with scripted input, printing what the game logs and, each second, the player's state.
using System.Linq;
using GARVILIX.TeamName;
using StarterAssets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Host.Reset();
Scenes.Register();
Host.Load("MainMenu");
Host.Run(0.5f);
Status("menu");

var play = EventSystem.current.currentSelectedGameObject;
System.Console.WriteLine($"[click] {play.name}");
Host.Click(play.GetComponent<Button>());
Status($"level select, {EventSystem.current.currentSelectedGameObject.name} selected");

var progress = Object.FindObjectOfType<MainMenu>().progressText;
System.Console.WriteLine("[click] level 1");
Host.Click(Object.FindObjectOfType<LevelSelect>().GetComponent<Button>());
string shown = null;
for (int i = 0; i < 100 && !SceneManager.GetSceneByName("LevelTemplate").IsValid(); i++)
{
    Host.Step();
    if (progress.text != shown) System.Console.WriteLine($"[loading] {shown = progress.text}");
}
Host.Step();
var input = Object.FindObjectOfType<StarterAssetsInputs>();

for (int frame = 1; frame <= 300; frame++)
{
    float t = frame * 0.02f;
    input.look = t <= 0.9f ? new Vector2(0f, 1f) : Vector2.zero;
    input.move = t > 0.2f && t < 5f ? new Vector2(0f, 1f) : Vector2.zero;
    input.jump = t > 1.5f && t < 1.6f;
    if (frame == 125) Host.Press("<Keyboard>/e");
    Host.Step();
    if (frame % 50 == 0 || frame == 126) Status($"{t:0.00} s");
}

static void Status(string when)
{
    var player = GameObject.FindWithTag("Player");
    var lives = Object.FindObjectOfType<HealthBar>();
    var playing = Scenes.SoundNames.Where(s => AudioManager.Instance.IsPlaying(s));
    System.Console.WriteLine($"[{when}] scene {SceneManager.GetActiveScene().name}, "
        + (player != null ? $"player at {player.transform.position}, lives {lives.GetCurrentLives()}, " : "")
        + $"checkpoint {(CheckpointManager.Instance != null ? CheckpointManager.Instance.GivePosition().ToString() : "none")}, "
        + $"playing [{string.Join(", ", playing)}]");
}
