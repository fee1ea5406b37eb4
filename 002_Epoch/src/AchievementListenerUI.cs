/*
 * Records completed achievements by id when the completion event fires, but only while a
 * completedUI is assigned. Start subscribes and starts the CheckCompleted coroutine, and OnDestroy
 * unsubscribes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementListenerUI : MonoBehaviour 
{
    [SerializeField]
    private TopMsgUI completedUI;

    private Dictionary<string, Achievement> wons = new Dictionary<string, Achievement>();

    private void Start()
    {
        // Removing the handler before adding it leaves exactly one subscription, even if Start's
        // handler is already registered.
        Delegates.OnAchievementCompleted -= OnAchievementCompleted;
        Delegates.OnAchievementCompleted += OnAchievementCompleted;

        StartCoroutine(CheckCompleted());
    }

    private void OnDestroy()
    {
        Delegates.OnAchievementCompleted -= OnAchievementCompleted;
    }

    private void OnAchievementCompleted(Achievement ach)
    {
        if (completedUI != null)
        {
            // A duplicate id is ignored, so the first Achievement stored for an id is the one
            // kept.
            if (!wons.ContainsKey(ach.achievementId))
            {
                wons.Add(ach.achievementId, ach);
            }
        }
    }

    private IEnumerator CheckCompleted()
    {
        foreach (KeyValuePair<string, Achievement> won in wons)
        {
        }

        yield break;
    }
}
