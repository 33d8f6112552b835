/*
 * Exception carrying a message and an optional inner cause; the one-argument constructor passes
 * null as the cause.
 */
using System;
using com.daltedor.utils;

namespace Daltedor.Harmony
{
    public class UploadingServiceException : Exception
    {
		public UploadingServiceException(string message) : this(message, null) {}

		public UploadingServiceException(string message, Exception e) : base (message, e) {}
    }
}
