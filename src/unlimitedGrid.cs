using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A recycling grid: it builds itemCount cells once and shows a long list through them, calling
/// renderItem(cell, cellindex, dataindex) for each cell. A dataindex past the data (or below 0)
/// asks the renderer to blank the cell.
/// </summary>
public class unlimitedGrid : MonoBehaviour {

	public delegate void RenderItemDelegate(Transform item, int index, int dataindex);

	public RenderItemDelegate renderItem;
	public GameObject item;
	public int itemCount;
	public int dataCount;
	public int lastIndex;
	List<Transform> items = new List<Transform>();

	void Start () {
	
	}

	void Update () {
	
	}

	/// <summary>
	/// Back to the top of the list.
	/// </summary>
	public void Init()
	{
		lastIndex = 0;
	}

	/// <summary>
	/// Makes the grid hold exactly itemCount cells, its children, adding or removing at the end.
	/// </summary>
	public void creatItem()
	{
		items.Clear ();
		for (int i = 0; i < transform.childCount; i++) {
			items.Add (transform.GetChild (i));
		}
		while (items.Count < itemCount) {
			GameObject g = NGUITools.AddChild (gameObject, item);
			g.name = "item" + items.Count;
			items.Add (g.transform);
		}
		while (items.Count > itemCount) {
			Destroy (items [items.Count - 1].gameObject);
			items.RemoveAt (items.Count - 1);
		}
	}

	public void initData(int count)
	{
		dataCount = count;
	}

	/// <summary>
	/// Shows the data from index on, kept within the list so that the last page is full: asking
	/// for the data count shows the last itemCount entries.
	/// </summary>
	public void renderItemByIndex(int index)
	{
		int start = index;
		if (start > dataCount - itemCount) {
			start = dataCount - itemCount;
		}
		if (start < 0) {
			start = 0;
		}
		lastIndex = start;
		for (int i = 0; i < items.Count; i++) {
			if (renderItem != null) {
				renderItem (items [i], i, start + i);
			}
		}
		if (GetComponent<UIGrid> () != null) {
			GetComponent<UIGrid> ().repositionNow = true;
		}
	}

	/// <summary>
	/// Shows the list again from where it was, for a list whose data changed.
	/// </summary>
	public void renderItemByLastIndex()
	{
		renderItemByIndex (lastIndex);
	}
}
