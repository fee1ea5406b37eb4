/*
 * When enabled, reads the YeniOyun from the parent CreatedListNode, fills the title and banner,
 * hands it to the child NewGameButton and asks the parent grid to reposition; without one, the
 * node hides itself.
 */
using UnityEngine;

public class NewGameNode : MonoBehaviour 
{
	[SerializeField] private UILabel title;
	[SerializeField] private UITexture image;

	private UIGrid m_grid;
	private UIGrid grid
	{
		get
		{
			if(m_grid == null)
			{
				m_grid = GetComponentInParent<UIGrid>();
			}
			return m_grid;
		}
	}
	
	void OnEnable()
    {
	    CreatedListNode cln = GetComponentInParent<CreatedListNode>();
		YeniOyun ad = cln.GetObject() as YeniOyun;
		if(ad == null)
		{
			Debug.Log("ad yok");
			gameObject.SetActive(false);
			return;
		}
		title.text = ad.isim;
		if(ad.banner != null)
		{
			image.mainTexture = ad.banner;
		}
		GetComponentInChildren<NewGameButton>().Set (ad);
		if(grid != null)
		{
			grid.repositionNow = true;
		}
	}
}
