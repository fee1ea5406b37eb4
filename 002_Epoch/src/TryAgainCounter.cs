/*
 * Counts down for survival missions only. It waits delay seconds, then counts time down to zero,
 * showing whole seconds and playing a tick about once per second. At zero it ends the game unless
 * the level is in the Started state. StopCounter freezes the countdown, and Restart starts it
 * over.
 */
using UnityEngine;

public class TryAgainCounter : MonoBehaviour
{
    [SerializeField]
    private float delay = 3f;
    [SerializeField]
    private float time = 10f;

    private bool stopCounter;
    private float m_time;
    private UILabel label;

    private float counter;
    private float audioTime;

    public void StopCounter()
    {
        stopCounter = true;
    }

    private void OnEnable()
    {
        stopCounter = false;
        label = GetComponent<UILabel>();
        m_time = time;
        counter = 0;
        audioTime = 0;
        // Two-digit format: 10 shows "10", 5 shows "05".
        label.text = string.Format("{0:00}", time);
    }

    private void Update()
    {
        if (stopCounter)
        {
            // While stopped, remaining time is held at full, but the elapsed delay is kept.
            m_time = time;
            return;
        }

        if (!GameManager.Instance.HasSurvivalMission())
        {
            label.text = string.Empty;
            return;
        }

        if (!gameObject.activeSelf || !enabled)
        {
            return;
        }

        counter += Time.deltaTime;
        // For the first delay seconds (3 by default) only counter grows and the label stays
        // unchanged.
        if (counter < delay)
        {
            return;
        }

        if (m_time <= 0)
        {
            // In the Started state nothing happens, and the check repeats every frame while time
            // stays at zero.
            if (!LevelManager.Instance.levelState.Equals(LevelState.Started))
            {
                LevelManager.Instance.GameFinished();
            }
            return;
        }

        m_time -= Time.deltaTime;
        audioTime += Time.deltaTime;
        if (audioTime >= 1f)
        {
            AudioController.Instance.TimeUpCounter(true);
            audioTime = 0f;
        }
        // Rounding up keeps a partial second on screen: 9.2 shows "10" and 0.3 shows "01".
        label.text = string.Format("{0:00}", Mathf.Ceil(m_time));
    }

    public void Restart()
    {
        m_time = time;
        counter = 0;
        stopCounter = false;
    }
}
