using System;
using System.Collections;
using System.Collections.Generic;

namespace Fenbemex.ExMethod.Collection
{
	/// <summary>
	/// Turns an untyped sequence (a Transform's children) into a typed one without LINQ's Cast, so
	/// foreach and the SafeLinq helpers can run on it. Each Reset gives its own sequence, read
	/// lazily from the source, so one converter can serve nested loops.
	/// </summary>
	public class EnumerableToEnumerableT<T>
	{
		public IEnumerable<T> Reset(IEnumerable source)
		{
			foreach (object item in source)
			{
				yield return (T)item;
			}
		}
	}
}
