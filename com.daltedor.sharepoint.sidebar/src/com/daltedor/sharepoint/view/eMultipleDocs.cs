/*
 * A Java-style enum with four constants in fixed ordinal order, from None at 0 to AllReadOnly at
 * 3. Each constant can also be reached through a static property.
 */
using java.lang;
using System;

namespace com.daltedor.sharepoint.view
{
	[Serializable]
	public sealed class eMultipleDocs : java.lang.Enum
	{
		static eMultipleDocs()
		{
			none = new eMultipleDocs("None", 0);
			mulipleDocs = new eMultipleDocs("MulipleDocs", 1);
			mixedDocsFolders = new eMultipleDocs("MixedDocsFolders", 2);
			allReadOnly = new eMultipleDocs("AllReadOnly", 3);
			// The array order matches the ordinals given to each constructor.
			allValues = new eMultipleDocs[4] { none, mulipleDocs, mixedDocsFolders, allReadOnly };
		}

		public static eMultipleDocs[] values()
		{
			// Returns a fresh copy of the shared array each time, so callers can change the result
			// without affecting later calls.
			eMultipleDocs[] array = allValues;
			int num = 0;
			int num2 = array.Length;
			eMultipleDocs[] array2 = new eMultipleDocs[num2];
			Array.Copy(array, num, array2, 0, num2);
			return array2;
		}

		public static eMultipleDocs valueOf(string text)
		{
			// Lookup is by the exact constant name, such as MixedDocsFolders; an unknown name
			// makes java.lang.Enum.valueOf throw IllegalArgumentException.
			return (eMultipleDocs)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<eMultipleDocs>.Value, text);
		}

		public static eMultipleDocs None
		{
			get
			{
				return eMultipleDocs.none;
			}
		}

		public static eMultipleDocs MulipleDocs
		{
			get
			{
				return eMultipleDocs.mulipleDocs;
			}
		}

		public static eMultipleDocs MixedDocsFolders
		{
			get
			{
				return eMultipleDocs.mixedDocsFolders;
			}
		}

		public static eMultipleDocs AllReadOnly
		{
			get
			{
				return eMultipleDocs.allReadOnly;
			}
		}

		private eMultipleDocs(string text, int n) : base(text, n)
		{
			GC.KeepAlive(this);
		}

		internal static eMultipleDocs none;

		internal static eMultipleDocs mulipleDocs;

		internal static eMultipleDocs mixedDocsFolders;

		internal static eMultipleDocs allReadOnly;

		private static eMultipleDocs[] allValues;
	}
}
