using System;

/// <summary>
/// Holds a tip string, its PriceType value and an integer oyunPara, with no logic.
/// </summary>
public class MarketVarlik {
	
	public String tip;
	public PriceType enumTip;
	public int oyunPara;
}
