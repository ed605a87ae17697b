using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Fenbemex.ExMethod.Collection
{
	/// <summary>
	/// Collection helpers: laying out lists of widgets (their elements are Components or
	/// GameObjects, placed through their transforms' local positions, z kept), destroying the
	/// objects a list holds, and small list utilities.
	/// </summary>
	public static class CollectionEx
	{
		#region layout
		/// <summary>
		/// Rows of cols elements, filled left to right and then downward: element i sits at
		/// origin + (i % cols * xSpacing, i / cols * ySpacing).
		/// </summary>
		public static void PositionGridVSort<T>(this IEnumerable<T> source, Vector2 origin, float xSpacing, float ySpacing, int cols = 1)
		{
			PositionGridSort(source, new GridSortOperation<T>
			{
				oriPos = origin,
				spacing = new Vector2(xSpacing, ySpacing),
				otherSideNum = cols,
				hOrVAxis = 1,
			});
		}

		/// <summary>
		/// Columns of rows elements, filled top to bottom and then rightward: element i sits at
		/// origin + (i / rows * xSpacing, i % rows * ySpacing).
		/// </summary>
		public static void PositionGridHSort<T>(this IEnumerable<T> source, Vector2 origin, float xSpacing, float ySpacing, int rows = 1)
		{
			PositionGridSort(source, new GridSortOperation<T>
			{
				oriPos = origin,
				spacing = new Vector2(xSpacing, ySpacing),
				otherSideNum = rows,
				hOrVAxis = 0,
			});
		}

		/// <summary>
		/// Lays the elements out in lines of otherSideNum elements across the other axis, the lines
		/// following each other along hOrVAxis (0: x, 1: y) from oriPos. The step from an element
		/// to the next is otherSpacingCond(element, next) when given (next is default for the last
		/// one), otherwise spacing: its component on the other axis moves along a line, its
		/// component on the sort axis moves to the next line after the last element of a line.
		/// </summary>
		public static void PositionGridSort<T>(this IEnumerable<T> source, GridSortOperation<T> op)
		{
			List<T> items = new List<T>(source);
			int lineLength = Math.Max(1, op.otherSideNum);
			int mainAxis = op.hOrVAxis == 0 ? 0 : 1;
			int crossAxis = 1 - mainAxis;

			float main = op.oriPos[mainAxis];
			float cross = op.oriPos[crossAxis];
			for (int i = 0; i < items.Count; i++)
			{
				Transform tfm = transformOf(items[i]);
				if (tfm != null)
				{
					Vector3 pos = tfm.localPosition;
					pos[mainAxis] = main;
					pos[crossAxis] = cross;
					tfm.localPosition = pos;
				}

				Vector2 step = op.spacing;
				if (op.otherSpacingCond != null)
				{
					step = op.otherSpacingCond(items[i], i + 1 < items.Count ? items[i + 1] : default(T));
				}

				if ((i + 1) % lineLength == 0)
				{
					main += step[mainAxis];
					cross = op.oriPos[crossAxis];
				}
				else
				{
					cross += step[crossAxis];
				}
			}
		}

		/// <summary>
		/// Sets one axis (0: x, 1: y, 2: z) of each element's local position to origin + index *
		/// spacing; the other axes are kept.
		/// </summary>
		public static void PositionSort<T>(this IEnumerable<T> source, int axis, float origin, float spacing)
		{
			int index = 0;
			foreach (T item in source)
			{
				Transform tfm = transformOf(item);
				if (tfm != null)
				{
					Vector3 pos = tfm.localPosition;
					pos[axis] = origin + index * spacing;
					tfm.localPosition = pos;
				}
				index++;
			}
		}
		#endregion

		#region destroy
		/// <summary>
		/// Destroys the GameObject of every element, then empties the list.
		/// </summary>
		public static void DestroyAndClear<T>(this ICollection<T> list)
		{
			foreach (T item in list)
			{
				destroyObject(item as Object);
			}
			list.Clear();
		}

		/// <summary>
		/// Destroys the GameObject of what selector picks from each element (a null pick is
		/// skipped), then empties the list.
		/// </summary>
		public static void DestroyAndClear<T, TObj>(this ICollection<T> list, Func<T, TObj> selector) where TObj : Object
		{
			foreach (T item in list)
			{
				destroyObject(selector(item));
			}
			list.Clear();
		}

		/// <summary>
		/// Destroys the GameObject of every element; the collection itself is left as it is.
		/// </summary>
		public static void DestroyAll<T>(this IEnumerable<T> source)
		{
			foreach (T item in new List<T>(source))
			{
				destroyObject(item as Object);
			}
		}

		public static void DestroyAll<T, TObj>(this IEnumerable<T> source, Func<T, TObj> selector) where TObj : Object
		{
			foreach (T item in new List<T>(source))
			{
				destroyObject(selector(item));
			}
		}

		static void destroyObject(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			Component component = obj as Component;
			Object.Destroy(component != null ? component.gameObject : obj);
		}

		static Transform transformOf(object item)
		{
			Component component = item as Component;
			if (component != null)
			{
				return component.transform;
			}
			GameObject go = item as GameObject;
			if (go != null)
			{
				return go.transform;
			}
			return null;
		}
		#endregion

		#region list utilities
		/// <summary>
		/// Runs the action on every element of any sequence (List&lt;T&gt; keeps its own
		/// ForEach).
		/// </summary>
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (T item in source)
			{
				action(item);
			}
		}

		public static List<TResult> ConvertAll<T, TResult>(this IEnumerable<T> source, Func<T, TResult> converter)
		{
			List<TResult> result = new List<TResult>();
			foreach (T item in source)
			{
				result.Add(converter(item));
			}
			return result;
		}

		/// <summary>
		/// Keeps the first element of each key, in the order they come.
		/// </summary>
		public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
		{
			List<T> result = new List<T>();
			HashSet<TKey> seen = new HashSet<TKey>();
			foreach (T item in source)
			{
				if (seen.Add(keySelector(item)))
				{
					result.Add(item);
				}
			}
			return result;
		}

		/// <summary>
		/// Index of the first element that matches, or -1.
		/// </summary>
		public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			int i = 0;
			foreach (T item in source)
			{
				if (predicate(item))
				{
					return i;
				}
				i++;
			}
			return -1;
		}

		/// <summary>
		/// Index of the last element that matches, or -1.
		/// </summary>
		public static int LastIndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			int i = 0;
			int found = -1;
			foreach (T item in source)
			{
				if (predicate(item))
				{
					found = i;
				}
				i++;
			}
			return found;
		}

		/// <summary>
		/// Index of the first element equal to value, or -1 (for arrays, which have no IndexOf of
		/// their own).
		/// </summary>
		public static int IndexOf<T>(this IEnumerable<T> source, T value)
		{
			EqualityComparer<T> comparer = EqualityComparer<T>.Default;
			return IndexOf(source, m => comparer.Equals(m, value));
		}

		/// <summary>
		/// The element after item, or default when item is the last one or not there.
		/// </summary>
		public static T Next<T>(this IEnumerable<T> source, T item)
		{
			List<T> list = new List<T>(source);
			int index = list.IndexOf(item);
			return index >= 0 && index + 1 < list.Count ? list[index + 1] : default(T);
		}

		/// <summary>
		/// The element before item, or default when item is the first one or not there.
		/// </summary>
		public static T Previous<T>(this IEnumerable<T> source, T item)
		{
			List<T> list = new List<T>(source);
			int index = list.IndexOf(item);
			return index > 0 ? list[index - 1] : default(T);
		}

		public static Queue<T> ToQueue<T>(this IEnumerable<T> source)
		{
			return new Queue<T>(source);
		}

		public static List<TValue> ValuesToList<TKey, TValue>(this Dictionary<TKey, TValue> dict)
		{
			return new List<TValue>(dict.Values);
		}

		/// <summary>
		/// The elements in a random order (Fisher-Yates on a copy; the source is not changed).
		/// </summary>
		public static List<T> Rnd<T>(this IEnumerable<T> source)
		{
			List<T> result = new List<T>(source);
			for (int i = result.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				T tmp = result[i];
				result[i] = result[j];
				result[j] = tmp;
			}
			return result;
		}

		/// <summary>
		/// One element picked at random; default for an empty list.
		/// </summary>
		public static T RndSelect<T>(this IList<T> list)
		{
			if (list == null || list.Count == 0)
			{
				return default(T);
			}
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		/// <summary>
		/// The elements rotated by one place: forward moves the last element to the front,
		/// otherwise the first element goes to the end. For example [a, b, c] gives [b, c, a] when
		/// forward is false.
		/// </summary>
		public static List<T> IndexMove<T>(this IEnumerable<T> source, bool forward)
		{
			List<T> result = new List<T>(source);
			if (result.Count < 2)
			{
				return result;
			}
			if (forward)
			{
				T last = result[result.Count - 1];
				result.RemoveAt(result.Count - 1);
				result.Insert(0, last);
			}
			else
			{
				T first = result[0];
				result.RemoveAt(0);
				result.Add(first);
			}
			return result;
		}

		/// <summary>
		/// The elements joined with separator, for example ["a", "b"] and "/" give "a/b".
		/// </summary>
		public static string ToString<T>(this IEnumerable<T> source, string separator)
		{
			return ToString(source, m => m == null ? string.Empty : m.ToString(), separator);
		}

		public static string ToString<T>(this IEnumerable<T> source, Func<T, string> toText, string separator)
		{
			StringBuilder builder = new StringBuilder();
			bool first = true;
			foreach (T item in source)
			{
				if (!first)
				{
					builder.Append(separator);
				}
				builder.Append(toText(item));
				first = false;
			}
			return builder.ToString();
		}
		#endregion
	}
}
