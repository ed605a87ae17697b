using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fenbemex.ExMethod.Collection
{
	/// <summary>
	/// Hides the members of a scroll list that are scrolled out of view and shows them again when
	/// they come back. A member counts as in view when its local position on the axis (0: x, 1: y)
	/// plus the scroll offset on that axis lies within limit of zero.
	/// Only the members in use are culled (the first usedCount); members the owner marked false in
	/// HideItemDict are left hidden.
	/// </summary>
	public class RangeCull<T> where T : Component
	{
		readonly InstantiateList<T> list;
		readonly int axis;
		readonly Func<Vector3> scrollOffset;
		readonly float limit;

		/// <summary>
		/// Member to "may be shown": false keeps the member out of the cull (it stays hidden).
		/// </summary>
		public Dictionary<T, bool> HideItemDict = new Dictionary<T, bool>();

		public RangeCull(InstantiateList<T> list, int axis, Func<Vector3> scrollOffset, float limit)
		{
			this.list = list;
			this.axis = axis;
			this.scrollOffset = scrollOffset;
			this.limit = limit;
		}

		public void Update()
		{
			if (list == null)
			{
				return;
			}
			float offset = scrollOffset()[axis];
			int count = Math.Min(list.usedCount, list.Count);
			for (int i = 0; i < count; i++)
			{
				T item = list[i];
				if (item == null)
				{
					continue;
				}
				bool mayShow;
				if (HideItemDict.TryGetValue(item, out mayShow) && !mayShow)
				{
					continue;
				}
				bool inView = Mathf.Abs(item.transform.localPosition[axis] + offset) <= limit;
				GameObject go = item.gameObject;
				if (go.activeSelf != inView)
				{
					go.SetActive(inView);
				}
			}
		}
	}
}
