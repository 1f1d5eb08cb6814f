/*
 * Shows a splash image that fades in and then out, then loads the scene named by loadLevel; Awake
 * switches the window to full screen first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameLoader : MonoBehaviour
{
    public Image splashImage;
    public string loadLevel;

    private void Awake()
    {
        SetFullScreen(true);
    }

    IEnumerator Start()
    {
        // Alpha starts at 0 so the fade-in begins from invisible.
        splashImage.canvasRenderer.SetAlpha(0.0f);
        FadeIn();

        // Timeline: fade in over 1.5 s, hold until 2.5 s, fade out over 2.5 s ending at 5 s, then
        // load the scene.
        yield return new WaitForSeconds(2.5f);
        FadeOut();

        yield return new WaitForSeconds(2.5f);

        SceneManager.LoadScene(loadLevel);

    }

    void FadeIn()
    {
        splashImage.CrossFadeAlpha(1.0f, 1.5f, false);
    }

    void FadeOut()
    {
        splashImage.CrossFadeAlpha(0.0f, 2.5f, false);
    }

    public void SetFullScreen(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;
    }
}
