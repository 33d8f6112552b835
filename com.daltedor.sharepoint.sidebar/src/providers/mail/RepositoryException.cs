/*
 * Defines the mail repository's failure type as an unchecked java.lang.RuntimeException, so
 * callers are not forced to declare or catch it. Its constructors forward a message, a cause, both
 * or neither to the base exception, and it can also be serialized.
 */
using System;

using System.Runtime.Serialization;

namespace com.daltedor.sharepoint.sidebar.providers.mail
{
	[System.Serializable]
	public class RepositoryException : java.lang.RuntimeException
	{
		/// <summary>
		/// Keeps the underlying exception as the cause, so its stack trace stays with the
		/// repository error.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			138,
			66,
			107
		})]
		public RepositoryException(string message, System.Exception cause) : 
			base(message, cause)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			141,
			66,
			105
		})]
		public RepositoryException()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			140,
			66,
			106
		})]
		public RepositoryException(string message) : 
			base(message)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			139,
			66,
			106
		})]
		public RepositoryException(System.Exception cause) : 
			base(cause)
		{
		}

		/// <summary>
		/// Needed together with [Serializable] to rebuild the exception during .NET
		/// deserialization, and hidden from the Java side.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected RepositoryException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
