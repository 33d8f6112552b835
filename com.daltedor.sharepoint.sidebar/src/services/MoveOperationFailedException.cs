/*
 * Signals a failed move operation; each constructor passes its message, cause or serialization
 * data straight to ServiceOperationFailedException and adds no state.
 */
namespace com.daltedor.sharepoint.sidebar.services
{
	using System;
	using System.Runtime.Serialization;
	
	using IKVM.Attributes;
	
	[Serializable]
	public class MoveOperationFailedException : ServiceOperationFailedException
	{
		[LineNumberTable(new byte[] { 159, 139, 66, 107 })]
		public MoveOperationFailedException(string message, Exception t) : base(message, t)
		{
		}
		
		[LineNumberTable(new byte[] { 159, 141, 162, 106 })]
		public MoveOperationFailedException(string sharepointMessage) : base(sharepointMessage)
		{
		}
		
		/// <summary>
		/// Used when deserializing; restores only what the base class stores.
		/// </summary>
		[HideFromJava]
		protected MoveOperationFailedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
