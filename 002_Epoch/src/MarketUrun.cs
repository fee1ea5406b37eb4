using System;
using System.Collections.Generic;

/// <summary>
/// Product record with urunId, isim, the tip string and its UrunTipi value, the integer
/// iskontoYuzdesi, the price as text and a list of MarketVarlik entries. The four-argument
/// constructor leaves tip, iskontoYuzdesi and varliklar at their defaults.
/// </summary>
public class MarketUrun {
	
	public String urunId;
	public String isim;
	public String tip;
	public UrunTipi enumTip;
	public int iskontoYuzdesi;
	public String marketFiyat;
	public List<MarketVarlik> varliklar = new List<MarketVarlik>();

	public MarketUrun () { }

	public MarketUrun (UrunTipi m_tip, String m_isim, String m_marketFiyat, String m_urunId) {
		this.enumTip = m_tip;
		this.isim = m_isim;
		this.marketFiyat = m_marketFiyat;
		this.urunId = m_urunId;
	}
}
