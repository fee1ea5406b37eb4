/*
 * Serializable shop entry for one paint style: full and low-detail materials, button sprite and
 * colour, price, and id.
 */
using UnityEngine;

[System.Serializable]
public class VehicleStyle
{	
	public Material mat;
	public Material lowMat;
	public UIAtlas btnAtlas;
	public string btnSprite;
	public int price;
	public PriceType priceType;
	public Rect lastRect;
	public string id;
	public Color buttonColor = new Color(0,0,0,1);
}
