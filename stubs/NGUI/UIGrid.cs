// Part of the NGUI replacement: stands in for NGUI's UIGrid and UITable (they place their
// active children in rows and columns: the grid by fixed cells, the table by each child's size).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public delegate void OnReposition();

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	/// <summary>Cells per row (Horizontal) or column (Vertical); 0 = unlimited.</summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool keepWithinPanel = false;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	protected bool mReposition = false;
	protected bool mStarted = false;

	/// <summary>Setting it to true lays the grid out on the next Update.</summary>
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	/// <summary>The children that take part: all, or only the active ones, sorted.</summary>
	public List<Transform> GetChildList()
	{
		System.Comparison<Transform> cmp = null;
		if (sorting == Sorting.Alphabetic) cmp = SortByName;
		else if (sorting == Sorting.Horizontal) cmp = SortHorizontal;
		else if (sorting == Sorting.Vertical) cmp = SortVertical;
		else if (sorting != Sorting.None) cmp = onCustomSort;
		return ChildList(transform, hideInactive, cmp);
	}

	/// <summary>The children of parent (only the active ones when hideInactive), sorted by cmp if given.</summary>
	internal static List<Transform> ChildList(Transform parent, bool hideInactive, System.Comparison<Transform> cmp)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform t = parent.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf)) list.Add(t);
		}
		if (cmp != null) StableSort(list, cmp);
		return list;
	}

	public static int SortByName(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }
	public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
	public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

	/// <summary>
	/// This insertion sort keeps children that compare equal in their hierarchy order. For example,
	/// with Sorting.Horizontal two children both at x = 0 stay in sibling order. NGUI's UIGrid and
	/// UITable sort with List.Sort, which does not promise to keep that order.
	/// </summary>
	internal static void StableSort(List<Transform> list, System.Comparison<Transform> cmp)
	{
		for (int i = 1; i < list.Count; ++i)
		{
			Transform v = list[i];
			int j = i - 1;
			while (j >= 0 && cmp(list[j], v) > 0) { list[j + 1] = list[j]; --j; }
			list[j + 1] = v;
		}
	}

	protected virtual void Start()
	{
		mStarted = true;
		Reposition();
		enabled = false;
	}

	protected virtual void Update()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	/// <summary>Places the children: cell (x, y) goes to (x * cellWidth, -y * cellHeight), shifted
	/// by the pivot; onReposition runs afterwards.</summary>
	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int x = 0, y = 0, maxX = 0, maxY = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal)
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}

		if (pivot != UIWidget.Pivot.TopLeft && list.Count > 0)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			float fx, fy;
			if (arrangement == Arrangement.Horizontal)
			{
				fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
				fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
			}
			else
			{
				fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
				fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
			}
			for (int i = 0; i < list.Count; ++i)
			{
				Transform t = list[i];
				Vector3 pos = t.localPosition;
				t.localPosition = new Vector3(pos.x - fx, pos.y - fy, pos.z);
			}
		}

		if (keepWithinPanel)
		{
			UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (sv != null) sv.RestrictWithinBounds(true);
		}
		if (onReposition != null) onReposition();
	}
}

public class UITable : MonoBehaviour
{
	public enum Direction { Down, Up }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public delegate void OnReposition();

	/// <summary>Children per row; 0 = all in one row.</summary>
	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
	public bool keepWithinPanel = false;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	protected bool mReposition = false;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	public List<Transform> GetChildList()
	{
		System.Comparison<Transform> cmp = null;
		if (sorting == Sorting.Alphabetic) cmp = UIGrid.SortByName;
		else if (sorting == Sorting.Horizontal) cmp = UIGrid.SortHorizontal;
		else if (sorting == Sorting.Vertical) cmp = UIGrid.SortVertical;
		else if (sorting == Sorting.Custom) cmp = onCustomSort;
		return UIGrid.ChildList(transform, hideInactive, cmp);
	}

	protected virtual void Start()
	{
		Reposition();
		enabled = false;
	}

	protected virtual void LateUpdate()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	/// <summary>Places the children in rows of 'columns': each column as wide as its widest child,
	/// each row as tall as its tallest, with padding around every cell.</summary>
	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> children = GetChildList();
		int count = children.Count;
		if (count > 0)
		{
			int cols = columns > 0 ? columns : count;
			int rows = (count + cols - 1) / cols;
			Bounds[] bounds = new Bounds[count];
			float[] colWidth = new float[cols];
			float[] rowHeight = new float[rows];
			for (int i = 0; i < count; ++i)
			{
				Transform t = children[i];
				Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t);
				Vector3 s = t.localScale;
				b = new Bounds(Vector3.Scale(b.center, s), Vector3.Scale(b.size, s));
				bounds[i] = b;
				colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
				rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
			}
			float yOffset = 0f;
			for (int r = 0; r < rows; ++r)
			{
				float xOffset = 0f;
				for (int c = 0; c < cols; ++c)
				{
					int i = r * cols + c;
					if (i >= count) break;
					Transform t = children[i];
					Bounds b = bounds[i];
					Vector3 pos = t.localPosition;
					pos.x = xOffset + padding.x - b.min.x;
					pos.y = direction == Direction.Down ? -(yOffset + padding.y) - b.max.y : yOffset + padding.y - b.min.y;
					t.localPosition = pos;
					xOffset += colWidth[c] + padding.x * 2f;
				}
				yOffset += rowHeight[r] + padding.y * 2f;
			}
		}
		if (keepWithinPanel)
		{
			UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (sv != null) sv.RestrictWithinBounds(true);
		}
		if (onReposition != null) onReposition();
	}
}
