using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Fenbemex.ExMethod.Collection
{
	/// <summary>
	/// A list of clones of one template, for lists that are rebuilt often (scroll lists, reward
	/// rows). Between BeginCreateBlock and EndCreateBlock every Create hands out the next clone,
	/// reusing the ones made by earlier blocks and instantiating a new one only when the list runs
	/// out; EndCreateBlock hides the clones this block did not use, so a shorter list leaves no
	/// stale rows on screen. The first usedCount members are the ones in use.
	/// Clones are placed under the template's parent with its local position, rotation and scale,
	/// and are shown when handed out, so the template itself can stay hidden.
	/// </summary>
	public class InstantiateList<T> : List<T> where T : Component
	{
		readonly T template;

		/// <summary>
		/// Clones made ahead of time by the constructor (a positive capacity) wait hidden until a
		/// block hands them out.
		/// </summary>
		public InstantiateList(T template, int capacity = -1)
		{
			this.template = template;
			for (int i = 0; i < capacity; i++)
			{
				T clone = instantiate();
				clone.gameObject.SetActive(false);
				Add(clone);
			}
		}

		/// <summary>
		/// Number of members handed out by the current (or last) block, plus members added with
		/// AddRange.
		/// </summary>
		public int usedCount { get; private set; }

		public void BeginCreateBlock()
		{
			usedCount = 0;
		}

		/// <summary>
		/// The next member, shown; reused when an earlier block made it, otherwise a new clone of
		/// the template.
		/// </summary>
		public T Create()
		{
			T item;
			// A member destroyed by its owner is replaced, not handed out again.
			while (usedCount < Count && this[usedCount] == null)
			{
				RemoveAt(usedCount);
			}
			if (usedCount < Count)
			{
				item = this[usedCount];
			}
			else
			{
				item = instantiate();
				Add(item);
			}
			item.gameObject.SetActive(true);
			usedCount++;
			return item;
		}

		/// <summary>
		/// Hides every member past usedCount.
		/// </summary>
		public void EndCreateBlock()
		{
			for (int i = usedCount; i < Count; i++)
			{
				if (this[i] != null)
				{
					this[i].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// The members in use (the first usedCount).
		/// </summary>
		public IEnumerable<T> GetUseableMember()
		{
			for (int i = 0; i < usedCount && i < Count; i++)
			{
				yield return this[i];
			}
		}

		/// <summary>
		/// Added members count as in use, so a list rebuilt from another list's members keeps them
		/// all.
		/// </summary>
		public new void AddRange(IEnumerable<T> items)
		{
			int before = Count;
			base.AddRange(items);
			usedCount += Count - before;
		}

		public new bool Remove(T item)
		{
			int index = IndexOf(item);
			if (index < 0)
			{
				return false;
			}
			RemoveAt(index);
			if (index < usedCount)
			{
				usedCount--;
			}
			return true;
		}

		/// <summary>
		/// Swaps item with the first member; does nothing when item is not in the list.
		/// </summary>
		public void SwapToFirst(T item)
		{
			int index = IndexOf(item);
			if (index <= 0)
			{
				return;
			}
			T first = this[0];
			this[0] = item;
			this[index] = first;
		}

		T instantiate()
		{
			T clone = (T)Object.Instantiate(template);
			Transform tfm = clone.transform;
			Transform templateTfm = template.transform;
			tfm.parent = templateTfm.parent;
			tfm.localPosition = templateTfm.localPosition;
			tfm.localRotation = templateTfm.localRotation;
			tfm.localScale = templateTfm.localScale;
			clone.name = template.name;
			return clone;
		}
	}
}
