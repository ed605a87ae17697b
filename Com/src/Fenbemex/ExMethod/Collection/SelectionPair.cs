/*
 * Holds a source sequence and a T1-to-T2 selector as two public fields; both fields are null in a
 * default value.
 */
using System;

namespace Fenbemex.ExMethod.Collection
{
	public struct SelectionPair<T1, T2>
	{
		public System.Collections.Generic.IEnumerable<T1> Source;
		public Func<T1, T2> Selection;
	}
}
