using System;

namespace Obvaro.BrowserHost {

	/// <summary>
	/// Copying helpers for the string arrays of command lines and messages.
	/// </summary>
	public static class ArrayUtils {
		/// <summary>
		/// The items from start to the end; empty when start is past the end.
		/// </summary>
		public static T[] SubArray<T>(this T[] array, int start) {
			return SubArray(array, start, array.Length - start);
		}

		/// <summary>
		/// Up to count items from start; fewer when the array ends first.
		/// </summary>
		public static T[] SubArray<T>(this T[] array, int start, int count) {
			count = Math.Max(0, Math.Min(count, array.Length - start));
			var result = new T[count];
			Array.Copy(array, start, result, 0, count);
			return result;
		}

		/// <summary>
		/// A new array with items placed before the array's own items.
		/// </summary>
		public static T[] InsertAll<T>(this T[] array, T[] items) {
			var result = new T[items.Length + array.Length];
			items.CopyTo(result, 0);
			array.CopyTo(result, items.Length);
			return result;
		}

		public static string Join(this string[] array, string separator) {
			return string.Join(separator, array);
		}
	}

}
