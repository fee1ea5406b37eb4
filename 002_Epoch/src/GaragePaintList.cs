/*
 * Builds and runs the garage paint panel for GarageBase's current vehicle. RefreshPaintObjects
 * clears the grid and creates one GaragePaintStyleButton per colour, then per sticker, numbering
 * them with a running order that indexes garagePaintStyleButtons. It then pre-selects the user's
 * saved style. SelectPaint records the choice, marks its button, sets the label and price, and
 * previews the paint on the car. Paint then applies an owned style or buys it through GameManager,
 * rebuilding the grid on success. Buttons reach this class through the reference passed to their
 * Set.
 */
using System.Collections.Generic;
using UnityEngine;

public class GaragePaintList : MonoBehaviour
{

    public static GaragePaintList Instance;
    [SerializeField]
    private UIGrid colorGrid;
    [SerializeField]
    private UILabel paintButtonText;
    [SerializeField]
    private Vector3 paintButtonTextOrgPosition;
    [SerializeField]
    private Vector3 paintButtonTextCenteredPosition;
    [SerializeField]
    private GameObject priceObj;
    [SerializeField]
    private UIButton paintButton;
    [SerializeField]
    private UILabel priceLabel;
    [SerializeField]
    private GameObject cashIcon;
    [SerializeField]
    private GameObject coinIcon;
    [SerializeField]
    private GameObject colorPrefab;
    [SerializeField]
    private GameObject stylePrefab;
    [SerializeField]
    private List<GaragePaintStyleButton> garagePaintStyleButtons = new List<GaragePaintStyleButton>();
    private VehicleColor[] colors;
    private VehicleStyle[] stickers;
    private Transform paintButtonTextTransform;
    /// <summary>
    /// currentStyle and currentStyleId hold the last SelectPaint choice, and Paint acts on them.
    /// </summary>
    private VehiclePaintStyle currentStyle;
    /// <summary>
    /// Null when the user has no record for this vehicle; every comparison checks it first.
    /// </summary>
    private UserVehicle userVehicle;
    private int currentStyleId;
    private Vehicle currentVehicle;

    private void OnEnable()
    {
        this.RefreshPaintObjects();
        this.colorGrid.repositionNow = true;
    }

    private void OnDisable()
    {
    }

    private void Awake()
    {
        GaragePaintList.Instance = this;
        this.paintButtonTextTransform = this.paintButtonText.transform;
    }

    private void RefreshPaintObjects()
    {
        // Starts an alpha tween toward 1 over 0.15 seconds on each rebuild.
        TweenAlpha.Begin(gameObject, 0.15f, 1f, 0f);
        // Removes the previous vehicle's buttons so the grid and list hold only this vehicle's
        // options.
        Custom.ClearNodes(this.colorGrid.transform);
        this.currentVehicle = GarageBase.Instance.currentVehicle;
        this.userVehicle = GameManager.Instance.GetUserVehicleById(this.currentVehicle.vehicleId);
        this.colors = this.currentVehicle.colors;
        this.stickers = this.currentVehicle.stickers;
        // These defaults select the first colour (order 0) when no saved style matches; the loops
        // overwrite them when one does.
        VehiclePaintStyle style = VehiclePaintStyle.Color;
        this.garagePaintStyleButtons = new List<GaragePaintStyleButton>();
        int buttonOrder = 0;
        int order = 0;
        int selectedStyleId = 0;

        // Colours take orders 0 to colors.Length-1; for example, with 4 colours they take orders
        // 0–3 and sticker 1 gets order 5.
        for (int i = 0; i < this.colors.Length; i++)
        {
            if (this.userVehicle != null && this.userVehicle.currentPaintStyle == VehiclePaintStyle.Color && this.userVehicle.currentStyleId == i)
            {
                order = buttonOrder;
                selectedStyleId = i;
                style = VehiclePaintStyle.Color;
            }
            GameObject colorObj = Custom.CreateObject(this.colorPrefab, this.colorGrid.transform);
            GaragePaintStyleButton colorButton = colorObj.GetComponent<GaragePaintStyleButton>();
            colorButton.Set(i, VehiclePaintStyle.Color, buttonOrder, this);
            this.garagePaintStyleButtons.Add(colorButton);
            buttonOrder++;

        }

        for (int i = 0; i < this.stickers.Length; i++)
        {
            if (this.userVehicle != null && this.userVehicle.currentPaintStyle == VehiclePaintStyle.Sticker && this.userVehicle.currentStyleId == i)
            {
                order = buttonOrder;
                selectedStyleId = i;
                style = VehiclePaintStyle.Sticker;
            }
            GameObject stickerObj = Custom.CreateObject(this.stylePrefab, this.colorGrid.transform);
            UISprite stickerSprite = stickerObj.GetComponent<UISprite>();
            stickerSprite.atlas = this.stickers[i].btnAtlas;
            stickerSprite.spriteName = this.stickers[i].btnSprite;
            GaragePaintStyleButton stickerButton = stickerObj.GetComponent<GaragePaintStyleButton>();
            stickerButton.Set(i, VehiclePaintStyle.Sticker, buttonOrder, this);
            buttonOrder++;
            this.garagePaintStyleButtons.Add(stickerButton);
        }
        this.colorGrid.repositionNow = true;
        // Passing order lets SelectPaint reach the button in garagePaintStyleButtons directly,
        // without searching.
        this.SelectPaint(style, selectedStyleId, order);
    }

