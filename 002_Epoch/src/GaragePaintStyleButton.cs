/*
 * One swatch in the paint grid. GaragePaintList calls Set after instantiating it, and Set must
 * come before any click, because it caches the button, the sprite and the list. Colour swatches
 * take their tint from GarageBase's current vehicle, while stickers stay white. A click hides any
 * top message and asks the list to select this style. Activate(false) shows the stroke and
 * disables the swatch to mark it selected.
 */
using UnityEngine;

public class GaragePaintStyleButton : MonoBehaviour
{
    [SerializeField]
    private GameObject stroke;

    public int id;
    public VehiclePaintStyle paintStyle;
    private UIButton button;
    private int order;
    private GaragePaintList paintList;
    private UISprite sprite;

    public void Set(int _id, VehiclePaintStyle _paintStyle, int _order, GaragePaintList _paintList)
    {
        this.paintList = _paintList;
        this.id = _id;
        this.order = _order;
        this.button = GetComponent<UIButton>();
        this.paintStyle = _paintStyle;
        this.sprite = GetComponent<UISprite>();
        this.SetButtonColor();
    }

    private void SetButtonColor()
    {
        Color color = Color.white;
        if (this.paintStyle == VehiclePaintStyle.Color)
        {
            // An id beyond the colour array leaves the swatch white instead of throwing.
            if (this.id < GarageBase.Instance.currentVehicle.colors.Length)
            {
                color = GarageBase.Instance.currentVehicle.colors[this.id].buttonColor;
            }
            this.sprite.color = color;
            this.button.defaultColor = this.button.hover = this.button.pressed = color;
            this.button.disabledColor = color;
            return;
        }
        if (this.paintStyle == VehiclePaintStyle.Sticker)
        {
            this.button.defaultColor = this.button.hover = this.button.pressed = Color.white;
            this.button.disabledColor = Color.white;
        }
    }

    private void OnClick()
    {
        TopMsgUI.Instance.Hide();
        this.stroke.SetActive(true);
        this.paintList.SelectPaint(this.paintStyle, this.id, this.order);
        this.button.isEnabled = false;
    }

    public void Activate(bool _status)
    {
        this.stroke.SetActive(!_status);
        this.button.isEnabled = _status;
    }

   
}
