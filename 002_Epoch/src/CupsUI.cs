/*
 * Shows how many gold, silver and bronze cups the level results hold. On enable it hides all slots
 * and zeroes their labels. It then activates each slot whose cup type appears at least once and
 * fills in its count. Finally it asks the UIGrid to lay out its children again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CupsUI : MonoBehaviour 
{
    /// <summary>
    /// One slot pairs the object to show with the label holding that cup's count.
    /// </summary>
    [System.Serializable]
    private class Cup
    {
        public GameObject obj;
        public UILabel count;
    }

    /// <summary>
    /// Slot order is fixed as read by OnEnable: index 0 gold, 1 silver, 2 bronze, so the array
    /// needs at least three entries when all types can be won.
    /// </summary>
    [SerializeField]
    private Cup[] cups = new Cup[3];

    private UIGrid m_grid;
    private UIGrid grid
    {
        get
        {
            if (m_grid == null)
            {
                m_grid = GetComponent<UIGrid>();
            }
            return m_grid;
        }
    }

    private void OnEnable()
    {
        // With no slots configured, the whole panel is hidden instead of shown empty.
        if (cups == null || cups.Length == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        // disable all
        int i;
        Cup cup;
        for (i = 0; i < cups.Length; i++)
        {
            cup = cups[i];
            cup.obj.SetActive(false);
            cup.count.text = string.Format("{0}", 0);
        }

        List<CupType> wonCups = LevelManager.Instance.results.cups;
        if (wonCups.Count > 0)
        {
            if (wonCups.Contains(CupType.Gold))
            {
                cups[0].obj.SetActive(true);
                cups[0].count.text = FindCount(wonCups, CupType.Gold);
            }
            
            if (wonCups.Contains(CupType.Silver))
            {
                cups[1].obj.SetActive(true);
                cups[1].count.text = FindCount(wonCups, CupType.Silver);
            }
            
            if (wonCups.Contains(CupType.Bronz))
            {
                cups[2].obj.SetActive(true);
                cups[2].count.text = FindCount(wonCups, CupType.Bronz);
            }
        }
        // Toggling slots changes which children the grid holds, so the layout is refreshed after
        // the toggling.
        grid.repositionNow = true;
    }

    /// <summary>
    /// Counts how often cupType occurs in the list. For example, [Gold, Silver, Gold] gives "2" for
    /// Gold and "0" for Bronz.
    /// </summary>
    private string FindCount(List<CupType> wonCups, CupType cupType)
    {
        int count = 0;
        for (int i = 0; i < wonCups.Count; i++)
        {
            CupType wonCup = wonCups[i];
            if (wonCup == cupType)
            {
                count ++;
            }
        }
        return string.Format("{0}", count);
    }
}
