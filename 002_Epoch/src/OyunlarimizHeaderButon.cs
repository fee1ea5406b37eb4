/*
 * Header button that calls into Oyunlarimiz.Instance on enable and on click, swallowing any
 * exception so a missing instance leaves the button inert.
 */
using UnityEngine;

public class OyunlarimizHeaderButon : MonoBehaviour
{
	[SerializeField]
	private UITexture butonTexture;

	private VOOyun oyun;

	private void OnEnable()
	{
		OtomatikGoster();
	}

	/// <summary>
	/// The texture changes only when market_url is non-empty and an icon exists.
	/// </summary>
	public void Ayarla(VOOyun bizimOyun)
	{
		oyun = bizimOyun;
		if (!string.IsNullOrEmpty(bizimOyun.market_url) && bizimOyun.icon != null)
		{
			butonTexture.mainTexture = bizimOyun.icon;
		}
	}

	private void OtomatikGoster()
	{
		try
		{
			Oyunlarimiz.Instance.OtomatikGoster();
		}
		catch
		{
		}
	}

	private void OnClick()
	{
		try
		{
			Oyunlarimiz.Instance.ListeyiGoster();
		}
		catch
		{
		}
	}
}
