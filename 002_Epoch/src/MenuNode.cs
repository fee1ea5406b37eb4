/*
 * Scales one menu entry for MenuTree's open and close animations. Prepare sets a starting scale at
 * once: 0.7 when the flag is true, 1.22 when it is false, or one with no argument. PlayOpen then
 * tweens the entry to full size over 0.3 seconds, and PlayClose tweens it to 0.7 or 1.22 in the
 * same time.
 */
using UnityEngine;

public class MenuNode : MonoBehaviour
{
    UIWidget m_widget;
    GameObject m_go;
    Transform m_trans;

    Vector3 openedScale = new Vector3(1f, 1f, 1f);
    Vector3 normalize = new Vector3(0.7f, 0.7f, 0.7f);
    Vector3 normalizex2 = new Vector3(1.22f, 1.22f, 1.22f);

    public UIWidget widget
    {
        get
        {
            if (m_widget == null)
                m_widget = GetComponent<UIWidget>();
            return m_widget;
        }
    }

    GameObject _gameObject
    {
        get
        {
            if (m_go == null)
                m_go = gameObject;
            return m_go;
        }
    }

    Transform _transform
    {
        get
        {
            if (m_trans == null)
                m_trans = transform;
            return m_trans;
        }
    }

    public void PlayOpen()
    {
        TweenScale.Begin(gameObject, 0.3f, openedScale);
    }

    public void PlayClose(bool removeFromHistory)
    {
        // The 0.9 start value is always replaced by one of the two branches below.
        Vector3 target = new Vector3(0.9f, 0.9f, 0.9f);
        if (removeFromHistory)
            target = normalize;
        else
            target = normalizex2;

        TweenScale.Begin(gameObject, 0.3f, target);
    }

    public void Prepare(bool enlarge)
    {
        if (enlarge)
            transform.localScale = normalize;
        else
            transform.localScale = normalizex2;
    }

    public void Prepare()
    {
        transform.localScale = Vector3.one;
    }
}
