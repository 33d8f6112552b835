/*
 * Exception signalling that a processing session is unavailable, carrying a message and optionally
 * the exception that caused it.
 */
using System;

namespace Daltedor.Harmony.AddIn.Conversion
{
    class ProcessingSessionNotAvailableException : Exception
    {
        public ProcessingSessionNotAvailableException(string message)
            : base(message)
        {
        }

        public ProcessingSessionNotAvailableException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
