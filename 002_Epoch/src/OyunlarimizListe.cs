/*
 * A list panel that shows a VOOyun's banner. When enabled, it calls
 * Oyunlarimiz.Instance.ListeAcildi and swallows any exception from it. GoToUrl hides the panel,
 * then opens market_url only when it is non-empty.
 */
using UnityEngine;

public class OyunlarimizListe : MonoBehaviour
{
    [SerializeField]
    private UITexture bannerTexture;

    private VOOyun oyun;

    private void OnEnable()
    {
        if (Oyunlarimiz.Instance != null)
        {
            try
            {
                Oyunlarimiz.Instance.ListeAcildi();
            }
            catch
            {
                // just ignore any errors and move on
            }
        }
    }

    public void Ayarla(VOOyun m_oyun)
    {
        oyun = m_oyun;
        // The widget is sized to twice the texture, so a 256x128 banner gets a 512x256 widget.
        this.bannerTexture.mainTexture = oyun.banner_img;
        this.bannerTexture.width = oyun.banner_img.width * 2;
        this.bannerTexture.height = oyun.banner_img.height * 2;
    }

    public void GoToUrl()
    {
        Kapat();

        if (!string.IsNullOrEmpty(oyun.market_url))
        {
            Application.OpenURL(oyun.market_url);
        }
    }

    public void Kapat()
    {
        gameObject.SetActive(false);
    }
}
