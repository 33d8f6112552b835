/*
 * An unchecked exception for failed service operations. getDisplayMessage returns the message
 * given to the constructor, and the protected constructor supports .NET serialization.
 */
using System;
using System.Runtime.Serialization;

using java.lang;

namespace com.daltedor.sharepoint.sidebar.services
{
	[Serializable]
	public class ServiceOperationFailedException : RuntimeException
	{
		public ServiceOperationFailedException(string message) : this(message, null)
		{
		}

		public ServiceOperationFailedException(string message, System.Exception cause) : base(message, cause)
		{
		}

		public virtual string getDisplayMessage()
		{
			return Throwable.instancehelper_getMessage(this);
		}

		protected ServiceOperationFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
