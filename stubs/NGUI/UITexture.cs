// Stand-in for NGUI's UITexture (the NGUI plug-in is not available here).
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }
}
