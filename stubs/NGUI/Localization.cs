// Stand-in for NGUI's Localization (the NGUI plug-in is not available here).
public static class Localization
{
	public static string[] knownLanguages { get; } = { "English" };
	public static string language { get; set; } = "English";
}
