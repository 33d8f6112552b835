/*
 * Wraps a file provider failure in a Java-style exception that carries both a message and the
 * underlying cause, so callers can report the failure without losing the original error.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
namespace com.daltedor.sharepoint.sidebar.plugins
{
	[Serializable] public class FileProviderFailedException : java.lang.Exception
	{
		// Constructors
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 141, 162, 107 })]
		public FileProviderFailedException(string message, global::System.Exception t)
			: base(message, t)
		{
		}

		/// <summary>
		/// Rebuilds the exception from serialized data by handing both arguments straight to the
		/// base class; it adds no state of its own.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected FileProviderFailedException(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}
	}
}
