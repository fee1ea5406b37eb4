/// <summary>
/// A menu element that reacts to a tap through OnClick.
/// </summary>
public interface IMenuButton
{
    void OnClick();
}
