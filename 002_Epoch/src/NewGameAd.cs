/*
 * Serializable ad entry with title, url, image texture and integer prize, with no logic.
 */
using UnityEngine;

[System.Serializable]
public class NewGameAd {
	public string title;
	public string url;
	public Texture2D image; 
	public int prize;
}
