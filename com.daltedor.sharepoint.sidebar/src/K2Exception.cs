/*
 * Exceptions for K2 failures. K2Exception uses the "nothing found" message by default or a message
 * the caller supplies. The nested K2ConnectionException always carries the connection-failure
 * message.
 */
using System;
using System.Runtime.Serialization;

namespace com.daltedor.sharepoint.sidebar
{
	[Serializable]
	public class K2Exception : java.lang.Exception
	{
		[Serializable]
		public class K2ConnectionException : java.lang.Exception
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 66, 110 })]
			public K2ConnectionException()
			: base(SideBarMessages.K2FailedToConnectError)
			{
			}

			/// <summary>
			/// Deserialization constructor that lets this [Serializable] type be restored by .NET
			/// serialization.
			/// </summary>
			[IKVM.Attributes.HideFromJava]
			protected K2ConnectionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
			{
			}
		}

		private string _details;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 98, 110 })]
		public K2Exception()
		: base(SideBarMessages.K2NothingFoundError)
		{
		}

		/// <summary>
		/// The caller's text replaces the default message entirely.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 130, 106 })]
		public K2Exception(string details)
		: base(details)
		{
		}

		/// <summary>
		/// Deserialization constructor for .NET serialization of this [Serializable] type.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected K2Exception(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}
	}
}