    public void SelectPaint(VehiclePaintStyle _styleType, int ind, int _order)
    {
        this.currentStyle = _styleType;
        this.currentStyleId = ind;
        // Enables every button, then disables only the chosen one, so its stroke shows and it
        // cannot be clicked again.
        for (int i = 0; i < this.garagePaintStyleButtons.Count; i++)
        {
            this.garagePaintStyleButtons[i].Activate(true);
        }
        this.garagePaintStyleButtons[_order].Activate(false);
        int price = 0;
        bool isCurrentPaint = false;
        PriceType priceType = PriceType.Money;
        if (_styleType == VehiclePaintStyle.Color)
        {
            priceType = this.currentVehicle.colors[ind].priceType;
            price = this.currentVehicle.colors[ind].price;
            isCurrentPaint = this.userVehicle != null && this.userVehicle.currentPaintStyle == _styleType && this.userVehicle.currentStyleId == ind;
        }
        else if (_styleType == VehiclePaintStyle.Sticker)
        {
            priceType = this.currentVehicle.stickers[ind].priceType;
            price = this.currentVehicle.stickers[ind].price;
            isCurrentPaint = this.userVehicle != null && this.userVehicle.currentPaintStyle == _styleType && this.userVehicle.currentStyleId == ind;

        }
        // Three states: the style already on the car shows PAINTED and is disabled; an owned style
        // shows PAINT with no price; an unowned one shows its price and currency icon.
        if (isCurrentPaint)
        {
            this.paintButton.isEnabled = false;
            this.paintButtonText.text = Custom.GetLocalizeStr("PAINTED", string.Empty);
            this.paintButtonTextTransform.localPosition = this.paintButtonTextCenteredPosition;
            this.priceObj.SetActive(false);
        }
        else if (GameManager.Instance.HasVehicleStyle(_styleType, this.currentVehicle.vehicleId, ind))
        {
            this.priceObj.SetActive(false);
            this.paintButton.isEnabled = true;
            this.paintButtonText.text = Custom.GetLocalizeStr("PAINT", string.Empty);
            this.paintButtonTextTransform.localPosition = this.paintButtonTextCenteredPosition;
        }
        else
        {
            this.priceObj.SetActive(true);
            // Only Money and Gold have icons; any other price type shows the price with neither
            // icon.
            this.cashIcon.SetActive(priceType == PriceType.Money);
            this.coinIcon.SetActive(priceType == PriceType.Gold);
            this.paintButton.isEnabled = true;
            this.priceLabel.text = Custom.ToCurrency(price);
            this.paintButtonText.text = Custom.GetLocalizeStr("PAINT", string.Empty);
            this.paintButtonTextTransform.localPosition = this.paintButtonTextOrgPosition;
        }
        // Previews the choice on the car before any purchase; the cancel button reverts it through
        // DefaultVehicleStyle.
        GarageBase.Instance.SetVehiclePaintStyle(_styleType, ind);
    }

    /// <summary>
    /// Returns true when the style was applied or bought and false when the purchase failed. On
    /// success the grid rebuild re-selects the newly saved style, and paint mode closes.
    /// </summary>
    public bool Paint()
    {
        bool painted = false;
        int price = 0;
        PriceType priceType = PriceType.Money;
        if (this.currentStyle == VehiclePaintStyle.Color)
        {
            price = this.currentVehicle.colors[this.currentStyleId].price;
            priceType = this.currentVehicle.colors[this.currentStyleId].priceType;
        }
        else if (this.currentStyle == VehiclePaintStyle.Sticker)
        {
            price = this.currentVehicle.stickers[this.currentStyleId].price;
            priceType = this.currentVehicle.stickers[this.currentStyleId].priceType;
        }
        // An owned style is only re-applied, with no charge; a purchase is attempted only when the
        // style is not owned.
        if (GameManager.Instance.HasVehicleStyle(this.currentStyle, this.currentVehicle.vehicleId, this.currentStyleId))
        {
            GameManager.Instance.SetVehiclePaintStyle(this.currentVehicle.vehicleId, this.currentStyle, this.currentStyleId);
            this.RefreshPaintObjects();
            AudioController.Instance.Paint(true);
            painted = true;
        }
        else if (GameManager.Instance.BuyVehiclePaintStyle(this.currentStyle, this.currentStyleId, price, priceType, this.currentVehicle.vehicleId))
        {
            this.RefreshPaintObjects();
            AudioController.Instance.Paint(true);
            painted = true;
        }
        else
        {
            painted = false;
        }
        this.colorGrid.repositionNow = true;
        if (painted)
        {
            GarageUIManager.Instance.Paint(false);
        }
        // Runs after failures too, and any exception it throws is swallowed so the result is still
        // returned.
        try
        {
            FirebaseManager.Instance.VehiclePainted(this.currentVehicle.vehicleId, this.currentStyle, price);
        }
        catch
        {
        }
        return painted;
    }
}
