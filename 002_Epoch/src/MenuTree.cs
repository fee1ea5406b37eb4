/*
 * Animates a menu page and its visible MenuNode entries in and out. When shouldAnimate is set,
 * Open starts the page at 0.5 or 1.7 scale with zero alpha, activates it and, after a short wait,
 * collects the nodes the panel can see and sets their starting scales. It then fades and scales
 * the page to normal while the nodes open one by one. Close tweens the page the other way and
 * deactivates it a second later. With animation off, Open only activates the page and Close
 * deactivates it at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//UINode'ların genel yönetimini yapar.
//UINode lar yeni UINode'ları örermez.
//tüm işlemler bu sınıfta yapılır.
public class MenuTree : WindowUI
{
    bool buyult;
    MenuNode[] objs;
    List<MenuNode> effectObjs = new List<MenuNode>();
    UIPanel panel;
    Transform _transform;
    bool closing;
    [SerializeField]
    bool shouldAnimate = true; // for popups force to false

    Vector3 min = new Vector3(0.5f, 0.5f, 0.5f);
    Vector3 max = new Vector3(1.7f, 1.7f, 1.7f);

    void OnValidate()
    {
        window.menuTree = this;
    }

    //BUYUT or KUCULT
    public void Open(bool kucult, MenuNode _node)
    {
        ClearNodes();
        if (_transform == null)
            _transform = transform;

        if (shouldAnimate)
        {
            if (panel == null)
                panel = GetComponent<UIPanel>();
            panel.alpha = 0f;
            // Cancels a deactivation still pending from an earlier Close, so reopening within its
            // one-second delay does not hide the page.
            CancelInvoke("Deactivate");

            this.buyult = !kucult;
            // With kucult false the page grows from 0.5; with kucult true it shrinks from 1.7
            // toward one.
            if (buyult)
            {
                _transform.localScale = min;
            }
            else
            {
                _transform.localScale = max;
            }
        }

        gameObject.SetActive(true);


        if (shouldAnimate)
            StartCoroutine(OpenPanel(_node, kucult));
    }


    IEnumerator OpenPanel(MenuNode _node, bool kucult)
    {
        yield return StartCoroutine(Yielders.WaitForRealSeconds(.2f));
        DetectVisible();
        PrepareNodes(buyult, _node);

        TweenAlpha ta = TweenAlpha.Begin(gameObject, 0.4f, 1f, 0f);
        ta.ignoreTimeScale = true;
        TweenScale ts = TweenScale.Begin(gameObject, 0.2f, Vector3.one);
        ts.ignoreTimeScale = true;

        StartCoroutine(OpenAnimate(_node));
    }

    void PrepareNodes(bool buyult, MenuNode _node)
    {
        // Moving the clicked node to the front makes it the first node prepared and opened.
        if (_node != null && effectObjs.Contains(_node))
        {
            effectObjs.Remove(_node);
            effectObjs.Insert(0, _node);
        }

        // Every child node, inactive ones included, is reset to scale one before the visible nodes
        // get their starting scale.
        objs = GetComponentsInChildren<MenuNode>(true);
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].Prepare();
        }

        for (int i = 0; i < effectObjs.Count; i++)
        {
            effectObjs[i].Prepare(buyult);
        }
    }

    IEnumerator OpenAnimate(MenuNode _clickedNode)
    {
        yield return StartCoroutine(Yielders.WaitForRealSeconds(.03f));
        // Nodes open in list order, waiting 0.05 s after the clicked node and 0.09 s after any
        // other. Example: with the clicked node first, three nodes start at 0, 0.05 and 0.14
        // seconds.
        for (int i = 0; i < effectObjs.Count; i++)
        {
            effectObjs[i].PlayOpen();
            if (effectObjs[i] == _clickedNode)
                yield return StartCoroutine(Yielders.WaitForRealSeconds(.05f));
            else
                yield return StartCoroutine(Yielders.WaitForRealSeconds(.09f));
        }
    }

    //BUYUTME KUCULME ANİMASYONLARI
    public void Close(bool kucult, MenuNode _node)
    {
        if (!shouldAnimate)
        {
            Deactivate();
            return;
        }

        if (_node != null && effectObjs.Contains(_node))
        {
            effectObjs.Remove(_node);
            effectObjs.Insert(0, _node);
        }
        StartCoroutine(CloseAnimate(kucult, _node));

    }

    void Deactivate()
    {
        gameObject.SetActive(false);
    }

    IEnumerator CloseAnimate(bool kucult, MenuNode _clickedNode)
    {
        Vector3 targetScale;
        if (kucult)
            targetScale = min;
        else
            targetScale = max;

        TweenAlpha.Begin(gameObject, 0.3f, 0f, 0f);
        TweenScale.Begin(gameObject, 0.3f, targetScale);
        yield return null;
        // The page is hidden one second after its 0.3 s tweens begin.
        Invoke("Deactivate", 1f);
    }

    void DetectVisible()
    {
        // Only active children are checked here, and nodes the panel cannot see are dropped so
        // that only on-screen entries animate.
        objs = GetComponentsInChildren<MenuNode>();
        for (int i = 0; i < objs.Length; i++)
        {
            bool visible = panel.IsVisible(objs[i].widget);
            if (visible)
                AddEffectObj(objs[i]);
            else
                RemoveEffectObj(objs[i]);
        }
    }

    void AddEffectObj(MenuNode _obj)
    {
        if (!effectObjs.Contains(_obj))
            effectObjs.Add(_obj);
    }
    void RemoveEffectObj(MenuNode _obj)
    {
        if (effectObjs.Contains(_obj))
            effectObjs.Remove(_obj);
    }
    void ClearNodes()
    {
        effectObjs = new List<MenuNode>();
    }
}
