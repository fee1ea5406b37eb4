/*
 * A serializable career event holding its missions, level values and vehicle level, with a title
 * picked by current language.
 */
using System;

[Serializable]
public class CareerEvent {

	public String id;
	public String seasonId;
	public String menuSprite;
	public Mission[] missions;
	public LevelValues levelValues = new LevelValues ();	
	public int vehicleLevel = 1;

	public String[] localizeTitles = new String[0];

	public String GetLocalization()
	{
		// localizeTitles must follow the order of Localization.knownLanguages and be at least as
		// long.
		int l_index = Array.IndexOf(Localization.knownLanguages, Localization.language);
		return localizeTitles [l_index];
	}
}
