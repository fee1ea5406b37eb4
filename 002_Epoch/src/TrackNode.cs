/*
 * A menu entry for one track: when enabled it reads its Track from the parent CreatedListNode and
 * fills name, length, laps, start time and icon from the track and the current mode's track info.
 * A click builds the regular game before base.OnClick runs.
 */
using UnityEngine;

//Track node prefabına eklenir (CreateNodeList, NodeType.Track). Tıklanınca pist için yarış oluşturulur.
public class TrackNode : MenuButton
{
	[SerializeField]
	private UILabel title;

	[SerializeField]
	private UILabel km;

	[SerializeField]
	private UILabel laps;

	[SerializeField]
	private UILabel time;

	[SerializeField]
	private UISprite icon;

	private Track track;

	public override void OnEnable()
	{
		base.OnEnable();
		track = (Track)GetComponentInParent<CreatedListNode>().GetObject();
		ModeTrackInfo info = GameManager.Instance.currentModeCore.FindTrackInfo(track);
		title.text = track.trackName;
		km.text = track.km + " KM";
		laps.text = Custom.ToString(info.laps);
		time.text = Custom.Time2String(info.startTime);
		icon.atlas = track.menuAtlas;
		icon.spriteName = track.menuSpriteName;
	}

	public override void OnClick()
	{
		GameManager.Instance.CreateNewRegularGame(track);
		base.OnClick();
	}
}
