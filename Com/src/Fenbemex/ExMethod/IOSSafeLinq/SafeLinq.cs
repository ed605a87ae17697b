using System;
using System.Collections.Generic;

namespace Fenbemex.ExMethod.IOSSafeLinq
{
	/// <summary>
	/// LINQ-style helpers written as plain loops, so they run on iOS where the AOT compiler cannot
	/// generate the generic code System.Linq needs. Where and Take are deferred like LINQ; the
	/// others run at once. SkipWhere, the sorts and Reverse return a new list, so a later change to
	/// the source (or to a captured loop variable) does not change their result.
	/// </summary>
	public static class SafeLinq
	{
		public static IEnumerable<T> Where<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			foreach (T item in source)
			{
				if (predicate(item))
					yield return item;
			}
		}

		/// <summary>
		/// The opposite of Where: the elements that do not match, kept in their order.
		/// </summary>
		public static List<T> SkipWhere<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			List<T> result = new List<T>();
			foreach (T item in source)
			{
				if (!predicate(item))
					result.Add(item);
			}
			return result;
		}

		/// <summary>
		/// Ascending by key; elements with equal keys keep their order (the sort is stable).
		/// </summary>
		public static List<T> HOrderBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
		{
			return sortStable(source, keySelector, 1);
		}

		/// <summary>
		/// Descending by key; elements with equal keys keep their order.
		/// </summary>
		public static List<T> HOrderByDescending<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
		{
			return sortStable(source, keySelector, -1);
		}

		static List<T> sortStable<T, TKey>(IEnumerable<T> source, Func<T, TKey> keySelector, int sign)
		{
			List<T> items = new List<T>(source);
			List<KeyValuePair<TKey, int>> keys = new List<KeyValuePair<TKey, int>>(items.Count);
			for (int i = 0; i < items.Count; i++)
				keys.Add(new KeyValuePair<TKey, int>(keySelector(items[i]), i));

			Comparer<TKey> comparer = Comparer<TKey>.Default;
			keys.Sort((l, r) =>
			{
				int c = comparer.Compare(l.Key, r.Key) * sign;
				return c != 0 ? c : l.Value - r.Value;
			});

			List<T> result = new List<T>(items.Count);
			for (int i = 0; i < keys.Count; i++)
				result.Add(items[keys[i].Value]);
			return result;
		}

		/// <summary>
		/// Sorted by comparison (negative: l first); equal elements keep their order. Returned as
		/// a sequence, so Reverse below applies to it.
		/// </summary>
		public static IEnumerable<T> BaseSort<T>(this IEnumerable<T> source, Comparison<T> comparison)
		{
			List<T> items = new List<T>(source);
			List<int> order = new List<int>(items.Count);
			for (int i = 0; i < items.Count; i++)
				order.Add(i);
			order.Sort((l, r) =>
			{
				int c = comparison(items[l], items[r]);
				return c != 0 ? c : l - r;
			});
			T[] result = new T[items.Count];
			for (int i = 0; i < order.Count; i++)
				result[i] = items[order[i]];
			return result;
		}

		/// <summary>
		/// The elements in the opposite order, as a new list (the source is not changed).
		/// </summary>
		public static List<T> Reverse<T>(this IEnumerable<T> source)
		{
			List<T> result = new List<T>(source);
			result.Reverse();
			return result;
		}

		/// <summary>
		/// The elements of source that equals finds in other, in source order.
		/// </summary>
		public static List<T> Intersect<T>(this IEnumerable<T> source, IEnumerable<T> other, Func<T, T, bool> equals)
		{
			List<T> others = new List<T>(other);
			List<T> result = new List<T>();
			foreach (T item in source)
			{
				for (int i = 0; i < others.Count; i++)
				{
					if (equals(item, others[i]))
					{
						result.Add(item);
						break;
					}
				}
			}
			return result;
		}

		public static T FirstOrDefault<T>(this IEnumerable<T> source)
		{
			foreach (T item in source)
				return item;
			return default(T);
		}

		public static T FirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			foreach (T item in source)
			{
				if (predicate(item))
					return item;
			}
			return default(T);
		}

		public static T Last<T>(this IEnumerable<T> source)
		{
			bool found = false;
			T last = default(T);
			foreach (T item in source)
			{
				last = item;
				found = true;
			}
			if (!found)
				throw new InvalidOperationException("The sequence contains no elements.");
			return last;
		}

		public static bool Any<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			foreach (T item in source)
			{
				if (predicate(item))
					return true;
			}
			return false;
		}

		/// <summary>
		/// True for an empty sequence, as in LINQ.
		/// </summary>
		public static bool All<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			foreach (T item in source)
			{
				if (!predicate(item))
					return false;
			}
			return true;
		}

		public static int Count<T>(this IEnumerable<T> source)
		{
			ICollection<T> collection = source as ICollection<T>;
			if (collection != null)
				return collection.Count;
			int count = 0;
			foreach (T item in source)
				count++;
			return count;
		}

		public static int Count<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			int count = 0;
			foreach (T item in source)
			{
				if (predicate(item))
					count++;
			}
			return count;
		}

		public static T ElementAt<T>(this IEnumerable<T> source, int index)
		{
			IList<T> list = source as IList<T>;
			if (list != null)
				return list[index];
			int i = 0;
			foreach (T item in source)
			{
				if (i == index)
					return item;
				i++;
			}
			throw new ArgumentOutOfRangeException("index");
		}

		public static int Min(this IEnumerable<int> source)
		{
			return aggregate(source, (a, b) => b < a ? b : a);
		}

		public static TResult Max<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
		{
			Comparer<TResult> comparer = Comparer<TResult>.Default;
			List<TResult> values = new List<TResult>();
			foreach (T item in source)
				values.Add(selector(item));
			return aggregate(values, (a, b) => comparer.Compare(b, a) > 0 ? b : a);
		}

		/// <summary>
		/// An empty sequence gives the default value (a synthesis category with no formula counts 0).
		/// </summary>
		static T aggregate<T>(IEnumerable<T> source, Func<T, T, T> pick)
		{
			bool found = false;
			T result = default(T);
			foreach (T item in source)
			{
				result = found ? pick(result, item) : item;
				found = true;
			}
			return result;
		}

		public static int Sum<T>(this IEnumerable<T> source, Func<T, int> selector)
		{
			int sum = 0;
			foreach (T item in source)
				sum += selector(item);
			return sum;
		}

		public static T[] ToArray<T>(this IEnumerable<T> source)
		{
			return new List<T>(source).ToArray();
		}

		public static List<T> ToList<T>(this IEnumerable<T> source)
		{
			return new List<T>(source);
		}

		public static IEnumerable<T> Take<T>(this IEnumerable<T> source, int count)
		{
			if (count <= 0)
				yield break;
			int i = 0;
			foreach (T item in source)
			{
				yield return item;
				if (++i >= count)
					yield break;
			}
		}
	}
}
