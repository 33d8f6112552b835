/*
 * Exception raised when browser credentials are unavailable, carrying only a message.
 */
namespace com.daltedor.sharepoint.sidebar
{
	using IKVM.Attributes;
	using java.lang;
	using System;
	using System.Runtime.Serialization;
	using ikvm.@internal;
	[Serializable]
	public class NoBrowserCredentialsException : SideBarException
	{
		[LineNumberTable(new byte[] { 159, 140, 66, 106 })]
		public NoBrowserCredentialsException(string message) : base(message)
		{
		}

		/// <summary>
		/// Lets .NET serialization rebuild the exception from stored data.
		/// </summary>
		[HideFromJava]
		protected NoBrowserCredentialsException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
