/*
 * Drives a loading label while scene index 1 loads in the background, holding activation back. The
 * shown percent `oran` only ever rises. Once raw progress passes 0.85, the label switches to a
 * wait message and activation is allowed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class FakeLoading : MonoBehaviour
{
    UILabel label;
    int oran;

    IEnumerator Start()
    {
        Screen.sleepTimeout = -1;
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
        oran = 0;

        label = GetComponent<UILabel>();
        label.text = Custom.ToPrecent(oran);

        AsyncOperation operation = SceneManager.LoadSceneAsync(1);
        operation.allowSceneActivation = false;
        while (!operation.isDone)
        {
            // operation.progress checks max 0.9 . sonra 1e fırlar.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            // Example: raw progress 0.45 divided by 0.9 is 0.5, which gives 50.
            int pro = Mathf.CeilToInt(progress * 100f);
            if (oran < pro)
                oran = pro;

            if (operation.progress > 0.85f)
            {
                label.text = "Please wait...";
                operation.allowSceneActivation = true;
            }
            else
            {
                label.text = Custom.ToPrecent(oran);
            }

            yield return null;
        }


    }
}
