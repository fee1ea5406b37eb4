/*
 * On start, loads the named scene additively in the background and lets it activate once loading
 * passes 85 percent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadAdditive : MonoBehaviour
{

    [SerializeField]
    string scene;


    IEnumerator Start()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            // [0, 0.9] > [0, 1]
            float progress = Mathf.Clamp01(async.progress / 0.9f);

            // Unity holds async.progress at 0.9 while activation is blocked, so this threshold has
            // to stay below 0.9 for isDone to ever become true.
            if (async.progress > 0.85f)
                async.allowSceneActivation = true;

            yield return null;
        }
    }
}
