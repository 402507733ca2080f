/*
 * Shows the game-over UI when the gameover event fires, darkens it with an overlay, frees the
 * cursor, and freezes time after a short delay. Its buttons restart through the death event, load
 * MainMenu, or quit. Both Restart and MainMenu set timeScale back to 1 first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GARVILIX.TeamName
{
    public class GameoverScreen : MonoBehaviour
    {
        [SerializeField] private GameObject GameoverScreenUI;
        [SerializeField] private Image overlay;
        [SerializeField] private float opacity = 195.0f;
        [Header("First Selection")]
        [SerializeField] private GameObject Default;

        private void Start()
        {
            EventManager.Instance.AddEventListener("gameover", Gameover);
            EventSystem.current.SetSelectedGameObject(Default);
            GameoverScreenUI.SetActive(false);
        }
        private void Gameover()
        {
            Debug.Log("Game over");
            GameoverScreenUI.SetActive(true);

            // opacity is on a 0–255 scale, so the default of 195 gives an alpha of about 0.76.
            overlay.color = new Color(0, 0, 0, opacity / 255.0f);

            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            StartCoroutine(StopTime());
        }
        IEnumerator StopTime()
        {
            // WaitForSeconds counts scaled time, so the 0.5 s wait finishes before timeScale is
            // set to 0.
            yield return new WaitForSeconds(0.5f);
            Time.timeScale = 0;
        }

        public void QuitGame()
        {
            Application.Quit();
            Debug.Log("Quit");
        }

        public void Restart()
        {
            // timeScale is global and survives scene loads, so it has to be restored before the
            // death event triggers the reload.
            Time.timeScale = 1.0f;
            EventManager.Instance.EmitEvent("death");
        }

        public void MainMenu()
        {
            GameoverScreenUI.SetActive(false);

            Time.timeScale = 1.0f;
            SceneManager.LoadScene("MainMenu");
        }
    }
}
