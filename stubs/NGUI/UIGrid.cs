// Stand-ins for NGUI's UIGrid and UITable (the NGUI plug-in is not available here): Reposition lays the children out in cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic }

	public Arrangement arrangement;
	public Sorting sorting;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive;
	bool mReposition;

	public bool repositionNow
	{
		set
		{
			if (!value) return;
			mReposition = true;
			enabled = true;
		}
	}

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		// Names are compared ordinally here, while NGUI's alphabetic sort uses string.Compare.
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}

	public bool RemoveChild(Transform t)
	{
		List<Transform> list = GetChildList();
		if (!list.Remove(t)) return false;
		Place(list);
		return true;
	}

	public virtual void Reposition()
	{
		mReposition = false;
		Place(GetChildList());
	}

	void Place(List<Transform> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int cell = maxPerLine > 0 ? i % maxPerLine : i;
			float z = list[i].localPosition.z;
			list[i].localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * cell, -cellHeight * line, z)
				: new Vector3(cellWidth * line, -cellHeight * cell, z);
		}
	}

	void Start()
	{
		Reposition();
		enabled = false;
	}

	void Update()
	{
		if (mReposition) Reposition();
		enabled = false;
	}
}

public class UITable : UIWidgetContainer { }
