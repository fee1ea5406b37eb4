// Stand-in for NGUI's UILabel (the NGUI plug-in is not available here).
public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get => mText;
		set => mText = value ?? "";
	}

	public int fontSize { get; set; } = 16;
}
