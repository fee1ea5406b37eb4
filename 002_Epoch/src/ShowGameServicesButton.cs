/// <summary>
/// Opens game services on click. If PrepareGameServices reports they are not ready, it waits for
/// the OnGameServicesReady event. Handling that event unsubscribes, ends any loading indicator, and
/// runs the base click only on success. Disabling the component also unsubscribes.
/// </summary>
public class ShowGameServicesButton : MenuButton  {
    public ShowGameServicesButton()
    {
    }

    public override void OnClick()
    {
        if (!GameManager.Instance.PrepareGameServices())
        {
            Delegates.OnGameServicesReady += OnGameServicesReady;
            return;
        }
        this.OnGameServicesReady(true);
    }

    private void OnDisable()
    {
        Delegates.OnGameServicesReady -= this.OnGameServicesReady;
    }

    private void OnGameServicesReady(bool success)
    {
        Delegates.OnGameServicesReady -= this.OnGameServicesReady;
        if (null != Delegates.OnSomethingLoading)
        {
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty, 1f, true, 5f);
        }
        if (success)
        {
            base.OnClick();
        }
    }
}
