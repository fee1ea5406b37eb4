using UnityEngine;
using System;

//Ayarlar burada tutulur
[Serializable]
public class UserOptions 
{
	public bool music;
	public bool sound;
	public bool vibration;
	public int graphicQuality;
	public int qualityLevelBeforeAndroid53;
	public int speedType;
	public int controlType;
	public int times;
	public int selectedLanguage;
	public int lastLoadedMarketFileVersion;
	public int lastLoadedLocalizationFileVersion;
	public bool[] CompletedTutorials = new bool[Constants.TRACK_COUNT];
	public bool[] VisitedContextPages = new bool[Constants.CONTEXTPAGE_COUNT];
	public String ga_fid;
	public int notifications;
}
