/// <summary>
/// Applies or buys the selected paint through GaragePaintList.Paint. On failure it shows an error,
/// then runs the base click one second later when windowUI is set, or else restores the default
/// style.
/// </summary>
public class GaragePaintButton : MenuButton
{
    private const string ParanYokFunc = "ParanYok";

    public override void OnClick()
    {
        if (!GaragePaintList.Instance.Paint())
        {
            TopMsgUI.Instance.Message(TopMsgType.Error, "ERROR", "Insufficient funds", string.Empty, true);
            if (this.windowUI != null)
            {
                Invoke(ParanYokFunc, 1f);
                return;
            }
            GarageBase.Instance.DefaultVehicleStyle();
        }
    }

    private void ParanYok()
    {
        base.OnClick();
    }

}
