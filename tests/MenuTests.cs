/*
 * Checks menu behaviour: the main menu's screens and which control each one selects, level loading
 * with a progress bar, the level select grid with its locked buttons, a timed scene switch, and
 * how the audio manager deals with an unknown sound. Menu() builds the registered scenes and opens
 * MainMenu, so the Selected and Active helpers read the live EventSystem and active scene.
 */
using System.Linq;
using GARVILIX.TeamName;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static string Selected => EventSystem.current.currentSelectedGameObject.name;

    static string Active => SceneManager.GetActiveScene().name;

    // "Intro" first, so MainMenu has build index 1.
    static MainMenu Menu()
    {
        Host.AddScene("Intro", () => { });
        Scenes.Register();
        Host.Load("MainMenu");
        // Clears the selection before the step, so Selected then shows what the menu picked
        // itself.
        EventSystem.current.SetSelectedGameObject(null);
        Host.Step();
        return Find<MainMenu>();
    }

    static void Click(System.Action go, string first)
    {
        // Waits 0.6 s before each action, then checks that the click sound plays and that the new
        // screen selects its first control.
        Host.Run(0.6f);
        go();
        Assert.True(AudioManager.Instance.IsPlaying("UI_ButtonClick"));
        Assert.Equal(first, Selected);
    }

    [Fact]
    public void MainMenuPlaysMusicSwitchesScreensLoadsWithProgressAndQuits()
    {
        var menu = Menu();
        var audio = AudioManager.Instance;
        Assert.Equal("PlayButton", Selected);
        Assert.True(audio.IsPlaying("BGM_MenuWaves") && audio.IsPlaying("BGM_Menu"));
        Click(menu.GoToSettings, "BackButton");
        Click(menu.GoToLevelSelect, "Grid");
        Click(menu.BackToMain, "PlayButton");

        var bar = menu.scrollbar;
        var text = menu.progressText;
        // LoadLevel stops both menu tracks at once. After 0.04 s the bar is a third full while
        // MainMenu is still active, and a further 0.1 s finishes the load into Level1.
        menu.LoadLevel(1);
        Assert.False(audio.IsPlaying("BGM_MenuWaves") || audio.IsPlaying("BGM_Menu"));
        Host.Run(0.04f);
        Assert.Equal(1 / 3f, bar.size, 0.001f);
        Assert.StartsWith("33.3", text.text);
        Assert.Equal("MainMenu", Active);
        Host.Run(0.1f);
        Assert.Equal(1f, bar.size);
        Assert.Equal("100%", text.text);
        Assert.Equal("Level1", Active);

        menu.QuitGame();
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void LevelSelectNumbersButtonsLocksTheRestAndLoadsTheClickedLevel()
    {
        var loading = Menu().scrollbar.transform.parent.gameObject;
        var select = loading.transform.parent.GetChild(2).gameObject;
        var grid = select.transform.GetChild(0);
        Assert.Equal(10, grid.childCount);
        var blue = new Color(59f / 255f, 95f / 255f, 197f / 255f);
        for (int i = 0; i < 10; i++)
        {
            var button = grid.GetChild(i);
            Assert.Equal((i + 1).ToString(), button.GetChild(0).GetComponent<TMP_Text>().text);
            // Buttons 1 to 5 are clickable with blue outlines; buttons 6 to 10 are locked and
            // grey.
            Assert.Equal(i < 5, button.GetComponent<Button>().interactable);
            Assert.Equal(i < 5 ? blue : Color.gray, button.GetComponent<Outline>().effectColor);
        }

        // The third button is labelled 3: clicking it swaps the select screen for the loading
        // screen and ends in Level3.
        Host.Click(grid.GetChild(2).GetComponent<Button>());
        Assert.True(!select.activeSelf && loading.activeSelf);
        Assert.False(AudioManager.Instance.IsPlaying("BGM_Menu"));
        Host.Step();
        Assert.Equal("MainMenu", Active);
        Host.Run(0.1f);
        Assert.Equal("Level3", Active);
    }

    [Fact]
    public void SceneSwitchLoadsBuildIndexZeroAfterTheDelay()
    {
        Host.AddScene("First", () => { });
        // The switch loads build index 0, which is First here. With a 1 s delay, the scene is
        // unchanged at 0.9 s and has switched by 1.1 s.
        Scene(() => new GameObject("Switch").AddComponent<SceneSwitchAfterSeconds>().delayInSeconds = 1f);
        Host.Run(0.9f);
        Assert.Equal("Test", Active);
        Host.Run(0.2f);
        Assert.Equal("First", Active);
    }

    [Fact]
    public void AnUnknownSoundOnlyWarnsAndLeavesTheOthersPlaying()
    {
        Scene(() => Scenes.Audio());
        var audio = AudioManager.Instance;
        audio.Play("BGM");
        audio.Play("Nope");
        // The unknown name only logs this single warning, and BGM is the only sound playing
        // afterwards.
        Assert.Equal(new[] { "Warning: Sound: Nope not found" }, Host.Logs);
        Assert.Equal(new[] { "BGM" }, Scenes.SoundNames.Where(audio.IsPlaying));
    }
}
