/*
 * Fades intro screens in turn, then loads the Menu scene. Screen 0 shows for seven seconds and
 * screen 1 for three, each fading out over half a second. Screens 2 and 3 then fade in one second
 * apart.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ShowIntro : MonoBehaviour
{
    [SerializeField]
    GameObject[] screens = new GameObject[4];

    IEnumerator Start()
    {
        TweenAlpha.Begin(screens[0], 2f, 1f, 0f);
        yield return Yielders.Get(7f);
        TweenAlpha.Begin(screens[0], .5f, 0f, 0f);

        yield return Yielders.Get(.5f);

        TweenAlpha.Begin(screens[1], 1f, 1f, 0f);
        yield return Yielders.Get(3f);
        TweenAlpha.Begin(screens[1], .5f, 0f, 0f);

        yield return Yielders.Get(.5f);
        TweenAlpha.Begin(screens[2], 1f, 1f, 0f);
        yield return Yielders.Get(1f);
        TweenAlpha.Begin(screens[3], .5f, 1f, 0f);

        yield return Yielders.Get(3);

        LoadMainMenu();



    }

    void LoadMainMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
