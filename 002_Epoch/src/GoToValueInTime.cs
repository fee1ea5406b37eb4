using UnityEngine;


public class GoToValueInTime : MonoBehaviour
{
    public float m_ActualLerpTime;
    public float actualLerpValue;

    public float m_TimeForLerpInSeconds = 10f;//How long it will take for the numbers to lerp to the new value

    float m_FromLerp = 100f;

    float m_ToLerp = 500f;//New value it's gonna lerp to

    void Update()
    {
        m_ActualLerpTime = m_ActualLerpTime + Time.deltaTime;
        float lerpPcent = ((m_ActualLerpTime * 100f) / (m_TimeForLerpInSeconds) / 100f);
        actualLerpValue = Mathf.Lerp(m_FromLerp, m_ToLerp, lerpPcent);
    }

} // end of class
