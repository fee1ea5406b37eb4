/*
 * Builds and animates the round or game-over results list each time the object is enabled.
 * OnEnable reads LevelManager results, creates one resultNode row per result under the grid, and
 * starts Animate. Animate slides rows in one by one and scrolls the grid once rows exceed
 * rowCount. It then shows total points, followed by total money on game over or the next-round
 * counter otherwise. Start records the grid's resting position, which later enables and ClearNodes
 * restore. Stop, also called by the buttons, halts Animate and both counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultListUI : MonoBehaviour {

    #region Variables

    [SerializeField]
    private GameObject   bonusPrizeTitle;
    [SerializeField]
    private GameObject   scrollArea;
    [SerializeField]
    private GameObject   resultNode;
    [SerializeField]
    private GameObject   totalMoney;
    [SerializeField]
    private GameObject   totalPts;
    [SerializeField]
    private GameObject   cup;
    [SerializeField]
    private GameObject   flag;

    /// <summary>
    /// Tweener on the cup's parent; it is played only when the next-round counter is shown.
    /// </summary>
    private PositionTweener cupAndFlagPosition;

    #region TotalPts

    private CountToValue totalPtsCounter;

    #endregion

    #region TotalMoney

    private CountToValue totalMoneyCounter;

    #endregion

    [SerializeField]
    private GameObject   roundWillStartCounter;

    [SerializeField]
    private int          rowCount = 4;
    [SerializeField]
    private UILabel      totalMoneyLabel;
    [SerializeField]
    private UILabel      totalPtsLabel;
    [SerializeField]
    private float        yPadding = 4;
    private ScaleTweener totalPtsScaleEffect;
    private ScaleTweener totalMoneyScaleEffect;
    private UIGrid       m_grid;
    private UIScrollView m_scrollView;

    /// <summary>
    /// False until Start runs. The first OnEnable happens before Start, so the grid position
    /// restore at the top of OnEnable is skipped on first activation.
    /// </summary>
    private bool started;
    private const string gridPosFunc = "GridPos";
    #endregion

    private UIGrid grid {
        get {
            if(m_grid == null) {
                m_grid = GetComponentInChildren<UIGrid>();
            }
            return m_grid;
        }
    }

    private UIScrollView scrollView {
        get {
            if(m_scrollView == null) {
                m_scrollView = GetComponentInChildren<UIScrollView>();
            }

            return m_scrollView;
        }
    }

    private List<ResultNodeUI> nodes = new List<ResultNodeUI>();

    // Use this for initialization
    void Start () {
        started = true;
        // Captures the grid's position 0.2 s after Start; until then gridPos is Vector3.zero.
        Invoke(gridPosFunc, 0.2f);
    }

    private Vector3 gridPos = Vector3.zero;
    private void GridPos() {
        gridPos = grid.transform.localPosition;
    }
	
	void OnEnable () {
        // The cup/flag tweener is looked up only when both objects are assigned.
        if(cup && flag) {
            cupAndFlagPosition = cup.GetComponentInParent<PositionTweener>();
        }

        // A bonus stage always shows the cup and leaves the flag as it is. Otherwise the cup shows
        // only if a cup was won and the cups list is non-empty, and the flag shows exactly when
        // the cup does not.
        if(LevelManager.Instance.isBonusStage) {
            if(cup) {
                cup.SetActive(true);
            }
        } else if(cup && flag) {
            var showCup        = LevelManager.Instance.results.wonCup && LevelManager.Instance.results.cups.Count > 0;
            cup.SetActive(showCup);
            flag.SetActive(!showCup);
        }

        // total money
        if(totalMoney != null) {
            // When a CountToValue exists, its label replaces the serialized one. Both totals are
            // hidden here and revealed later by Animate.
            totalMoneyCounter = totalMoney.GetComponent<CountToValue>();
            if(totalMoneyCounter != null) {
                totalMoneyLabel = totalMoneyCounter.label;
            }
            totalMoneyScaleEffect = totalMoney.GetComponent<ScaleTweener>();
            totalMoney.SetActive(false);
        }

        // total pts
        if(totalPts != null) {
            totalPtsCounter = totalPts.GetComponent<CountToValue>();
            if(totalPtsCounter != null) {
                totalPtsLabel = totalPtsCounter.label;
            }
            totalPtsScaleEffect = totalPts.GetComponent<ScaleTweener>();
            totalPts.SetActive(false);
        }

        // Stops an Animate run left from a previous enable; stopping by name matches the
        // string-started coroutine below.
        StopCoroutine("Animate");

        if(started) {
            grid.transform.localPosition = gridPos;
        }

        scrollArea.SetActive(false);

        if(roundWillStartCounter != null) {
            roundWillStartCounter.SetActive(false);
        }

        if(totalMoneyLabel != null) {
            totalMoneyLabel.text = "0";
        }

        // Replaces the old row references before ClearNodes destroys the old row objects.
        nodes = new List<ResultNodeUI>();
        scrollView.ResetPosition();
        ClearNodes();

        scrollView.RestrictWithinBounds(true);

        for(int i = 0; i < LevelManager.Instance.results.nodes.Count; i++) {
            GameObject   nodeObj = Custom.CreateObject(resultNode, grid.transform);
            ResultNodeUI node    = nodeObj.GetComponentInChildren<ResultNodeUI>();
            // Set parks each row at x 3000, so rows stay off view until Animate tweens them in.
            node.Set(LevelManager.Instance.results.nodes[i]);
            nodes.Add(node);
        }

        // Lays out the new rows so their parent positions are final before Animate reads them
        // through pos.
        grid.Reposition();

        StartCoroutine("Animate");
    }

    /// <summary>
    /// Moves the grid so the given row, lowered by yPadding, lands at the grid's origin. For
    /// example, pos (0, -120, 0) with padding 4 becomes (0, -124, 0), and the grid springs to (0,
    /// 124, 0) with strength 8.
    /// </summary>
    private void Spring(Vector3 pos) {
        Vector3 paddedPos = new Vector3(pos.x, pos.y - yPadding, pos.z);
        SpringPosition.Begin(grid.gameObject, -paddedPos, 8);
    }

    IEnumerator Animate() {
        // A high score adds its sound and an extra 0.3 s before the rows start.
        if(LevelManager.Instance.results.isHiScore) {
            AudioController.Instance.HiScore(true);
            yield return Yielders.Get(0.3f);
        }

        yield return Yielders.Get(0.2f);

        for(int i = 0; i < nodes.Count; i++) {

            // Once the visible rows are full, each new row first springs the grid to node i -
            // rowCount + 1. With rowCount 4 and i 5, that is node 2.
            if(i >= rowCount) {
                yield return Yielders.Get(0.35f);
                Spring(nodes[i - rowCount + 1].pos);
                yield return Yielders.Get(0.2f);
            }

            AudioController.Instance.GameOverRow(true);
            if(i == 0) {
                // The scroll view is reset once, just before the first row moves in.
                scrollView.ResetPosition();
                scrollView.RestrictWithinBounds(true);
            }
            // Slides the row from x 3000 back to local zero, its slot under its grid parent.
            TweenPosition.Begin(nodes[i].gameObject, 0.2f, Vector3.zero);
            yield return Yielders.Get(0.3f);
        }


        if(LevelManager.Instance.isBonusStage && bonusPrizeTitle != null) {
            yield return Yielders.Get(0.5f);
            bonusPrizeTitle.SetActive(true);
        }

        // During a bonus stage that is not game over, the scroll area stays hidden; in every other
        // case it is shown.
        if(LevelManager.Instance.isBonusStage && LevelManager.Instance.levelState != LevelState.GameOver) {
            scrollArea.SetActive(false);
        } else {
            scrollArea.SetActive(true);
        }

        if(totalPts != null) {
            totalPts.SetActive(true);

            // Normally total points; a bonus stage that is not game over shows bonus points
            // instead.
            int score = LevelManager.Instance.results.totalPts;

            if(LevelManager.Instance.isBonusStage && LevelManager.Instance.levelState != LevelState.GameOver) {
                score = LevelManager.Instance.results.totalBonusPts;
            }

            if(totalPtsCounter != null) {
                // Counts up through CountToValue formatted with Custom.ToPts; without a counter,
                // the final text is set directly.
                totalPtsCounter.StartCounting(score, 0.1f, Custom.ToPts);
            } else {
                if(totalPtsLabel != null) {
                    totalPtsLabel.text = Custom.ToPts(score);
                }
            }
        }

        // Only on game over: after 2 s the points tween plays, and 0.4 s later total money appears
        // and counts up with the earnings sound.
        if(totalMoney != null && LevelManager.Instance.levelState == LevelState.GameOver) {
            yield return Yielders.Get(2);

            totalPtsScaleEffect.Tween(false);

            yield return Yielders.Get(0.4f);

            totalMoney.SetActive(true);

            totalMoneyScaleEffect.Tween(false);

            AudioController.Instance.TotalEarnings(true);

            if(totalMoneyCounter != null) {
                totalMoneyCounter.StartCounting(LevelManager.Instance.results.totalMoney, 0, Custom.ToCurrency);
            } else {
                if(totalMoneyLabel != null) {
                    totalMoneyLabel.text = Custom.ToCurrency(LevelManager.Instance.results.totalMoney);
                }
            }
        } else {
            // Any result other than game over ends by tweening the cup/flag and showing the
            // next-round counter.
            if(roundWillStartCounter != null) {
                if(cupAndFlagPosition) {
                    cupAndFlagPosition.Tween();
                }
                roundWillStartCounter.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Each audio stop sits in its own try, so a failure in one, such as a missing AudioController,
    /// does not skip the rest.
    /// </summary>
    void OnDisable() {
        ClearNodes();

        try {
            Stop();
        } catch {
        }

        try {
            AudioController.Instance.Counter(false);
        } catch {
        }

        try {
            AudioController.Instance.CrowdClamping(false);
        } catch {
        }

        try {
            AudioController.Instance.TimeUpCounter(false);
        } catch {
        }

        try {
            AudioController.Instance.TotalEarnings(false);
        } catch {
        }
    }

    /// <summary>
    /// Removes the rows from UIGrid's child list and destroys them through Custom.ClearNodes. It
    /// then restores gridPos both before and after the scroll view reset, so the grid ends at the
    /// recorded position.
    /// </summary>
    private void ClearNodes() {
        var list = grid.GetChildList();

        for(int i = 0; i < list.Count; i++) {
            var child = list[i];
            grid.RemoveChild(child);
        }
        Custom.ClearNodes(grid.transform);

        grid.transform.localPosition = gridPos;

        scrollView.ResetPosition();
        scrollView.RestrictWithinBounds(true);

        grid.transform.localPosition = gridPos;
    }

    /// <summary>
    /// Public, so the result buttons and OnDisable can halt the sequence. It hides the next-round
    /// counter, stops Animate and stops both count-up counters.
    /// </summary>
    public void Stop() {
        if(roundWillStartCounter != null) {
            roundWillStartCounter.SetActive(false);
        }
        StopCoroutine("Animate");
        if(totalMoneyCounter != null) {
            totalMoneyCounter.Stop();
        }
        if(totalPtsCounter != null) {
            totalPtsCounter.Stop();
        }
    }
}
