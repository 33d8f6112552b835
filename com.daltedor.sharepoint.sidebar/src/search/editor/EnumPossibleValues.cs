/*
 * Turns a fixed list of strings into the search editor's possible values, building each
 * PossibleValue from its string and a reference back to this owner, and keeps them in one array in
 * input order.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;
	using global::java.lang;

	[SourceFile("ISearchPossibleValues.java")]
	internal class EnumPossibleValues : java.lang.Object, ISearchPossibleValues
	{
		private IPossibleValue[] _values;

		[LineNumberTable(new byte[]
		{
			159, 135, 66, 105, 110, 101, 50, 170
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EnumPossibleValues(string[] values)
		{
			// A null array throws here, and an empty array yields an empty result.
			this._values = new IPossibleValue[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				this._values[i] = new PossibleValue(values[i], this);
			}
		}

		[LineNumberTable(36)]
		public virtual IPossibleValue[] getValues()
		{
			// Returns the internal array itself, so a caller that changes it alters these values.
			return this._values;
		}
	}
}
