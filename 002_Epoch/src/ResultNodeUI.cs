/*
 * One row of the results list. Set fills the points, localized title and score labels from a
 * ResultNode, then parks the row far right. ResultListUI then tweens it back in, and reads pos to
 * scroll the grid.
 */
using UnityEngine;

public class ResultNodeUI : MonoBehaviour {

    #region Variables

    internal enum ResultType {
        Round,
        GameOver,
    }

    private ResultListUI parent;
    [SerializeField]
    private UILabel title;
    [SerializeField]
    private UILabel score;
    public CountToValue pts;
    private const string sifir = "0";

    #endregion

    public void Set(ResultNode node) {
        pts.label.text       = Custom.ToPts(node.pts);

        // #11000
        title.text           = Custom.GetLocalizeStr(node.localizeKey, string.Empty);

        score.text           = node.score;
        // x 3000 keeps the row off view until ResultListUI tweens it to local zero.
        transform.localPosition = new Vector3(3000,0,0);
    }

    /// <summary>
    /// The parent's local position, which is the row's slot in the grid, not this transform's own
    /// tweened position.
    /// </summary>
    public Vector3 pos {
        get {
            return transform.parent.localPosition;
        }
    }
}
