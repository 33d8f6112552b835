/*
 * A serializable exception with no extra state, built with no message, with a message, or from
 * .NET serialization data.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.@io;

namespace com.daltedor.sharepoint.@sidebar.plugins
{
	[System.Serializable]
	public class UnsupportedDropSourceException : Exception
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 140, 98, 105 })]
		public UnsupportedDropSourceException()
		{
		}

		/// <summary>
		/// Used by .NET deserialization to restore the base exception state; HideFromJava keeps it
		/// out of the Java view.
		/// </summary>
		[HideFromJava]
		protected UnsupportedDropSourceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 139, 130, 106 })]
		public UnsupportedDropSourceException(string message)
			: base(message)
		{
		}
	}
}
