/*
 * Keeps the purchase window closed whenever the button appears. A click raises a loading notice,
 * if anyone listens, and reloads the game.
 */
using UnityEngine;

public class TryAgainButton : MonoBehaviour
{
    [SerializeField]
    private GameObject purchaseWindow;

    private void OnEnable()
    {
        purchaseWindow.SetActive(false);
    }

    private void OnClick()
    {
        // Clicks are ignored while this component is disabled.
        if (enabled)
        {
            if (Delegates.OnSomethingLoading != null)
            {
                Delegates.OnSomethingLoading.Invoke(true, "LOADING", string.Empty, 1f, false);
            }

            GameManager.Instance.LoadGame();
        }
    }
}
