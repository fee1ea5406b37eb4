/*
 * On click, briefly shrinks the button when it has a MenuNode, then sends its window and node to
 * MenuManager. The button stays non-interactive for about a second. In Awake, window is taken from
 * windowUI when one is assigned, and the node is searched on this object, then its children, then
 * its parents.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class MenuButton : MonoBehaviour, IMenuButton
{
    public WindowUI windowUI;
    [HideInInspector]
    public MenuWindow window = new MenuWindow();
    [HideInInspector]
    public MenuNode node;
    UIButton nguiButton;


    /// <summary> Sadece node script java kullanarak atanirsa kullanilacak. </summary>
    public void SetProperties(MenuWindow _window, MenuNode _node)
    {
        window = _window;
        node = _node;
    }

    public virtual void Awake()
    {
        if (windowUI != null)
        {
            window = windowUI.window;
        }

        nguiButton = GetComponent<UIButton>();
        if (nguiButton == null)
        {
            nguiButton = GetComponentInChildren<UIButton>();
        }

        node = GetComponent<MenuNode>();
        if (node == null)
        {
            node = GetComponentInChildren<MenuNode>();
        }
        if (node == null)
        {
            node = GetComponentInParent<MenuNode>();
        }
    }

    public virtual void OnEnable()
    {
        SetInteractible(true);
    }

    /// <summary>
    /// Starts Clicked as a coroutine, so the delays can run over several frames.
    /// </summary>
    public virtual void OnClick()
    {
        StartCoroutine(Clicked());
    }

    protected void SetInteractible(bool interactible)
    {
        nguiButton.isEnabled = interactible;
    }

    protected IEnumerator Clicked()
    {
        SetInteractible(false);

        if (node != null)
        {
            TweenScale.Begin(gameObject, 0.2f, new Vector3(0.95f, 0.95f, 0.95f));
            yield return Yielders.Get(0.3f);
        }

        // When the window has neither menuTree nor objsToActive, nothing is sent to MenuManager,
        // but the button still becomes interactive again after one second.
        if (window.menuTree != null || window.objsToActive != null)
        {
            MenuManager.Instance.OnMenuButtonClicked(window, node);

            yield return Yielders.Get(1f);
            SetInteractible(true);
        }
        else
        {
            yield return Yielders.Get(1f);
            SetInteractible(true);
        }
    }
}
