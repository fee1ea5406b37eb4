// Stand-ins for NGUI's UISprite and UIAtlas (the NGUI plug-in is not available here).
using System.Collections.Generic;
using UnityEngine;

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; }
}

public class UIAtlas : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> list = new BetterList<string>();
		foreach (string s in spriteNames) list.Add(s);
		return list;
	}
}
