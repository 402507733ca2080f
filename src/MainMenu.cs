/*
 * Runs the main menu. It plays the menu music, moves controller and keyboard focus between
 * submenus, and loads a level asynchronously while a scrollbar and text label show the progress.
 * The load handlers stop both menu tracks before starting a coroutine, which updates the progress
 * display every frame until the operation finishes.
 */
using System.Collections;
using GARVILIX.TeamName;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
public class MainMenu : MonoBehaviour
{
    public Scrollbar scrollbar;
    public TMP_Text progressText;
    private AudioManager audioManager;
    [Header("First Selections")]
    [SerializeField]
    private GameObject mainMenuFirst;
    [SerializeField]
    private GameObject settingMenuFirst;

    [SerializeField]
    private GameObject levelSelectMenuFirst;

    void Start()
    {
        audioManager = AudioManager.Instance;
        EventSystem.current.SetSelectedGameObject(mainMenuFirst);
        audioManager.Play("BGM_MenuWaves");
        audioManager.Play("BGM_Menu");
    }

    void OnEnable()
    {
        // Selecting again on enable restores navigation focus whenever the menu object is shown
        // again.
        EventSystem.current.SetSelectedGameObject(mainMenuFirst);
    }
    
    void Update()
    {
        
    }

    /// <summary>
    /// sceneIndex is an offset from the active scene's build index, not an absolute index. From
    /// index 0, LoadLevel(2) loads build index 2, but from index 1 it loads 3.
    /// </summary>
    public void LoadLevel(int sceneIndex)
    {
        audioManager.Stop("BGM_MenuWaves");
        audioManager.Stop("BGM_Menu");
        StartCoroutine(LoadAsynchronously(sceneIndex));
    }
    public void LoadLevelName(string sceneName)
    {
        audioManager.Stop("BGM_MenuWaves");
        audioManager.Stop("BGM_Menu");
        StartCoroutine(LoadAsynchronously(sceneName));
    }
    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + sceneIndex);
        while (!operation.isDone)
        {
            // Unity's load progress stays at 0.9 until the scene activates, so dividing by 0.9
            // maps that point to full. For example, progress 0.45 sets the bar to 0.5 and the text
            // to "50%".
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            scrollbar.size = progress;
            progressText.text = (progress *100).ToString() +"%";
            yield return null;
        }
    }
    IEnumerator LoadAsynchronously(string sceneName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        while (!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            scrollbar.size = progress;
            progressText.text = (progress *100).ToString() +"%";
            yield return null;
        }
    }
    public void QuitGame()
    {
        Debug.Log("Quit");
        Application.Quit();
    }
    /// <summary>
    /// This plays a click and moves navigation focus to the submenu's first element. It does not
    /// show or hide any panel itself.
    /// </summary>
    public void GoToSettings()
    {
        audioManager.Play("UI_ButtonClick");
        EventSystem.current.SetSelectedGameObject(settingMenuFirst);
    }
    public void BackToMain()
    {
        audioManager.Play("UI_ButtonClick");
        EventSystem.current.SetSelectedGameObject(mainMenuFirst);
    }

    public void GoToLevelSelect()
    {
        audioManager.Play("UI_ButtonClick");
        EventSystem.current.SetSelectedGameObject(levelSelectMenuFirst);
    }
}
