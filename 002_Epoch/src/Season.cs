/*
 * Serializable season with career events and a menu sprite. GetLocalization picks the title at the
 * current language's index in Localization.knownLanguages, so localizeTitles must follow that
 * order.
 */
using System;

[Serializable]
public class Season {

	public String id;
	public CareerEvent[] careerEvents;
	public UIAtlas menuAtlas;
	public String menuSpriteName;

	public String[] localizeTitles = new String[0];

	public String GetLocalization()
	{
		int l_index = Array.IndexOf(Localization.knownLanguages, Localization.language);
		return localizeTitles [l_index];
	}
}
