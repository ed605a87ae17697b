// Part of the NGUI replacement: stands in for NGUI's BetterList<T> (a list with a public buffer
// and size).
using System;
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer;
	public int size = 0;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i) yield return buffer[i];
	}

	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

	void AllocateMore()
	{
		T[] newList = (buffer != null) ? new T[Math.Max(buffer.Length << 1, 32)] : new T[32];
		if (buffer != null && size > 0) Array.Copy(buffer, newList, size);
		buffer = newList;
	}

	public void Clear() { size = 0; }

	public void Release() { size = 0; buffer = null; }

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) AllocateMore();
		buffer[size++] = item;
	}

	public void Insert(int index, T item)
	{
		if (buffer == null || size == buffer.Length) AllocateMore();
		if (index > -1 && index < size)
		{
			for (int i = size; i > index; --i) buffer[i] = buffer[i - 1];
			buffer[index] = item;
			++size;
		}
		else Add(item);
	}

	public bool Contains(T item) { return IndexOf(item) != -1; }

	public int IndexOf(T item)
	{
		if (buffer == null) return -1;
		EqualityComparer<T> cmp = EqualityComparer<T>.Default;
		for (int i = 0; i < size; ++i) if (cmp.Equals(buffer[i], item)) return i;
		return -1;
	}

	public bool Remove(T item)
	{
		int i = IndexOf(item);
		if (i < 0) return false;
		RemoveAt(i);
		return true;
	}

	public void RemoveAt(int index)
	{
		if (buffer != null && index > -1 && index < size)
		{
			--size;
			buffer[index] = default(T);
			for (int b = index; b < size; ++b) buffer[b] = buffer[b + 1];
			buffer[size] = default(T);
		}
	}

	public T Pop()
	{
		if (buffer != null && size != 0)
		{
			T val = buffer[--size];
			buffer[size] = default(T);
			return val;
		}
		return default(T);
	}

	/// <summary>
	/// Returns a fresh copy and leaves the buffer's length as it was, unlike NGUI, whose ToArray
	/// trims the buffer to size and returns that array itself.
	/// </summary>
	public T[] ToArray()
	{
		T[] arr = new T[size];
		if (size > 0) Array.Copy(buffer, arr, size);
		return arr;
	}

	/// <summary>Stable sort of the used part of the buffer.</summary>
	public void Sort(Comparison<T> comparer)
	{
		if (size < 2) return;
		// Insertion sort: equal items keep their order.
		T[] sorted = ToArray();
		for (int i = 1; i < sorted.Length; ++i)
		{
			T v = sorted[i];
			int j = i - 1;
			while (j >= 0 && comparer(sorted[j], v) > 0) { sorted[j + 1] = sorted[j]; --j; }
			sorted[j + 1] = v;
		}
		Array.Copy(sorted, buffer, size);
	}
}
