/*
 * Serializable record with isim, resimYolu, oyunUrl, an integer oyunPara and a banner texture. The
 * five-argument constructor sets all five in one call.
 */
using UnityEngine;
using System;

[Serializable]
public class YeniOyun {
	public string isim;
	public string resimYolu;
	public string oyunUrl;
	public int oyunPara; 
	public Texture2D banner;

	public YeniOyun() {}

	public YeniOyun(string m_isim,
	                string m_resimYolu, 
	                string m_oyunUrl,
	                int m_oyunPara,
	                Texture2D m_banner) {
		this.isim = m_isim;
		this.resimYolu = m_resimYolu;
		this.oyunUrl = m_oyunUrl;
		this.oyunPara = m_oyunPara;
		this.banner = m_banner;
	}
}
