/*
 * Serializable record holding enumTip, the integer oyunPara and clickUrl, with a constructor that
 * sets all three.
 */
using System;

[Serializable]
public class MarketBedava {

	public String enumTip;

	public int oyunPara;

	public String clickUrl;
	
	public MarketBedava () { }
	
	public MarketBedava(String m_enumTip, int m_oyunPara, String m_url) {
		this.enumTip = m_enumTip;
		this.oyunPara = m_oyunPara;
		this.clickUrl = m_url;
	}
}
