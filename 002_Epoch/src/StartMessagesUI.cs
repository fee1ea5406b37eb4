/*
 * Shows or hides a group of objects together with their delegates. Show runs at once; Hide waits
 * hideDelay and then runs the hide delegates and deactivates the same objects.
 */
using UnityEngine;
using System.Collections;

public class StartMessagesUI : MonoBehaviour
{
    [SerializeField]
    private GameObject[] activeObj;
    [SerializeField]
    private EventDelegate[] showFunc;
    [SerializeField]
    private EventDelegate[] hideFunc;
    [SerializeField]
    private float hideDelay;

    /// <summary>
    /// Delegates run before the objects are activated.
    /// </summary>
    public void Show()
    {
        foreach (EventDelegate fc in showFunc)
        {
            fc.Execute();
        }
        foreach (GameObject obj in activeObj)
        {
            obj.SetActive(true);
        }
    }

    public void Hide()
    {
        // Each call starts its own delayed coroutine. A Show made during the delay is undone when
        // that coroutine ends.
        StartCoroutine(HideCo());
    }

    private IEnumerator HideCo()
    {
        yield return Yielders.Get(hideDelay);
        foreach (EventDelegate fc in hideFunc)
        {
            fc.Execute();
        }
        foreach (GameObject obj in activeObj)
        {
            obj.SetActive(false);
        }
    }
}
