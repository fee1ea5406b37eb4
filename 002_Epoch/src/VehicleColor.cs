/*
 * Serializable shop entry for one paint colour, with its price and display colours.
 */
using UnityEngine;

[System.Serializable]
public class VehicleColor
{
	public string id;
	public int price;
	public PriceType priceType;
	public Color color = new Color(0,0,0,1);
	public Color buttonColor = new Color(0,0,0,1);
	public Rect lastRect;
}
